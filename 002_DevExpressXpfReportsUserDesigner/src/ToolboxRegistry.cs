/*
 * Builds the report designer's toolbox. The constructor registers a fixed set of built-in report
 * controls, each as a tool bound to the diagram with an icon function, then raises a static event
 * so outside handlers can add more through the IToolBoxItemFactory methods. Entries are kept in a
 * dictionary keyed by control type, so a later registration for the same type replaces the earlier
 * one. GetToolBoxItems hands out the entries, and UpdateIcons asks each one to refresh its icon.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ToolboxRegistry : IToolBoxItemFactory {
		readonly XRDiagramControl diagram;
		readonly Locker locker = new Locker();
		readonly Dictionary<Type, ToolViewModel> registeredItems = new Dictionary<Type, ToolViewModel>();

		/// <summary>
		/// Being static, this fires for every new registry, and handlers stay attached until they
		/// are removed.
		/// </summary>
		public static event EventHandler<RegisterToolboxItemsEventArgs> RegisterToolboxItems;

		public ToolboxRegistry(XRDiagramControl diagram) {
			this.diagram = diagram;
			RegisterItems();
		}
		/// <summary>
		/// Looks up a PNG and an SVG image named after the control type, for example
		/// Images/Toolbox32x32/XRLabel.png and Images/SVG/Controls/XRLabel.svg.
		/// </summary>
		ImageSource GetDefaultIcon(Type type) {
			return ReportDesignerImageLoader.GetImageSource(
				string.Format("Images/Toolbox32x32/{0}.png", type.Name),
				string.Format("Images/SVG/Controls/{0}.svg", type.Name));
		}
		void RegisterItems() {
			// Controls built without a size argument use the tool's own default; the others get a
			// fixed size, a default from XRDefaults, or a band-width function.
			Register<XRLabel>(new XRControlTool<XRLabel>(diagram), () => GetDefaultIcon(typeof(XRLabel)));
			Register<XRCheckBox>(new XRControlTool<XRCheckBox>(diagram), () => GetDefaultIcon(typeof(XRCheckBox)));
			Register<XRRichText>(new XRControlTool<XRRichText>(diagram), () => GetDefaultIcon(typeof(XRRichText)));
			Register<XRPictureBox>(new XRControlTool<XRPictureBox>(diagram), () => GetDefaultIcon(typeof(XRPictureBox)));
			Register<XRPanel>(new XRControlTool<XRPanel>(diagram, XRDefaults<XRPanel>.Size), () => GetDefaultIcon(typeof(XRPanel)));
			Register<XRTable>(new XRControlTool<XRTable>(diagram, XRDefaults<XRTableOfContents>.GetBandWidthSize), () => GetDefaultIcon(typeof(XRTable)));
			Register<XRCharacterComb>(new XRControlTool<XRCharacterComb>(diagram,
				((System.Drawing.SizeF)DefaultSizes.CharacterComb).ToSize(MeasureUnits.Inches.Dpi)), () => GetDefaultIcon(typeof(XRCharacterComb)));
			Register<XRLine>(new XRControlTool<XRLine>(diagram), () => GetDefaultIcon(typeof(XRLine)));
			Register<XRShape>(new XRControlTool<XRShape>(diagram), () => GetDefaultIcon(typeof(XRShape)));
			// Fixed sizes such as 200 by 75 are converted to a Size using the inch-based DPI.
			Register<XRBarCode>(new XRControlTool<XRBarCode>(diagram, new System.Drawing.SizeF(200, 75).ToSize(MeasureUnits.Inches.Dpi)), () => GetDefaultIcon(typeof(XRBarCode)));
			Register<XRChart>(new XRChartTool(diagram, new System.Drawing.SizeF(200, 150).ToSize(MeasureUnits.Inches.Dpi)), () => GetDefaultIcon(typeof(XRChart)));
			Register<XRGauge>(new XRControlTool<XRGauge>(diagram, XRDefaults<XRGauge>.Size), () => GetDefaultIcon(typeof(XRGauge)));
			Register<XRSparkline>(new XRControlTool<XRSparkline>(diagram, XRDefaults<XRSparkline>.Size), () => GetDefaultIcon(typeof(XRSparkline)));
			Register<XRPivotGrid>(new XRPivotGridTool(diagram, XRDefaults<XRPivotGrid>.Size), () => GetDefaultIcon(typeof(XRPivotGrid)));
			Register<XRSubreport>(new XRControlTool<XRSubreport>(diagram, XRDefaults<XRSubreport>.Size), () => GetDefaultIcon(typeof(XRSubreport)));
			Register<XRTableOfContents>(new XRTableOfContentsTool(diagram, XRDefaults<XRTableOfContents>.GetBandWidthSize), () => GetDefaultIcon(typeof(XRTableOfContents)));
			Register<XRPageInfo>(new XRControlTool<XRPageInfo>(diagram, XRDefaults<XRPageInfo>.Size), () => GetDefaultIcon(typeof(XRPageInfo)));
			// The table and table-of-contents tools receive the band-width function to call later,
			// but the page break's band-width size is computed once here from the diagram.
			Register<XRPageBreak>(new XRControlTool<XRPageBreak>(diagram, XRDefaults<XRPageBreak>.GetBandWidthSize(diagram)), () => GetDefaultIcon(typeof(XRPageBreak)));
			Register<XRCrossBandLine>(new XRControlTool<XRCrossBandLine>(diagram, new System.Drawing.SizeF(9, 31).ToSize(MeasureUnits.Inches.Dpi)), () => GetDefaultIcon(typeof(XRCrossBandLine)));
			Register<XRCrossBandBox>(new XRControlTool<XRCrossBandBox>(diagram, new System.Drawing.SizeF(50, 50).ToSize(MeasureUnits.Inches.Dpi)), () => GetDefaultIcon(typeof(XRCrossBandBox)));
			// This is raised after the built-ins are registered, so a handler that registers one
			// of these types replaces its built-in entry.
			RegisterToolboxItems.Do(x => x(this, new RegisterToolboxItemsEventArgs(this)));
		}
		internal void UpdateIcons() {
			foreach (var item in registeredItems.Values)
				item.UpdateIcon();
		}
		public IEnumerable<ToolViewModel> GetToolBoxItems() {
			return registeredItems.Values;
		}
		void Register<T>(XRControlTool<T> tool, Func<ImageSource> getIcon) where T : XRControl, new() {
			locker.DoLockedAction(() => registeredItems[typeof(T)] = new ToolViewModel(tool, getIcon));
		}
		/// <summary>
		/// Both factory methods build an XRControlTool for the diagram, wrap a fixed icon in a
		/// function and reuse the private Register. This one takes a fixed size; the next takes a
		/// function of the diagram.
		/// </summary>
		void IToolBoxItemFactory.Register<T>(ImageSource icon, Size size) {
			locker.DoLockedAction(() => {
				var tool = new XRControlTool<T>(diagram, size);
				Register(tool, () => icon);
			});
		}
		void IToolBoxItemFactory.Register<T>(ImageSource icon, Func<XRDiagramControl, Size> getDefaultSizeFunc) {
			locker.DoLockedAction(() => {
				var tool = new XRControlTool<T>(diagram, getDefaultSizeFunc);
				Register(tool, () => icon);
			});
		}
	}
}
