/*
 * Sets or resets a property on diagram items through undoable transaction steps, and after each
 * write asks the root report item to refresh its data sources. Both set and reset route through
 * SetPropertyValue, which wraps the change in a SetPropertyState and passes the SetPropertyState
 * method twice to the transaction. Applying a state returns one holding the old value, so running
 * that result reverts the write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	class SetPropertyWithUpdateDataSourcesAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge,
			IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values,
			Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			diagram.Execute(transaction => {
				var index = 0;
				var valuesArray = values.ToArray();
				foreach(var component in components)
					SetPropertyValue(property, transaction, valuesArray[index++], (IDiagramItem)getComponent(component));
			}, TransactionContext.Modify, rootTransaction, allowMerge);
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge,
		   IEnumerable<TRoot> components, PropertyDescriptor property,
		   Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			diagram.Execute(transaction => {
				// The default comes from the property's type: a zero instance for value
				// types, otherwise null.
				var type = property.PropertyType;
				var defaultValue = type.IsValueType ? Activator.CreateInstance(type) : null;
				foreach(var component in components) {
					var item = getComponent(component);
					// Items whose property cannot be reset are skipped; the rest get the type
					// default, such as 0 for an int or null for a string.
					if(!property.CanResetValue(item))
						continue;
					SetPropertyValue(property, transaction, defaultValue, (IDiagramItem)item);
				}
			}, TransactionContext.Modify, rootTransaction, allowMerge);
		}
		void SetPropertyValue(PropertyDescriptor property, ITransaction transaction, object value, IDiagramItem component) {
			var state = new SetPropertyState(component.GetFinder(), property, value);
			transaction.Execute(state, SetPropertyState, SetPropertyState);
		}
		/// <summary>
		/// Reads the old value before writing, so the returned state can put it back.
		/// </summary>
		SetPropertyState SetPropertyState(SetPropertyState state) {
			var component = state.Finder.FindItem();
			var oldValue = state.Property.GetValue(component);
			state.Property.SetValue(component, state.Value);
			// The data source refresh runs only for items attached to a diagram, and it relies on
			// that diagram's root item being an XtraReportDiagramItem.
			if(component.IsInDiagram())
				((XtraReportDiagramItem)component.GetRootDiagram().RootItem()).UpdateDataSources();
			return new SetPropertyState(state.Finder, state.Property, oldValue);
		}
	}
	class SetPropertyState {
		public readonly object Value;
		public readonly PropertyDescriptor Property;
		public readonly DiagramItemFinder Finder;
		public SetPropertyState(DiagramItemFinder finder, PropertyDescriptor property, object value) {
			Finder = finder;
			Property = property;
			Value = value;
		}
	}
}
