/*
 * Builds a hierarchical path provider for a selected drill-down band. It unwraps the selected
 * multi-model to a control diagram item inside an XRDiagramControl, then finds a related root
 * control. It returns null whenever any step fails.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Editors;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.UI;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Mvvm.Native;

	public class DrillDownControlHierarchicalPathProviderConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var model = (value as IMultiModel).With(x => MultiModelExtensions.GetUnderlyingItem(x) as XRControlDiagramItem);
			// Null is returned unless the selection wraps a control diagram item hosted in an
			// XRDiagramControl.
			if (model == null || (model.GetDiagram() as XRDiagramControl) == null) return null;
			XRControl rootControl = GetRootControl(model.XRObject);
			if (rootControl == null) return null;
			// The provider is built from the root control's parent, not from the root control
			// itself.
			return new DrillDownControlHierarchicalPathProvider(rootControl.Parent);
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		/// <summary>
		/// The checks run in order, so a control that matches an earlier test never reaches a later
		/// one.
		/// </summary>
		XRControl GetRootControl(XRControl control) {
			if (control is VerticalBandsContainer) return null;
			// A detail report band maps to the Detail band of its report.
			if (control is DetailReportBand) return control.Report.Bands[BandKind.Detail];
			// Any other band maps to the band before it, but only if that band is a
			// GroupHeaderBand. Otherwise the as cast gives null.
			if(control is Band) return ((Band)control).GetPreviousBand() as GroupHeaderBand;
			return null;
		}
	}
}
