/*
 * Turns a PredefinedMargins choice set in XAML into a PageMarginInfo that holds a localized
 * display name and fixed margin values for the ribbon's margin presets. PageMarginInfo exposes the
 * four sides as separate properties that read through to its MarginsF. Its ToString returns the
 * name, so a plain list shows the preset name.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Windows.Markup;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting.Localization;
    using DevExpress.XtraPrinting.Native;
    public class RibbonPageMarginContentProviderExtension : MarkupExtension {
        public PredefinedMargins Margins { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            string displayName = null;
            MarginsF margins;
            // Normal and Narrow use the same value for all four arguments. Moderate and Wide
            // change only the first two arguments and keep 1 for the last two.
            switch(Margins) {
                case PredefinedMargins.Normal:
                    displayName = PreviewStringId.Stnd_MarginKind_Normal.GetString();
                    margins = new MarginsF(1f, 1f, 1f, 1f);
                    break;
                case PredefinedMargins.Narrow:
                    displayName = PreviewStringId.Stnd_MarginKind_Narrow.GetString();
                    margins = new MarginsF(0.5f, 0.5f, 0.5f, 0.5f);
                    break;
                case PredefinedMargins.Moderate:
                    displayName = PreviewStringId.Stnd_MarginKind_Moderate.GetString();
                    margins = new MarginsF(0.75f, 0.75f, 1f, 1f);
                    break;
                case PredefinedMargins.Wide:
                    displayName = PreviewStringId.Stnd_MarginKind_Wide.GetString();
                    margins = new MarginsF(2f, 2f, 1f, 1f);
                    break;
                default:
                    // Any value without a case, such as an enum number cast from an int, throws
                    // here and no object is returned.
                    throw new InvalidOperationException();
            }
            return new PageMarginInfo(displayName, margins);
        }
    }
    /// <summary>
    /// The name and margins are set once in the constructor and have private setters. Left, Top,
    /// Right and Bottom are derived from Margins, not stored separately.
    /// </summary>
    class PageMarginInfo : ImmutableObject {
        public string DisplayName { get; private set; }
        public float Left { get { return Margins.Left; } }
        public float Top { get { return Margins.Top; } }
        public float Right { get { return Margins.Right; } }
        public float Bottom { get { return Margins.Bottom; } }
        public MarginsF Margins { get; private set; }
        public PageMarginInfo(string displayName, MarginsF margins) {
            DisplayName = displayName;
            Margins = margins;
        }
        public override string ToString() {
            return DisplayName;
        }
    }
}
