/*
 * Supplies the report designer's context-menu customization actions filtered by menu name, and
 * builds a diagram item's popup menu from its template.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class ContextMenuCustomizationHelper {
		/// <summary>
		/// Lazy iterator that yields nothing when no designer is found for the diagram. An action
		/// passes if it is not a DependencyObject, has no container name, or has a container name
		/// exactly equal to containerName.
		/// </summary>
		public static IEnumerable<IBarManagerControllerAction> GetCustomizationActions(XRDiagramControl diagram, string containerName) {
			var actions = ReportDesigner.GetDesigner(diagram).With(x => x.ContextMenuCustomizationActions.OfType<IBarManagerControllerAction>()) ?? Enumerable.Empty<IBarManagerControllerAction>();
			foreach(var action in actions) {
				var actionAsDependencyObject = action as DependencyObject;
				string actionContainerName = CollectionAction.GetContainerName(actionAsDependencyObject);
				if(actionAsDependencyObject == null) {
					yield return action;
				}
				else if(string.IsNullOrEmpty(actionContainerName)) {
					yield return action;
				}
				else if(actionContainerName == containerName) {
					yield return action;
				}
			}
		}
		internal static PopupMenu GetPopupMenu(DiagramItem item) {
			// Returns null when the item has no context-menu template.
			return XRDiagramItemBase.GetContextMenuTemplate(item)
				.With(x => x.CreateObjectFromTemplate<PopupMenu>());
		}
	}
}
