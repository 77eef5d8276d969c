// Stand-in for Silverlight's bindable PasswordBox.Password (a dependency property there, a plain property in
// WPF): the attached SilverlightPasswordBox.Password carries the box's password both ways.
namespace System.Windows.Controls
{
    /// <summary>
    /// Pushes the attached value into a PasswordBox's Password and, from the first change on,
    /// copies each typed password back into it, so bindings see it.
    /// </summary>
    public static class SilverlightPasswordBox
    {
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(SilverlightPasswordBox),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        private static readonly DependencyProperty HookedProperty =
            DependencyProperty.RegisterAttached("Hooked", typeof(bool), typeof(SilverlightPasswordBox), new PropertyMetadata(false));

        public static string GetPassword(DependencyObject element)
        {
            return (string)element.GetValue(PasswordProperty);
        }

        public static void SetPassword(DependencyObject element, string value)
        {
            element.SetValue(PasswordProperty, value);
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as PasswordBox;
            if (box == null)
            {
                return;
            }
            if (!(bool)box.GetValue(HookedProperty))
            {
                box.SetValue(HookedProperty, true);
                box.PasswordChanged += (s, args) => SetPassword(box, box.Password);
            }
            var value = (string)e.NewValue ?? string.Empty;
            if (box.Password != value)
            {
                box.Password = value;
            }
        }
    }
}
