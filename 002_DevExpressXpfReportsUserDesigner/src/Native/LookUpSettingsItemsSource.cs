/*
 * Supplies the fixed choices for a parameter's look-up settings editor in XAML: no look-up
 * settings, a static list, or a dynamic list. Each choice is wrapped, so the editor shows a
 * display name through ToString while the chosen wrapper still exposes its LookUpSettings
 * instance, null for the first choice. The list is built once per extension instance, in its
 * constructor, and ProvideValue returns that same list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraReports.Parameters;
using System;
using System.ComponentModel;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class LookUpSettingsItemsSource : MarkupExtension {
        readonly IEnumerable<LookUpSettingsWrapper> LookUpSettings;

        public LookUpSettingsItemsSource() {
            // The null entry stands for no look-up settings; ToList creates the wrappers and their
            // settings objects here once, not on each enumeration.
            LookUpSettings =
                (new LookUpSettings[] {
                    null,
                    new StaticListLookUpSettings(),
                    new DynamicListLookUpSettings()
                }).Select(CreateLookUpSettingsWrapper)
                    .ToList();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return LookUpSettings;
        }
        static LookUpSettingsWrapper CreateLookUpSettingsWrapper(LookUpSettings lookUpSettings) {
            return new LookUpSettingsWrapper(lookUpSettings);
        }
    }
    class LookUpSettingsWrapper {
        readonly LookUpSettings lookUpSettings;
        readonly string displayName;
        /// <summary>
        /// Null maps to the localized "no look-up" text and the two known types to their
        /// DXDisplayName; any other LookUpSettings subtype throws InvalidOperationException out of
        /// the wrapper constructor.
        /// </summary>
        static string ConvertToString(LookUpSettings lookUpSettings) {
            if(lookUpSettings == null)
                return PreviewLocalizer.GetString(PreviewStringId.ListLookUpSetting_No);
            if(lookUpSettings is StaticListLookUpSettings)
                return GetDisplayNameByAttribute<StaticListLookUpSettings>();
            if(lookUpSettings is DynamicListLookUpSettings)
                return GetDisplayNameByAttribute<DynamicListLookUpSettings>();
            throw new InvalidOperationException();
        }
        public LookUpSettingsWrapper(LookUpSettings lookUpSettings) {
            this.lookUpSettings = lookUpSettings;
            displayName = ConvertToString(lookUpSettings);
        }
        static string GetDisplayNameByAttribute<T>() {
            // When the type carries no DXDisplayNameAttribute, this returns null, and ToString
            // then gives null for that choice.
            var attribute = TypeDescriptor.GetAttributes(typeof(T))[typeof(DXDisplayNameAttribute)] as DXDisplayNameAttribute;
            return MayBe.With(attribute, x => x.DisplayName);
        }
        public LookUpSettings LookUpSettings {
            get { return lookUpSettings; }
        }
        public override string ToString() {
            return displayName;
        }
    }
}
