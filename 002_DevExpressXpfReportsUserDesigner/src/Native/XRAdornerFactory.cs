/*
 * Supplies the report designer's adorners to a DiagramControl. In-place editing uses
 * XRItemEditorControl. Selection parts use XRSelectionPartAdorner, except for row-spanning table
 * cells, which get an empty InvisibleAdorner. The editor adds key handling: Escape undoes the edit
 * and Ctrl+Enter runs the diagram's Cancel command.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Windows.Input;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class XRAdornerFactory : DiagramControl.AdornerFactory, IAdornerFactory {
		readonly DiagramControl diagram;
		public XRAdornerFactory(DiagramControl diagram) : base(diagram) {
			this.diagram = diagram;
		}
		IAdorner<IInplaceEditorAdorner> IAdornerFactory.CreateInplaceEditor(IDiagramItem item) {
			return diagram.CreateAdornerEx<ItemEditorControl, IInplaceEditorAdorner>(new XRItemEditorControl(item.ToPlatformItem(), diagram));
		}
		/// <summary>
		/// A bare control with no content, so the selection part exists but shows nothing.
		/// </summary>
		class InvisibleAdorner : Control, ISelectionPartAdorner {
		}
		internal override IAdorner<ISelectionPartAdorner> CreateSelectionPartAdorner(IDiagramItem item, bool isPrimarySelection) {
			// The as cast yields null for anything that is not a table cell, and Return then gives
			// false, so those items take the normal adorner.
			if((item as XRTableCellDiagramItem).Return(x => x.IsRowSpanningCell, () => false))
				return diagram.CreateAdornerEx<InvisibleAdorner, ISelectionPartAdorner>(new InvisibleAdorner());
			return diagram.CreateAdornerEx<XRSelectionPartAdorner, ISelectionPartAdorner>(new XRSelectionPartAdorner(item, isPrimarySelection));
		}
		internal override IAdorner<ISelectionAdorner> CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? multipleSelectionMargin) {
			return diagram.CreateAdornerEx<SelectionAdorner, ISelectionAdorner>(new XRSelectionAdorner(handler, multipleSelectionMargin, diagram));
		}
	}
	class XRItemEditorControl : ItemEditorControl, IInplaceEditorAdorner {
		readonly DiagramControl diagram;
		public XRItemEditorControl(DiagramItem item, DiagramControl diagram) : base(item, diagram) {
			this.diagram = diagram;
		}
		protected override void OnPreviewKeyDown(KeyEventArgs e) {
			base.OnPreviewKeyDown(e);
			// Undo runs after base handling, and the key is not marked handled.
			if(e.Key == Key.Escape)
				((IInplaceEditorAdorner)this).Undo();
			if(e.Key == Key.Enter && ModifierKeysHelper.GetKeyboardModifiers().HasFlag(ModifierKeys.Control)) {
				// Ctrl+Enter is marked handled so it goes no further, and Cancel is then run with
				// the argument true.
				e.Handled = true;
				diagram.Commands.Cancel.Execute(true);
			}
		}
	}
}
