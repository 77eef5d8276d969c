/*
 * Serves as the base for collection editors whose items wrap diagram items of type T. IsEditorItem
 * limits the shown items to those whose underlying item is a T. On first load, the item matching
 * the diagram's primary selection is preselected. Helpers find an owning item by walking parents
 * and build numbered names unique within the collection.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class DiagramItemCollectionUITypeEditor<T> : ReportDesignerSingleSelectionCollectionEditor where T : DiagramItem {
        protected DiagramItemCollectionUITypeEditor() {
            Loaded += OnEditorLoaded;
        }

        /// <summary>
        /// Runs only once because the handler unsubscribes itself first; without a ReportModel
        /// there is no diagram selection to match.
        /// </summary>
        void OnEditorLoaded(object sender, RoutedEventArgs e) {
            Loaded -= OnEditorLoaded;
            if (ReportModel == null) return;
            foreach (IMultiModel model in controller.GetCollectionEditorItems())
                if (ReportModel.Diagram.PrimarySelection == model.GetUnderlyingItem()) {
                    SelectedItem = model;
                    return;
                }
        }
        public override Predicate<IMultiModel> IsEditorItem {
            get { return item => SelectionModelHelper<DevExpress.Diagram.Core.IDiagramItem, DiagramItem>.GetUnderlyingItem(item) is T; }
        }

        /// <summary>
        /// Returns the item itself when it is a TOwner; otherwise it recurses on its parent item.
        /// </summary>
        protected TOwner GetOwnerByType<TOwner>(DevExpress.Diagram.Core.IDiagramItem diagramItem) where TOwner : DiagramItem {
            TOwner result = diagramItem as TOwner;
            if(result == null)
                result = GetOwnerByType<TOwner>(diagramItem.ParentItem());
            return result;
        }

        /// <summary>
        /// Tries baseName1, baseName2 and so on until no collection item has that Name; for
        /// example, with "Line1" and "Line2" present, "Line" yields "Line3".
        /// </summary>
        protected string GetDisplayPropertyName(string baseName) {
            int i = 0;
            string name = baseName + ++i;
            while(controller.GetCollectionEditorItems().Cast<DevExpress.Diagram.Core.SelectionModel<DiagramItem>>().Any(x => x.GetPropertyValueEx((DiagramItem y) => y.Name) == name))
                name = baseName + ++i;
            return name;
        }
    }
}
