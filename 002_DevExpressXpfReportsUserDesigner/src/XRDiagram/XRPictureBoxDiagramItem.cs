/*
 * Presents a report picture box in the designer diagram and keeps the designer item and the report
 * control in step. Initialization subscribes to the control's invalidator so that data-binding
 * changes recompute ShowIcon. It also binds the item's Sizing to the control one way, from item to
 * control. When Sizing changes, the item copies the control's size into its layout and turns
 * resizing on or off, then refreshes the selection adorners. A nested controller supplies an icon
 * adorner, and the item provides a picture-box smart tag view model.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPictureBoxDiagramItem : SimpleXRControlDiagramItemBase {
		public static readonly DependencyProperty ShowIconProperty;
		public static readonly DependencyProperty SizingProperty;
		protected class XRPictureBoxDiagramItemController : SimpleXRControlDiagramItemController {
			public XRPictureBoxDiagramItemController(XRPictureBoxDiagramItem item) : base(item) { }
			protected override XRAdorner CreateXRAdorner() {
				return new XRPictureBoxIconAdorner(Item);
			}
		}
		/// <summary>
		/// ShowIcon defaults to false and Sizing to ImageSizeMode.Normal; every change of Sizing
		/// runs OnSizingChanged.
		/// </summary>
		static XRPictureBoxDiagramItem() {
			DependencyPropertyRegistrator<XRPictureBoxDiagramItem>.New()
				.Register(d => d.ShowIcon, out ShowIconProperty, false)
				.Register(d => d.Sizing, out SizingProperty, ImageSizeMode.Normal, d => d.OnSizingChanged())
				.OverrideDefaultStyleKey();
		}
		public bool ShowIcon {
			get { return (bool)GetValue(ShowIconProperty); }
			set { SetValue(ShowIconProperty, value); }
		}
		public ImageSizeMode Sizing {
			get { return (ImageSizeMode)GetValue(SizingProperty); }
			set { SetValue(SizingProperty, value); }
		}
		public new XRPictureBox XRObject { get { return (XRPictureBox)base.XRObject; } }
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRPictureBox.png", "Images/SVG/Controls/XRPictureBox.svg"); } }
		public XRPictureBoxDiagramItem() : base(false) {
		}
		/// <summary>
		/// Obtained in InitializeCore; its DataBindingsInvalidated event re-evaluates ShowIcon.
		/// </summary>
		XRControlInvalidator xrObjectInvalidator;
		protected override void InitializeCore() {
			base.InitializeCore();
			XRControlInvalidator.GetInvalidator(XRObject, out xrObjectInvalidator);
			xrObjectInvalidator.DataBindingsInvalidated += (s, e) => DataBindingsInvalidate();
			// OneWayToSource means a value written to this item's Sizing is written to
			// XRPictureBox.Sizing, and the control's Sizing at initialization is the fallback.
			BindingOperations.SetBinding(
				this,
				SizingProperty,
				new Binding("Sizing") {
					Source = XRObject,
					Mode = BindingMode.OneWayToSource,
					FallbackValue = XRObject.Sizing
				});
			// Runs once here so ShowIcon is correct before any invalidation event fires.
			DataBindingsInvalidate();
		}
		protected override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.SizingProperty, null, false);
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRPictureBoxDiagramItemController(this);
		}
		/// <summary>
		/// Copies the control's current size into the item's layout and then recomputes whether the
		/// item may be resized.
		/// </summary>
		void OnSizingChanged() {
			LayoutProperties.ControlSizeF = XRObject.SizeF;
			UpdateCanResize();
		}
		void UpdateCanResize() {
			// Resizing is disabled only when the control's Sizing is AutoSize. Selection adorners
			// are refreshed only when the item is already in a diagram.
			CanResize = XRObject.Sizing != ImageSizeMode.AutoSize;
			var diagram = GetDiagram();
			if(diagram != null) {
				diagram.Controller.Selection.UpdateSelectionAdorners();
			}
		}
		protected internal override bool ShouldCreateSmartTag {
			get { return true; }
		}
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new XRPictureBoxSmartTagViewModel(reportModel);
		}
		void DataBindingsInvalidate() {
			// The icon is shown when the picture has no image, or when the item has data bindings
			// even if an image is set.
			ShowIcon = XRObject.Image == null || HasDataBindings;
		}
	}
}
