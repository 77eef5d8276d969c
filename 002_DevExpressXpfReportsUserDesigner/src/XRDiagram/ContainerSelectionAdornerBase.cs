/*
 * Abstract WPF control used as the selection adorner of a container diagram item: it keeps the
 * adorned item in a dependency property and registers the subclass's CreateInputElement as the
 * input element factory for diagram input on this control.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class ContainerSelectionAdornerBase : Control {
		public static readonly DependencyProperty DiagramItemProperty;

		/// <summary>
		/// DiagramItem is registered with a null default, and the default style key is overridden
		/// so a style can target this control type.
		/// </summary>
		static ContainerSelectionAdornerBase() {
			DependencyPropertyRegistrator<ContainerSelectionAdornerBase>.New()
				.Register(d => d.DiagramItem, out DiagramItemProperty, null)
				.OverrideDefaultStyleKey();
		}

		protected abstract DevExpress.Diagram.Core.Native.IInputElement CreateInputElement();

		protected ContainerSelectionAdornerBase(DiagramItem diagramItem) {
			var diagram = XRDiagramItemBase.GetDiagram(diagramItem);
			DiagramItem = diagramItem;
			DiagramInput.SetInputElementFactory(this, CreateInputElement);
			// Bounds rounding is forced for this adorner in the adorner layer.
			AdornerLayer.SetForceBoundsRounding(this, true);
		}

		public DiagramItem DiagramItem {
			get { return (DiagramItem)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
	}
}
