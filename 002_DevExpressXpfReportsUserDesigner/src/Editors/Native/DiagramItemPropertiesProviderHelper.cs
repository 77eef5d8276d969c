/*
 * Reads the main component from an item's properties provider and casts it to TRoot. Either cast
 * throws InvalidCastException when the provider or component has a different type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

    public static class DiagramItemPropertiesProviderHelper<TRoot, TCollection> where TRoot : IDiagramItem {
        public static TRoot GetMainComponent(IMultiModel item) {
            return (TRoot)((PropertiesProvider<IDiagramItem, TCollection>)item.PropertiesProvider).MainComponent;
        }
    }
}
