namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class CustomOptionsPropertyDescriptorExtensions {
        /// <summary>A descriptor's custom option read as T (the default when it has none of that type).</summary>
        public static T GetCustomOption<T>(this ISupportCustomOptionsPropertyDescriptor descriptor, object optionId) {
            var option = descriptor.GetCustomOption(optionId);
            return option is T ? (T)option : default(T);
        }
    }
}
