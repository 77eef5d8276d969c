/*
 * A WPF control that adorns a single diagram item. It exposes the item as a dependency property
 * with its own default style. It caches whether the item sits in a vertical band, and it reads the
 * border and binding-icon flags on demand.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRAdorner : System.Windows.Controls.Control, IXRAdorner {
		public static readonly System.Windows.DependencyProperty DiagramItemProperty;
		static XRAdorner() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<XRAdorner>.New();
			dependencyPropertyRegistrator.Register(d => d.DiagramItem, out DiagramItemProperty).OverrideDefaultStyleKey();
		}
		public XRAdorner(DiagramItem item) {
			AdornerLayer.SetForceBoundsRounding(this, true);
			DiagramItem = item;
			// This reads the property just set, so the flag reflects the constructor's item and
			// stays fixed afterwards.
			IsInVerticalBand = DiagramItem.IsInVerticalBand();
		}
		public DiagramItem DiagramItem {
			get { return (DiagramItem)this.GetValue(DiagramItemProperty); }
			set { this.SetValue(DiagramItemProperty, value); }
		}
		public bool IsInVerticalBand { get; }
		/// <summary>
		/// Evaluated on each read against the current DiagramItem. These are plain CLR getters, so
		/// they raise no change notification.
		/// </summary>
		public bool ShowBorders {
			get { return XRDiagramItemBase.GetShowBorders(DiagramItem); }
		}
		public bool ShowBindingIcon {
			get { return XRDiagramItemBase.GetShowBindingIcon(DiagramItem); }
		}
	}
}
