/*
 * Base tree node for a chart collection, with one child node per element of type T. Add fetches
 * the editable collection model with the parent item selected, then takes or creates an element,
 * names it, wraps it via ItemFactory, commits and selects it. CoerceIndex maps an owner-collection
 * index to a position among the children.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraCharts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class ChartCollectionNode<T> : ChartElementNodeBase, IChartCollectionNode where T : ChartElement {
		protected ChartCollectionNode(ChartElementNodeBase parent, object collection)
			: base(parent, collection) { }
		public override bool IsCollection => true;
		public override bool UseDefaultAddAction => true;
		public override void Add(object item) {
			Guard.ArgumentMatchType<T>(item, nameof(item));
			var diagram = ChartDiagramItem.GetDiagram();
			diagram.SelectItem(ChartDiagramItem);
			object collectionObj = GetEditableCollection();
			var collection = (CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)collectionObj;
			DiagramCollectionEditor<IList<DiagramItem>, DiagramItem> updater = DiagramCollectionEditorHelper.BeginEdit(collection);
			// A null item makes the subclass create a default element.
			T typedItem = (T)item ?? CreateCollectionItem();
			GenerateName(typedItem);
			DiagramItem diagramItem = ChartDiagramItem.ItemFactory(typedItem);
			updater.Model.Add(diagramItem);
			updater.Commit();
			diagram.SelectItem(diagramItem);
		}
		object IChartCollectionNode.GetEditableCollection() => GetEditableCollection();
		public virtual object GetEditableCollection() {
			// The core lookup needs the parent's diagram item selected, so the user's selection is
			// saved here and reselected afterwards.
			DiagramItem selectedItemPreserve = XRDiagram.PrimarySelection;
			var parentDiagramItem = GetDiagramItem(Parent.Component);
			XRDiagram.SelectItem(parentDiagramItem);
			object collection = GetEditableCollectionCore();
			XRDiagram.SelectItem(selectedItemPreserve);
			return collection;
		}
		protected abstract object GetEditableCollectionCore();
		protected abstract T CreateCollectionItem();
		protected override void InitializeChildren() {
			// The component is the collection itself; Cast throws if an element is not a T.
			var items = ((IEnumerable)Component).Cast<T>();
			foreach(T item in items) {
				AddChild(CreateNode(item));
			}
		}
		protected abstract ChartElementNodeBase CreateNode(T component);
		protected virtual void GenerateName(T item) {
			var namedItem = item as ChartElementNamed;
			// Only named elements get a name, drawn from the collection's GenerateName.
			if(namedItem != null)
				namedItem.Name = ((ChartElementNamedCollection)Component).GenerateName();
		}
		internal override ChartElementNodeBase CreateNode(object component) {
			return CreateNode((T)component);
		}
		internal override int CoerceIndex(object component, int index) {
			// Example: T children at owner indices 2, 5 and 9 with index 6 sort to 2, 5, 6, 9,
			// giving 2; an equal index 5 gives 1, the first match.
			var indices = Children.Where(x => x.Component is T)
				.Select(x => x.GetDiagramItem(null).GetIndexInOwnerCollection())
				.ToList();
			indices.Add(index);
			indices.Sort();
			return indices.IndexOf(index);
		}
	}
}
