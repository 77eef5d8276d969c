/*
 * Moves a chart annotation's diagram item to its new owner after an anchor-point property change.
 * Every step runs in the collection editor's transaction as a forward and reverse pair, so the
 * whole move can be undone and redone. ChangeAnchorPoint first stores the annotation in a
 * thread-static field. It then locks the old owner's annotation collection around removal of the
 * item and sets the property on the chart component. Finally it locks the owner found after the
 * change around reinsertion and clears the field.
 */
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

// ReSharper disable once CheckNamespace
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class AnnotationCollectionUITypeEditorHelper {
		/// <summary>
		/// Holds the annotation being moved during ChangeAnchorPoint and during any undo or redo of
		/// it. The callbacks receive only state objects, so SetAnchorPoint and
		/// AnnotationAddRemoveActions.RemoveItem read the annotation from here.
		/// </summary>
		[ThreadStatic]
		internal static AnnotationDiagramItem AnchorPointAnnotation;
		public static void ChangeAnchorPoint<T>(ICollectionEditorController controller, AnnotationDiagramItem annotationDiagramItem, Func<AnnotationDiagramItem, T> getRealComponent, System.ComponentModel.PropertyDescriptor property, Func<object> value) {
			ITransaction transaction = controller.GetEditorTransaction();
			var annotationParent = annotationDiagramItem.Chart;
			var newParent = annotationDiagramItem.ParentItem;
			int index = annotationDiagramItem.GetIndexInOwnerCollection();
			// The forward action of this step sets AnchorPointAnnotation and its undo clears it.
			// The last step of the method does the reverse, so the field is set for the span in
			// between in either direction.
			transaction.Execute(
				new ChangeAnchorPointAnnotationState(annotationDiagramItem.GetFinder()),
				SetAnchorPointAnnotation,
				ResetAnchorPointAnnotation);
			// Locks the current owner's collection at its present count before the item is
			// removed. For an owner holding 3 annotations the lock is taken at 3; the step after
			// RemoveAt unlocks it, and that step's undo relocks at 2.
			transaction.Execute(
				new LockCollectionState(newParent.GetFinder(), ((IAnnotatedComponent)newParent).Annotations.Count),
				LockCollection,
				UnlockCollection);
			controller.RemoveAt(index);
			transaction.Execute(
				new LockCollectionState(newParent.GetFinder(), ((IAnnotatedComponent)newParent).Annotations.Count - 1),
				UnlockCollection,
				LockCollection);
			// SetAnchorPoint serves as both the forward and the reverse action, because each run
			// returns a state carrying the value it replaced.
			transaction.Execute(
				new SetAnchorPointState<T>(annotationParent.GetFinder(), getRealComponent, property, value),
				SetAnchorPoint,
				SetAnchorPoint);
			// The owner is read after the property is set, so it may differ from newParent; the
			// annotation is reinserted under this owner.
			var parent = AnchorPointAnnotation.GetAnnotationDiagramItemOwner();
			transaction.Execute(
				new LockCollectionState(parent.GetFinder(), ((IAnnotatedComponent)parent).Annotations.Count - 1),
				LockCollection,
				UnlockCollection);
			// If the owner is unchanged, the controller reinserts the item at the end. Otherwise
			// AnnotationAddRemoveActions records an insertion at the end of the new owner's
			// NestedItems.
			if(Equals(newParent, parent))
				controller.Insert(parent.NestedItems.Count, AnchorPointAnnotation);
			else {
				IAddRemoveActions addRemoveActions = new AnnotationAddRemoveActions();
				var finder = new CompositeFinder<IDiagramItem, IList<IDiagramItem>>(
					parent.GetFinder(),
					x => x.NestedItems);
				addRemoveActions.InsertItem(transaction, finder, AnchorPointAnnotation, parent.NestedItems.Count);
			}
			transaction.Execute(
				new LockCollectionState(parent.GetFinder(),
				((IAnnotatedComponent)parent).Annotations.Count),
				UnlockCollection,
				LockCollection);
			transaction.Execute(
				new ChangeAnchorPointAnnotationState(AnchorPointAnnotation.GetFinder()),
				ResetAnchorPointAnnotation, SetAnchorPointAnnotation);
		}
		sealed class ChangeAnchorPointAnnotationState {
			internal readonly DiagramItemFinder AnnotationFinder;
			/// <summary>
			/// State classes keep finders instead of item references. Each callback resolves its
			/// item through the finder and returns a fresh state for the opposite step.
			/// </summary>
			public ChangeAnchorPointAnnotationState(DiagramItemFinder annotationFinder) {
				AnnotationFinder = annotationFinder;
			}
		}
		class LockCollectionState {
			internal readonly DiagramItemFinder AnnotationOwnerFinder;
			internal readonly int LockedCount;
			public LockCollectionState(DiagramItemFinder annotationOwnerFinder, int lockedCount) {
				AnnotationOwnerFinder = annotationOwnerFinder;
				LockedCount = lockedCount;
			}
		}
		class SetAnchorPointState<T> {
			internal readonly DiagramItemFinder ChartFinder;
			internal readonly Func<AnnotationDiagramItem, T> GetRealComponent;
			internal readonly System.ComponentModel.PropertyDescriptor Property;
			internal readonly Func<object> Value;
			public SetAnchorPointState(DiagramItemFinder chartFinder, Func<AnnotationDiagramItem, T> getRealComponent, System.ComponentModel.PropertyDescriptor property, Func<object> value) {
				ChartFinder = chartFinder;
				GetRealComponent = getRealComponent;
				Property = property;
				Value = value;
			}
		}
		/// <summary>
		/// Resolves the annotation and publishes it in AnchorPointAnnotation;
		/// ResetAnchorPointAnnotation is its reverse.
		/// </summary>
		static ChangeAnchorPointAnnotationState SetAnchorPointAnnotation(ChangeAnchorPointAnnotationState state) {
			var annotation = (AnnotationDiagramItem)state.AnnotationFinder.FindItem();
			AnchorPointAnnotation = annotation;
			return new ChangeAnchorPointAnnotationState(annotation.GetFinder());
		}
		static ChangeAnchorPointAnnotationState ResetAnchorPointAnnotation(ChangeAnchorPointAnnotationState state) {
			var annotation = (AnnotationDiagramItem)state.AnnotationFinder.FindItem();
			AnchorPointAnnotation = null;
			return new ChangeAnchorPointAnnotationState(annotation.GetFinder());
		}
		static LockCollectionState LockCollection(LockCollectionState state) {
			var item = state.AnnotationOwnerFinder.FindItem();
			var component = (IAnnotatedComponent)item;
			component.LockableCollection.Lock(state.LockedCount);
			return new LockCollectionState(item.GetFinder(), state.LockedCount);
		}
		static LockCollectionState UnlockCollection(LockCollectionState state) {
			var item = state.AnnotationOwnerFinder.FindItem();
			var component = (IAnnotatedComponent)item;
			component.LockableCollection.Unlock();
			return new LockCollectionState(item.GetFinder(), state.LockedCount);
		}
		/// <summary>
		/// The component to change comes from AnchorPointAnnotation, so that field must be set when
		/// this runs. The old value is captured before the assignment, which happens between
		/// BeginInit and EndInit on the chart, and it becomes the value for the reverse call.
		/// </summary>
		static SetAnchorPointState<T> SetAnchorPoint<T>(SetAnchorPointState<T> state) {
			var targetChart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			XRChart xrChart = targetChart.XRObject;
			T realComponent = state.GetRealComponent(AnchorPointAnnotation);
			Func<object> oldValue = state.Property.GetValue(realComponent).StoreValue();
			xrChart.BeginInit();
			state.Property.SetValue(realComponent, state.Value());
			xrChart.EndInit();
			return new SetAnchorPointState<T>(targetChart.GetFinder(), state.GetRealComponent, state.Property, oldValue);
		}
		/// <summary>
		/// Records list insertions and removals in a transaction, with RemoveItem and AddItem
		/// serving as each other's undo.
		/// </summary>
		internal sealed class AnnotationAddRemoveActions : IAddRemoveActions {
			void IAddRemoveActions.RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
				transaction.Execute(
					new RemoveItemState<T>(owner, index),
					RemoveItem, AddItem);
			}
			void IAddRemoveActions.InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
				transaction.Execute(
					new AddItemState<T>(() => item, owner, index),
					AddItem, RemoveItem);
			}
			static AddItemState<T> RemoveItem<T>(RemoveItemState<T> x) {
				var container = x.Owner.FindItem();
				T item = container[x.Index];
				// While a move is in progress, re-adding yields the annotation in
				// AnchorPointAnnotation, read at re-add time, instead of the removed item.
				var result = new AddItemState<T>(
					AnchorPointAnnotation == null
						? item.StoreValue()
						: () => (T)((object)AnchorPointAnnotation),
					x.Owner, x.Index);
				if(result.Index < 0)
					throw new InvalidOperationException();
				container.RemoveAt(x.Index);
				return result;
			}
			static RemoveItemState<T> AddItem<T>(AddItemState<T> x) {
				var item = x.Item();
				var owner = x.Owner.FindItem();
				owner.Insert(x.Index, item);
				return new RemoveItemState<T>(x.Owner, x.Index);
			}
			class AddItemState<T> {
				internal readonly Func<T> Item;
				internal readonly IItemFinder<IList<T>> Owner;
				internal readonly int Index;
				public AddItemState(Func<T> item, IItemFinder<IList<T>> owner, int index) {
					Item = item;
					Owner = owner;
					Index = index;
				}
			}
			class RemoveItemState<T> {
				internal readonly IItemFinder<IList<T>> Owner;
				internal readonly int Index;
				public RemoveItemState(IItemFinder<IList<T>> owner, int index) {
					Owner = owner;
					Index = index;
				}
			}
		}
	}
}
