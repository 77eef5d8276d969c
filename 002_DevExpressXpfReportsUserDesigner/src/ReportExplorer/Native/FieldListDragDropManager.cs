/*
 * Handles dragging field-list nodes onto the report diagram. While the drag moves, the update
 * method checks the item under the cursor. If the field-list tool can bind to that control, the
 * item is selected and a link effect is shown without the insert adorner. Otherwise the root is
 * selected, and a move is allowed only where an insert target exists. On drop, the same test
 * decides between binding the field to the existing control and placing the dragged item at the
 * point. Binding runs inside a diagram transaction: it uses legacy data bindings when the report's
 * binding mode has them, and otherwise an expression binding on the control's default bindable
 * property.
 */
using System.Linq;
using System.Windows;
using DevExpress.Data.Browsing;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
	public class FieldListDragDropManager : ReportDesignerDragDropManagerBase {
		readonly FieldListDragDropData dragDropData;
		public FieldListDragDropManager(FieldListDragDropData dragDropData, XRDiagramControl diagram) : base(diagram) {
			this.dragDropData = dragDropData;
		}
		public override bool ShowPreview { get { return true; } }
		public override IDiagramItem DraggedItem { get { return dragDropData.Item; } }
		internal override void UpdateDragState(DragEventArgs e, ref bool hideAdorner) {
			// The mouse position is converted to document coordinates before hit testing. Effects
			// are passed in as a setter, so the core logic can run without DragEventArgs.
			UpdateDragStateCore(x => { e.Effects = x; }, Diagram.PointToDocument(e.GetPosition(Diagram)), ref hideAdorner);
		}
		internal void UpdateDragStateCore(System.Action<DragDropEffects> setEffectAction, System.Windows.Point diagramMousePosition, ref bool hideAdorner) {
			// Only the topmost item at the point counts. When there is none, xrControl ends up
			// null and the else branch runs.
			IDiagramItem itemUnderMouse = Diagram.FindItemsAtPoint(diagramMousePosition).FirstOrDefault();
			XRControl xrControl = itemUnderMouse.With(x => x.GetXRObject<XRControl>());
			if(xrControl != null && dragDropData.FieldListTool.CanAssignBinding(xrControl)) {
				hideAdorner = true;
                setEffectAction(DragDropEffects.Link);
				Diagram.SelectItem(itemUnderMouse);
			} else {
				Diagram.SelectItem(Diagram.RootItem());
				// The dragged item is passed both as the moved item and as the item set to
				// consider. With no insert target the drop is refused, and the effect becomes
				// None.
				hideAdorner = Diagram.FindInsertTargetAtPoint(new OffSetData(default(System.Windows.Point), diagramMousePosition), dragDropData.Item.Yield(), dragDropData.Item.Yield()) == null;
				setEffectAction(hideAdorner ? DragDropEffects.None : DragDropEffects.Move);
			}
		}
		public override void DoDropAction(DragEventArgs e) {
            DoDropActionInternal(Diagram.PointToDocument(e.GetPosition(Diagram)));
        }
		internal override void DoDropActionInternal(Point diagramMousePosition) {
			IDiagramItem itemUnderMouse = Diagram.FindItemsAtPoint(diagramMousePosition).FirstOrDefault();
			XRControl xrControl = itemUnderMouse.With(x => x.GetXRObject<XRControl>());
			XtraReportDiagramItem report = XtraReportDiagramItem.GetReportModel(Diagram);
			if(xrControl != null && dragDropData.FieldListTool.CanAssignBinding(xrControl)) {
				// Single() requires exactly one dragged field-list node when binding to an
				// existing control; more than one, or none, throws.
				ReportExtensions.BindingData draggedBindingData = dragDropData.FieldListNodes.Single().BindingData;
				if(report.DataBindingMode.HasBindings())
					Diagram.Execute(transaction => transaction.Execute(draggedBindingData, x => UpdateBindingData(x, xrControl), y => UpdateBindingData(y, xrControl)), TransactionContext.Other);
				else {
					string bindablePropertyName = XRControlToReportExtensions.GetDefaultBindablePropertyName(xrControl);
					// Builds the full data member from the node's data source, member and display
					// name. It is then normalized relative to the target control before it goes
					// into the expression.
					string fullDataMember = dragDropData.FieldListNodes.Select(x => new DataInfo(x.DataSource, x.DataMember, x.DisplayName)).Single().GetFullDataMember();
					var normollizedDataMember = ExpressionBindingHelper.NormalizeDataMember(fullDataMember, xrControl);
					ExpressionBinding currentExpression = new ExpressionBinding("BeforePrint", bindablePropertyName, normollizedDataMember);
					Diagram.Execute(transaction => transaction.Execute(currentExpression, x => UpdateExpressionBindingData(x, xrControl, bindablePropertyName), y => UpdateExpressionBindingData(y, xrControl, bindablePropertyName)), TransactionContext.Other);
				}
			} else {
				if(!report.DataBindingMode.HasBindings()) {
					// With the alternate tool, expression bindings are assigned only when there is
					// at most one data pair. Other tools always assign them.
					if(!(this.dragDropData.FieldListTool is AlternateFieldListNodeXRTool) || !(this.dragDropData.DataPairs.Skip(1).Any())) {
						dragDropData.FieldListTool.AssignExpressionBindings(dragDropData.Item, xrControl, dragDropData.DataPairs);
					}
				}
				// Whatever binding path was taken, the item is drawn at the drop point using the
				// snap result for that point.
				Diagram.DrawItemAtPoint(dragDropData.Item, diagramMousePosition, GetSnapResult(diagramMousePosition, dragDropData.Item).Result);
			} 
		}
		/// <summary>
		/// Returns a copy of the previous BeforePrint binding for the property, or null. A later
		/// call with that null clears the binding through SetExpression.
		/// </summary>
		static ExpressionBinding UpdateExpressionBindingData(ExpressionBinding expressionBinding, XRControl xrControl, string propertyName) {
			ExpressionBinding oldExpressionBinding = xrControl.ExpressionBindings["BeforePrint", propertyName];
			ExpressionBinding oldValue = oldExpressionBinding == null ? null : new ExpressionBinding("BeforePrint", propertyName, oldExpressionBinding.Expression);
			SetExpression(expressionBinding, xrControl, propertyName);
			return oldValue;
		}
		/// <summary>
		/// Reads the old binding on the control's default bindable property before replacing it. It
		/// returns only that binding's data source and member, or null when there was none.
		/// </summary>
		static ReportExtensions.BindingData UpdateBindingData(ReportExtensions.BindingData bindingData, XRControl xrControl) {
			XRBinding oldBinding = xrControl.DataBindings[XRControlToReportExtensions.GetDefaultBindablePropertyName(xrControl)];
			ReportExtensions.BindingData oldValue = oldBinding == null ? null : new ReportExtensions.BindingData(oldBinding.DataSource, oldBinding.DataMember);
			SetBinding(bindingData, xrControl);
			return oldValue;
		}
		static void SetExpression(ExpressionBinding newExpressionBinding, XRControl xrControl, string propertyName) {
			if (newExpressionBinding == null) {
				xrControl.ClearExpressionBindingAndInvalidate(propertyName);
				return;
			}
			xrControl.SetExpressionBindingAndInvalidate(newExpressionBinding, propertyName);
		}
		static void SetBinding(ReportExtensions.BindingData data, XRControl xrControl) {
			// A null value clears the default property's binding, which undoes a binding onto a
			// control that had none.
			if (data == null) {
				xrControl.ClearBindingAndInvalidate(XRControlToReportExtensions.GetDefaultBindablePropertyName(xrControl));
				return;
			}
			xrControl.SetDataBindingAndInvalidate(data.GetXRBinding(XRControlToReportExtensions.GetDefaultBindablePropertyName(xrControl), string.Empty));
		}
	}
}
