/*
 * Base class for the chart designer's tree nodes. Each node wraps one chart component, knows its
 * parent and the chart diagram item, and owns an observable list of child nodes. Subclasses
 * override virtual members to supply children, headers, icons, visibility handling and the routing
 * of added components. The constructor resolves the diagram control and then calls
 * InitializeChildren. Edits work by selecting the node's diagram item, applying the change and
 * restoring the earlier selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class ChartElementNodeBase {
		readonly ObservableCollection<ChartElementNodeBase> children;
		readonly object component;
		readonly ChartElementNodeBase parent;
		readonly XRDiagramControl xrDiagram;
		protected ChartElementNodeBase(ChartElementNodeBase parent, object component)
			: this(parent.ChartDiagramItem, parent, component) {
		}
		internal ChartElementNodeBase(XRChartDiagramItem chartDiagramItem, ChartElementNodeBase parent, object component) {
			ChartDiagramItem = chartDiagramItem;
			xrDiagram = XRDiagramItemBase.GetDiagram(ChartDiagramItem);
			this.parent = parent;
			this.component = component;
			children = new ObservableCollection<ChartElementNodeBase>();
			// This call comes last, from the base constructor, so an override runs before the
			// subclass constructor body and sees none of the fields that body assigns.
			InitializeChildren();
		}
		internal readonly XRChartDiagramItem ChartDiagramItem;
		public virtual bool IsCollection { get { return false; } }
		public virtual bool CanDelete { get { return false; } }
		public virtual bool CanChangeVisibility { get { return false; } }
		public virtual bool Visible { get { return true; } }
		/// <summary>
		/// A null component gives an empty header rather than null.
		/// </summary>
		public virtual string Header { get { return Component.With(x => x.ToString()) ?? string.Empty; } }
		public virtual ImageSource Icon { get { return null; } }
		public virtual bool IsHighlighted { get; set; }
		public virtual bool UseDefaultAddAction { get { return false; } }
		public bool HasData { get { return Data != ChartElementNodeData.None; } }
		public virtual bool HasProperties { get { return true; } }
		public virtual bool HasOptions { get { return true; } }
		internal virtual ChartElementNodeData Data { get { return ChartElementNodeData.None; } }
		public ObservableCollection<ChartElementNodeBase> Children { get { return children; } }
		public object Component { get { return component; } }
		internal ChartElementNodeBase Parent { get { return parent; } }
		protected XRDiagramControl XRDiagram { get { return xrDiagram; } }
		internal bool IsLoaded { get; set; }
		protected virtual void InitializeChildren() { }
		public virtual void Add(object item) { }
		protected internal virtual void BeforeRemove(IList<IMultiModel> editorModel) { }
		public virtual void Remove() { }
		public void ChangeVisibility() {
			ChangeVisibilityCore();
			// Property-change notifications are raised afterwards so bound views pick up the new
			// Visible value.
			this.RaisePropertiesChanged();
		}
		protected virtual void ChangeVisibilityCore() { }
		internal virtual DiagramItem GetDiagramItem(object chartComponent = null) {
			// The node's own component is used when none is passed. Chart elements come from the
			// chart item's factory, other IComponents come from the root item's model factory, and
			// null or anything else throws InvalidOperationException.
			var component = chartComponent ?? this.component;
			if (component == null)
				throw new InvalidOperationException();
			if (component is ChartElement)
				return ChartDiagramItem.ItemFactory((ChartElement)component);
			if (component is IComponent) {
				var diagram = XRDiagramItemBase.GetDiagram(ChartDiagramItem);
				var item = diagram.RootItem.Factory.GetModel((IComponent)component);
				return item;
			}
			throw new InvalidOperationException();
		}
		internal void DoWithRestoreSelection(Action action) {
			var diagramControl = ChartDiagramItem.GetDiagram();
			var selectedItem = diagramControl.PrimarySelection;
			// Selecting this node's item makes selection-model setters inside the action apply to
			// its component. The previous primary selection is reselected only after the action
			// returns.
			diagramControl.SelectItem(GetDiagramItem());
			action();
			diagramControl.SelectItem(selectedItem);
		}
		internal void AddChild(ChartElementNodeBase child) {
			InsertChild(child, Children.Count);
		}
		internal void InsertChild(ChartElementNodeBase child, int index) {
			// IsLoaded stays false while the insert and its collection-changed notification run,
			// and becomes true only afterwards. The position is filtered through CoerceIndex,
			// which returns the index unchanged unless a subclass overrides it.
			child.IsLoaded = false;
			Children.Insert(CoerceIndex(child.Component, index), child);
			child.IsLoaded = true;
		}
		internal virtual int CoerceIndex(object component, int index) {
			return index;
		}
		internal virtual ChartElementNodeBase CreateNode(object component) {
			return null;
		}
		internal virtual ChartElementNodeBase FindNodeToAdd(object component) {
			return null;
		}
		internal void UpdateChildren() {
			// All existing child nodes are discarded and rebuilt from scratch, not reused.
			Children.Clear();
			InitializeChildren();
		}
		internal virtual ChartElementNodeBase FindNodeByComponent(object component) {
			// This is a depth-first search by reference equality that checks the node itself
			// before its children and returns the first match, or null.
			if (Component == component)
				return this;
			foreach (var child in Children) {
				var node = child.FindNodeByComponent(component);
				if (node != null)
					return node;
			}
			return null;
		}
	}
}
