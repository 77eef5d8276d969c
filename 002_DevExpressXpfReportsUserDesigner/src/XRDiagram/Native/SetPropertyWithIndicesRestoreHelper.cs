/*
 * Sets one property on a diagram item as a reversible transaction step that also restores the
 * indices DiagramItemIndicesHelper records for the item. Each step stores the current indices
 * before writing, then hands them on in its returned state, and the next step restores them after
 * its own write.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	static class SetPropertyWithIndicesRestoreHelper {
		class SetPropertyState {
			public readonly object Value;
			public readonly IDictionary<DiagramItemFinderPath, IList<int>> Map;
			public readonly DiagramItemFinder Finder;
			public readonly PropertyDescriptor Property;
			public SetPropertyState(object value, IDictionary<DiagramItemFinderPath, IList<int>> map, DiagramItemFinder finder, PropertyDescriptor property) {
				Value = value;
				Map = map;
				Finder = finder;
				Property = property;
			}
		}
		internal static void SetProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object value) {
			// The first step carries no map, so nothing is restored on the initial apply.
			var state = new SetPropertyState(value, null, component.GetFinder(), property);
			transaction.Execute(state,
				SetSeriesDataMemberProperty,
				SetSeriesDataMemberProperty);
		}
		static SetPropertyState SetSeriesDataMemberProperty(SetPropertyState state) {
			var diagramItem = state.Finder.FindItem();
			var oldValue = state.Property.GetValue(diagramItem);
			// Indices are captured before the write; the revert step restores them after writing
			// the old value back.
			var map = DiagramItemIndicesHelper.Store(diagramItem);
			state.Property.SetValue(diagramItem, state.Value);
			state.Map.Do(x => DiagramItemIndicesHelper.Restore(diagramItem, x));
			return new SetPropertyState(oldValue, map, state.Finder, state.Property);
		}
	}
}
