/*
 * Backs the report wizard's label-customization page as a DevExpress POCO view model that a
 * presenter drives through ICustomizeLabelPageView. Edits to margins, sizes, pitches, label counts
 * and paper-kind text raise LabelInformationChanged, and paper-kind and unit changes raise their
 * own events, so the presenter can recompute the layout. Validation rules are attached at metadata
 * time. Margins must be zero or more, and sizes must reach the minimum control size in the chosen
 * unit. The presenter must fill the paper kinds before it selects one by id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel(ImplementIDataErrorInfo = true)]
    public class CustomizeLabelPage : WizardPageBase, ICustomizeLabelPageView, IReportWizardPage {
        #region static
        /// <summary>
        /// Called by the POCO metadata machinery to attach the validation rules, all of which come
        /// from LabelSizeValidationHelper.
        /// </summary>
        public static void BuildMetadata(MetadataBuilder<CustomizeLabelPage> builder) {
            LabelSizeValidationHelper.BuildValidation(builder);
        }

        /// <summary>
        /// Stores the last validated value and unit in static fields so that each error-message
        /// factory, which takes no arguments, can report the value that just failed. The message is
        /// therefore correct only when it is built right after its own rule ran. These fields are
        /// shared by every page instance.
        /// </summary>
        static class LabelSizeValidationHelper {
            static float tempMargin = 0;
            static float tempSize = 0;
            static GraphicsUnit tempUnits;
            /// <summary>
            /// Names of the properties whose minimum is the control's minimum width; every other
            /// property name uses the minimum height.
            /// </summary>
            static readonly string[] horizontalProperties = {
                ExpressionHelper.GetPropertyName<CustomizeLabelPage, float>(x => x.Width), 
                ExpressionHelper.GetPropertyName<CustomizeLabelPage, float>(x => x.HorizontalPitch)
            };
            static readonly string[] verticalProperties = {
                ExpressionHelper.GetPropertyName<CustomizeLabelPage, float>(x => x.Height), 
                ExpressionHelper.GetPropertyName<CustomizeLabelPage, float>(x => x.VerticalPitch)
            };
            public static void BuildValidation(MetadataBuilder<CustomizeLabelPage> builder) {
                // Margins only have to be zero or more: -0.5 fails and is shown in the message
                // with 0 as the bound, while 0 passes.
                builder.Property(x => x.LeftMargin)
                    .MatchesInstanceRule((value, page) => IsValidMargin(value), () => GetLessThanValueMessage("Left Margin", tempMargin, 0));
                builder.Property(x => x.TopMargin)
                    .MatchesInstanceRule((value, page) => IsValidMargin(value), () => GetLessThanValueMessage("Top Margin", tempMargin, 0));
                builder.Property(x => x.RightMargin)
                    .MatchesInstanceRule((value, page) => IsValidMargin(value), () => GetLessThanValueMessage("Right Margin", tempMargin, 0));
                builder.Property(x => x.BottomMargin)
                    .MatchesInstanceRule((value, page) => IsValidMargin(value), () => GetLessThanValueMessage("Bottom Margin", tempMargin, 0));

                // Width, height and both pitches must reach the minimum control size in the page's
                // current Unit. The message recomputes that minimum from tempUnits, and for Width
                // it goes through HorizontalPitch, which maps to the same horizontal minimum.
                builder.Property(x => x.Width)
                    .MatchesInstanceRule((value, page) => IsValidSize<CustomizeLabelPage, float>(value, page, c => c.Width), () => GetLessThanValueMessage("Label Width", tempSize, GetMinimumSize<CustomizeLabelPage, float>(tempUnits, c => c.HorizontalPitch)));
                builder.Property(x => x.Height)
                    .MatchesInstanceRule((value, page) => IsValidSize<CustomizeLabelPage, float>(value, page, c => c.Height), () => GetLessThanValueMessage("Label Height", tempSize, GetMinimumSize<CustomizeLabelPage, float>(tempUnits, c => c.Height)));

                builder.Property(x => x.HorizontalPitch)
                    .MatchesInstanceRule((value, page) => IsValidSize<CustomizeLabelPage, float>(value, page, c => c.HorizontalPitch), () => GetLessThanValueMessage("Horizontal pitch", tempSize, GetMinimumSize<CustomizeLabelPage, float>(tempUnits, c => c.HorizontalPitch)));
                builder.Property(x => x.VerticalPitch)
                    .MatchesInstanceRule((value, page) => IsValidSize<CustomizeLabelPage, float>(value, page, c => c.VerticalPitch), () => GetLessThanValueMessage("Vertical pitch", tempSize, GetMinimumSize<CustomizeLabelPage, float>(tempUnits, c => c.VerticalPitch)));
            }
            /// <summary>
            /// Records the value and unit for the message before comparing, then checks the value
            /// against the converted minimum for the named property.
            /// </summary>
            static bool IsValidSize<T, TProperty>(float value, CustomizeLabelPage page, Expression<Func<T, TProperty>> property) {
                tempSize = value;
                tempUnits = page.Unit;
                return value >= GetMinimumSize(page.Unit, property);
            }
            static bool IsValidMargin(float value) {
                tempMargin = value;
                return value >= 0;
            }
            /// <summary>
            /// Creates a temporary XRControl at pixel DPI to read its minimum size, takes the width
            /// or the height depending on the property name, and converts that pixel count to the
            /// target unit's DPI. The same minimum therefore gives a smaller number in inches than
            /// in millimetres.
            /// </summary>
            static float GetMinimumSize<T, TProperty>(GraphicsUnit units, Expression<Func<T, TProperty>> property) {
                string propertyName = ExpressionHelper.GetPropertyName(property);
                var dpi = new XRControl { Dpi = ReportUnit.Pixels.ToDpi() };
                Size minSize = dpi.GetMinSize();
                float size = Array.Exists(horizontalProperties, x => x == propertyName) ? minSize.Width : minSize.Height;
                return GraphicsUnitConverter.Convert(size, ReportUnit.Pixels.ToDpi(), units.ToDpi());
            }
            static string GetLessThanValueMessage(string property, object value, object minValue) {
                // Finds System.Drawing's internal resource class by reflection and formats its
                // low-bound resource string with the property label, the failing value and the
                // minimum. This works only if that internal type and method exist at run time.
                Type srType = PointF.Empty.GetType().Assembly.GetType("System.Drawing.SR");
                return (string)srType.GetMethod("GetString", new[] { typeof(string), typeof(object[]) }).Invoke(null, new object[] { "InvalidLowBoundArgumentEx", new[] { property, value, minValue } });
            }
        }
        #endregion
        /// <summary>
        /// Each view event is backed by a private delegate field so the page's own change handlers
        /// can raise it; the explicit interface accessors only forward subscriptions.
        /// </summary>
        event EventHandler labelInformationChanged;
        event EventHandler ICustomizeLabelPageView.LabelInformationChanged {
            add { labelInformationChanged += value; }
            remove { labelInformationChanged -= value; }
        }
        event EventHandler selectedPaperKindChanged;
        event EventHandler ICustomizeLabelPageView.SelectedPaperKindChanged {
            add { selectedPaperKindChanged += value; }
            remove { selectedPaperKindChanged -= value; }
        }
        event EventHandler unitChanged;
        event EventHandler ICustomizeLabelPageView.UnitChanged {
            add { unitChanged += value; }
            remove { unitChanged -= value; }
        }
        /// <summary>
        /// Every label-geometry property sends its change to OnLabelInformationChanged through the
        /// generated POCO setter, so an edit to any of them notifies the presenter.
        /// </summary>
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float LeftMargin { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float TopMargin { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float RightMargin { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float BottomMargin { get; set; }

        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float Width { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float Height { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float HorizontalPitch { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual float VerticalPitch { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual int LabelsCountHorz { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual int LabelsCountVert { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnLabelInformationChanged")]
        public virtual string PaperKindFormattedText { get; set; }

        public IEnumerable<PaperKindViewInfo> PaperKinds { get; protected set; }
        /// <summary>
        /// By the POCO naming convention, a change to this property calls
        /// OnSelectedPaperKindChanged.
        /// </summary>
        public virtual PaperKindViewInfo SelectedPaperKind { get; set; }

        public IEnumerable<GraphicsUnit> Units { get; private set; }
        /// <summary>
        /// By the same convention a change calls OnUnitChanged, and the validation minimums are
        /// then computed in the new unit.
        /// </summary>
        public virtual GraphicsUnit Unit { get; set; }

        public override string Description {
            get {
                return ReportDesignerStringId.ReportWizard_CustomizeLabel.GetString();
            }
        }

        public CustomizeLabelPage()
            : base() {
            // Only inches and millimetres are offered as units.
            Units = new[] { GraphicsUnit.Inch, GraphicsUnit.Millimeter };
        }

        protected void OnLabelInformationChanged() {
            labelInformationChanged.Raise(this);
        }
        protected void OnSelectedPaperKindChanged() {
            selectedPaperKindChanged.Raise(this);
        }
        protected void OnUnitChanged() {
            unitChanged.Raise(this);
        }

        int ICustomizeLabelPageView.SelectedPaperKindId {
            // Reads the current selection, so a paper kind must already be selected.
            get { return SelectedPaperKind.Id; }
            // An unknown id falls back to the first paper kind: id 99 in a list with ids 1 and 2
            // selects id 1. PaperKinds must be filled and non-empty first, because First throws on
            // an empty sequence.
            set { SelectedPaperKind = PaperKinds.FirstOrDefault(x => x.Id == value) ?? PaperKinds.First(); }
        }

        void ICustomizeLabelPageView.FillPageSizeList(IEnumerable<PaperKindViewInfo> paperKinds) {
            PaperKinds = paperKinds;
        }
    }
}
