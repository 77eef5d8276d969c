/*
 * Applies property edits to report diagram items as undoable transaction steps and also rewrites
 * one of the control's style-priority flags. A subclass picks the flag through GetUseStyleSettings
 * and SetUseStyleSettings. The base class sets each item's property, sets that flag to false, and
 * raises a component-changed notification for StylePriority. Each step returns a state holding the
 * previous value and flag, so the same method can replay it to revert. SetPropertyValuesEx and
 * ResetPropertyValuesEx run after the main work and are empty here, left for subclasses to fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	abstract class AffectsStylePriorityActionBase : ICustomAction {
		protected abstract Boolean GetUseStyleSettings(XRControl xrControl);
		protected abstract void SetUseStyleSettings(XRControl xrControl, Boolean useStyleSettings);
		protected virtual void SetPropertyValuesEx<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, Boolean allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) { }
		protected virtual void ResetPropertyValuesEx<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, Boolean allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) { }
		/// <summary>
		/// Runs inside SelectionActions.Execute with the restore-selection, history-item and
		/// update-selection flags. It pairs the i-th component with the i-th value, so values must
		/// hold at least as many items as components enumerates; for components A, B and values 10,
		/// 20, A gets 10 and B gets 20.
		/// </summary>
		protected virtual void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, Boolean allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.Execute(diagram, transaction => {
				var i = 0;
				// Values are materialised once so they can be indexed in step with the component
				// loop.
				var propertyValues = values.ToArray();
				foreach(var component in components) {
					// getComponent maps each root to the item that is actually edited, and the
					// cast requires that item to be an IDiagramItem.
					var actualComponent = getComponent(component);
					SetProperty(transaction, (IDiagramItem)actualComponent, property, propertyValues[i++]);
				}
				// The hook receives the original components and values after every item has been
				// set.
				SetPropertyValuesEx(diagram, transaction, allowMerge, components, property, values, getFinder, getComponent);
			}, TransactionContext.RestoreSelection | TransactionContext.CreateHistoryItem | TransactionContext.UpdateSelection, rootTransaction, true);
		}
		protected virtual void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, Boolean allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.Execute(diagram, transaction => {
				// The hook receives this list snapshot, while the reset itself goes through
				// PropertyActions with the original sequence and leaves the style-priority flag
				// untouched.
				var propertiedItems = components.ToList();
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
				ResetPropertyValuesEx(diagram, transaction, allowMerge, propertiedItems, property, getFinder, getComponent);
			}, TransactionContext.RestoreSelection | TransactionContext.CreateHistoryItem | TransactionContext.UpdateSelection, rootTransaction, allowMerge);
		}
		#region ICustomAction
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, Boolean allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SetPropertyValues<TRoot, T>(diagram, rootTransaction, allowMerge, components, property, values, getFinder, getComponent);
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, Boolean allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			ResetPropertyValues(diagram, rootTransaction, allowMerge, components, property, getFinder, getComponent);
		}
		#endregion
		void SetProperty(ITransaction transaction, IDiagramItem component, System.ComponentModel.PropertyDescriptor property, object value) {
			// The initial state pairs the value with false as the flag and addresses the item
			// through its finder rather than a direct reference, so each apply or revert looks the
			// item up again.
			var state = new SetStylePriorityState(value, false, component.GetFinder(), property);
			// The same method serves as both apply and revert because it returns the inverse
			// state. The merge function returns x1 when both finders are null, or when the finders
			// are equal, the property is the same and its type is Color; otherwise it returns
			// null.
			transaction.Execute(state,
				SetProperty,
				SetProperty,
				(x1, x2) => (x1.Finder == null && x2.Finder == null || x1.Finder != null && x2.Finder != null && x1.Finder.Equals(x2.Finder) && x1.Property == x2.Property && x1.Property.PropertyType == typeof(System.Windows.Media.Color)) ? x1 : null);
		}
		SetStylePriorityState SetProperty(SetStylePriorityState state) {
			var component = state.Finder.FindItem();
			// Items that are not XRControlDiagramItem still get the property written, but they
			// record false as the old flag and get no flag change or notification.
			var oldUseStyleSettings = false;
			var controlItem = component as XRControlDiagramItem;
			if(controlItem != null) {
				oldUseStyleSettings = GetUseStyleSettings(controlItem.XRObject);
			}
			// The old value is read before the write so the returned state can put it back.
			var oldValue = state.Property.GetValue(component);
			state.Property.SetValue(component, state.Value);
			if(controlItem != null) {
				SetUseStyleSettings(controlItem.XRObject, state.UseStyleSettings);
				// The notification names StylePriority because that member's flag changed; if the
				// diagram is not an XRDiagramControl, the cast yields null and the With/Do chain
				// skips the call.
				var componentChangeService = (controlItem.GetDiagram() as XRDiagramControl).With(x => x.RootItem.DesignerHost.ChangeService);
				componentChangeService.Do(x => x.OnComponentChanged(controlItem, ExpressionHelper.GetProperty((XRControl P) => P.StylePriority), null, null));
			}
			// Old value and old flag, with the same finder and property, are exactly the input a
			// revert needs.
			return new SetStylePriorityState(oldValue, oldUseStyleSettings, state.Finder, state.Property);
		}
	}
	/// <summary>
	/// Binds the flag to StylePriority.UseTextAlignment, so every edit through this action sets
	/// UseTextAlignment to false and a revert restores the previous setting.
	/// </summary>
	sealed class AffectsTextAlignmentStylePriorityAction: AffectsStylePriorityActionBase {
		protected override Boolean GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseTextAlignment;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, Boolean useStyleSettings) {
			xrControl.StylePriority.UseTextAlignment = useStyleSettings;
		}
	}
}
