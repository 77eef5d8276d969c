/*
 * Represents a subreport control in the designer diagram. Its report source and source URL are
 * exposed as dependency properties that push their values into the underlying XRSubreport through
 * one-way-to-source bindings, which are set up during initialization. Double-clicking the item
 * opens the subreport through the designer's command. The item also supplies a smart tag and an
 * editable ReportSourceUrl property.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using DevExpress.Xpf.Diagram;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Commands;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Reports.UserDesigner.Properties;
using DevExpress.XtraReports.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using System.Windows.Media;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRSubreportDiagramItem : SimpleXRControlDiagramItemBase {
        /// <summary>
        /// Both properties feed the matching XRSubreport properties once InitializeCore has bound
        /// them.
        /// </summary>
        public static readonly DependencyProperty ReportSourceProperty;
        public static readonly DependencyProperty ReportSourceUrlProperty;
        static XRSubreportDiagramItem() {
            DependencyPropertyRegistrator<XRSubreportDiagramItem>.New()
                .Register(d => d.ReportSource, out ReportSourceProperty, (XtraReport)null)
                .Register(d => d.ReportSourceUrl, out ReportSourceUrlProperty, (string)null, d => {
                    // Raises PropertyChanged for ReportSourceUrl on every change, so listeners of
                    // the item's notifications see the new URL.
                    d.RaisePropertyChanged(ExpressionHelper.GetPropertyName<XRSubreportDiagramItem, string>(x => x.ReportSourceUrl));
                })
                .OverrideDefaultStyleKey();
        }
        public XtraReport ReportSource { get { return (XtraReport)GetValue(ReportSourceProperty); } set { SetValue(ReportSourceProperty, value); } }
        public string ReportSourceUrl { get { return (string)GetValue(ReportSourceUrlProperty); } set { SetValue(ReportSourceUrlProperty, value); } }

        public XRSubreportDiagramItem() : base(false) {
            // Double-clicking the item opens its subreport.
            MouseDoubleClick += OnItemDoubleClick;
        }
        public override ImageSource Icon {
            get {
                return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRSubReport.png", "Images/SVG/Controls/XRSubreport.svg");
            }
        }
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRSubreportSmartTagViewModel(reportModel);
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Adds the ReportSourceUrl descriptor to the base editable properties.
            return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.ReportSourceUrlProperty, null, false);
        }


        void OnItemDoubleClick(object sender, MouseButtonEventArgs e) {
            // Marking the event handled stops the double-click from being processed further.
            e.Handled = true;
            // The hosting diagram must be an XRDiagramControl; otherwise the cast throws.
            var designer = (XRDiagramControl)GetDiagram();
            designer.XRCommands.OpenSubreport.Execute(this);
        }
        public new XRSubreport XRObject {
            get { return (XRSubreport)base.XRObject; }
        }
        protected override void InitializeCore() {
            base.InitializeCore();

            // Both values are read before the bindings exist, because applying a OneWayToSource
            // binding can write the target's current default into the control. The copies keep the
            // control's own source and URL; they also serve as fallback values.
            var reportSource = XRObject.ReportSource;
            var reportSourceUrl = XRObject.ReportSourceUrl;
            BindingOperations.SetBinding(this, ReportSourceProperty,
                new Binding(BindableBase.GetPropertyName(() => XRObject.ReportSource)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = reportSource});
            BindingOperations.SetBinding(this, ReportSourceUrlProperty,
                new Binding(BindableBase.GetPropertyName(() => XRObject.ReportSourceUrl)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = reportSourceUrl });

            // Assigning the captured values through the bound properties writes them back to
            // XRObject and leaves the item's properties matching the control.
            ReportSource = reportSource;
            ReportSourceUrl =reportSourceUrl;
        }
    }
}
