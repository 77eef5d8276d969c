/*
 * Extension methods that map a designer property model back to the report diagram items it edits.
 * GetUnderlyingItem first unwraps a PropertiesSelector to its SelectionModel. It then calls the
 * SelectionModelHelper variant whose second type argument matches the model's element type.
 * GetUnderlyingXRObject builds on it. GetAllUnderlyingItems makes the same split to cast the
 * provider, and yields one item for each selected component.
 */
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class MultiModelExtensions {
		public static IXRDiagramItem GetUnderlyingItem(this IMultiModel model) {
			var properties = model as PropertiesSelector;
			if(properties?.SelectionModel != null) {
				model = properties.SelectionModel;
			}
			// The helper's type arguments must match the model, so only
			// SelectionModel<DiagramItem> uses DiagramItem; every other model falls to
			// IDiagramItem.
			if(model is SelectionModel<DiagramItem>)
				return (IXRDiagramItem)SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(model);
			return (IXRDiagramItem)SelectionModelHelper<IDiagramItem, IDiagramItem>.GetUnderlyingItem(model);
		}
		public static IEnumerable<IXRDiagramItem> GetAllUnderlyingItems(this IMultiModel model) {
			if(model is SelectionModel<DiagramItem>) {
				var provider = (PropertiesProvider<IDiagramItem, DiagramItem>)model.PropertiesProvider;
				foreach(var component in provider.Components) {
					yield return (IXRDiagramItem)provider.Context.GetComponent(component);
				}
			} else {
				var provider = (PropertiesProvider<IDiagramItem, IDiagramItem>)model.PropertiesProvider;
				foreach(var component in provider.Components) {
					yield return (IXRDiagramItem)provider.Context.GetComponent(component);
				}
			}
		}
		/// <summary>
		/// Returns null when the item's XRObject is not a T, rather than throwing.
		/// </summary>
		public static T GetUnderlyingXRObject<T>(this IMultiModel model) where T : class {
			var diagramItem = GetUnderlyingItem(model);
			return diagramItem.XRObject as T;
		}
	}
}
