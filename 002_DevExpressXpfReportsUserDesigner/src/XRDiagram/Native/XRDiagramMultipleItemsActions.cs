/*
 * Carries out property set, reset and plain transaction actions for several report diagram items
 * as one history step. A property marked with CustomActionAttribute is handed over to that
 * attribute. Otherwise the edit is bracketed by component-changing and component-changed
 * notifications sent to the designer host's change service for the underlying report objects.
 * These notifications are sent only when the edited descriptor supplies a different base
 * descriptor. Execute picks the selection context from the property's attributes and passes the
 * fixed allowMerge flag to SelectionActions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	class XRDiagramMultipleItemsActions : IMultipleItemsActions {
		readonly XRDiagramControl diagram;
		readonly bool allowMerge;
		public XRDiagramMultipleItemsActions(XRDiagramControl diagram, bool allowMerge) {
			this.diagram = diagram;
			this.allowMerge = allowMerge;
		}
		void IMultipleItemsActions.ExecuteTransactionAction(TransactionWithContext rootTransaction, Action<DevExpress.Utils.ITransaction> transactionAction) {
			// With no property there is no attribute scan, so the context adds nothing beyond the
			// history item and selection update.
			Execute(rootTransaction, null, transactionAction);
		}
		void IMultipleItemsActions.SetPropertyValues<TRoot, T>(TransactionWithContext rooTransaction, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			// Only the first CustomActionAttribute is used, and it takes over the whole operation,
			// including its own transaction.
			var attribute = property.Attributes.OfType<CustomActionAttribute>().FirstOrDefault();
			if(attribute != null) {
				attribute.SetPropertyValues(diagram, rooTransaction, allowMerge, components, property, values, getFinder, getComponent);
				return;
			}
			// Finders are taken before any change so the notification steps can locate the items
			// again; components that are not IDiagramItem get no notifications.
			var itemFinders = components.OfType<IDiagramItem>().Select(x => x.GetFinder()).ToArray();
			Execute(rooTransaction, property, transaction => {
				// The opening step raises changing on apply and changed on revert, and the closing
				// step does the reverse, so in either direction listeners see changing before
				// changed around the edit.
				transaction.Execute(new RefreshPropertyState(itemFinders, property), RaiseComponentChanging, RaiseComponentChanged);
				PropertyActions.SetMultipleItemsPropertyValues(transaction, components, property, values, getFinder, getComponent, null);
				transaction.Execute(new RefreshPropertyState(itemFinders, property), RaiseComponentChanged, RaiseComponentChanging);
			});
		}
		void IMultipleItemsActions.ResetPropertyValues<TRoot, T>(TransactionWithContext rootTransaction, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var attribute = property.Attributes.OfType<CustomActionAttribute>().FirstOrDefault();
			if(attribute != null) {
				attribute.ResetPropertyValues(diagram, rootTransaction, allowMerge, components, property, getFinder, getComponent);
				return;
			}
			var itemFinders = components.OfType<IDiagramItem>().Select(x => x.GetFinder()).ToArray();
			Execute(rootTransaction, property, transaction => {
				transaction.Execute(new RefreshPropertyState(itemFinders, property), RaiseComponentChanging, RaiseComponentChanged);
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
				transaction.Execute(new RefreshPropertyState(itemFinders, property), RaiseComponentChanged, RaiseComponentChanging);
			});
		}
		void Execute(TransactionWithContext rootTransaction, PropertyDescriptor property, Action<DevExpress.Utils.ITransaction> transactionAction) {
			var refreshProperties = false;
			var notifyParent = false;
			if(property != null) {
				// When several matching attributes appear, the last one read decides each flag.
				foreach(Attribute attribute in PropertyDescriptorWrapper.GetPropertyAttributes(property, property.ComponentType)) {
					var refreshPropertiesAttribute = attribute as RefreshPropertiesAttribute;
					if(refreshPropertiesAttribute != null) {
						// Only RefreshProperties.All counts; Repaint or None leave
						// refreshProperties false.
						refreshProperties = refreshPropertiesAttribute.RefreshProperties == RefreshProperties.All;
					}
					else {
						var notifyParentPropertyAttribute = attribute as NotifyParentPropertyAttribute;
						if(notifyParentPropertyAttribute != null)
							notifyParent = notifyParentPropertyAttribute.NotifyParent;
					}
				}
			}
			// Either flag adds RestorePrimarySelection; for example, a property with
			// NotifyParent(true) and no RefreshProperties gets CreateHistoryItem | UpdateSelection
			// | RestorePrimarySelection.
			var context = refreshProperties || notifyParent ? TransactionContext.RestorePrimarySelection : TransactionContext.None;
			SelectionActions.Execute(diagram, transactionAction, TransactionContext.CreateHistoryItem | TransactionContext.UpdateSelection | context, rootTransaction, allowMerge);
		}
		RefreshPropertyState RaiseComponentChanging(RefreshPropertyState state) {
			var changeService = diagram.RootItem.DesignerHost.ChangeService;
			// Items are looked up through their finders each time the step runs.
			DoWithComponents(state.Finders.Select(x => x.FindItem()), state.Property, (c, p) => changeService.OnComponentChanging(c, p));
			return state;
		}
		RefreshPropertyState RaiseComponentChanged(RefreshPropertyState state) {
			var changeService = diagram.RootItem.DesignerHost.ChangeService;
			DoWithComponents(state.Finders.Select(x => x.FindItem()), state.Property, (c, p) => changeService.OnComponentChanged(c, p, null, null));
			return state;
		}
		void DoWithComponents(IEnumerable<IDiagramItem> items, PropertyDescriptor property, Action<object, PropertyDescriptor> action) {
			// Notifications go out only when the descriptor implements
			// ISupportCustomOptionsPropertyDescriptor and returns a base descriptor under the
			// fixed option key that is a different object from the edited one; otherwise the
			// method returns without calling action.
			var propertyDescriptor = property as ISupportCustomOptionsPropertyDescriptor;
			var baseProperty = propertyDescriptor.With(x => x.GetCustomOption<PropertyDescriptor>("B50F6E3B-A66D-4ACF-AD56-85FF71DEE6CC"));
			if(baseProperty == null || ReferenceEquals(baseProperty, property))
				return;
			foreach(var item in items) {
				// The report object, not the diagram item, goes to the change service; items that
				// are not IXRDiagramItem or have no XRObject are skipped.
				var component = (item as IXRDiagramItem).With(x => x.XRObject);
				if(component != null) {
					action(component, baseProperty);
				}
			}
		}
		/// <summary>
		/// Both notification steps return this object unchanged, so apply and revert work on the
		/// same finders and property.
		/// </summary>
		class RefreshPropertyState {
			public IEnumerable<DiagramItemFinder> Finders { get; private set; }
			public PropertyDescriptor Property { get; private set; }
			public RefreshPropertyState(IEnumerable<DiagramItemFinder> finders, PropertyDescriptor property) {
				Finders = finders;
				Property = property;
			}
		}
	}
}
