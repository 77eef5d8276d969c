/*
 * Moves chart annotation diagram items when a property that decides their anchor point is set. The
 * step removes the item from its old owner's nested items, writes the property on the underlying
 * component between chart BeginInit and EndInit, then inserts the item under the owner found after
 * the write. When a collection editor is open, each change goes through
 * AnnotationCollectionUITypeEditorHelper instead of a transaction. For undo, SetProperty returns a
 * State holding the previous value with the two indexes swapped, so running the same function
 * again reverses the move.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Diagram.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// Subclasses choose how a component maps to its annotation diagram item through
    /// GetAnnotationDiagramItem.
    /// </summary>
    abstract class ChangeAnchorPointBase<TRealComponent> : ICustomAction {
        /// <summary>
        /// Maps an annotation item to the object whose property is read and written. It is also
        /// stored in each State, so undo uses the same mapping.
        /// </summary>
        readonly Func<AnnotationDiagramItem, TRealComponent> getRealComponent;
        [ThreadStatic]
        static AnnotationDiagramItem ChangeAnchorPointAnnotation;

        public ChangeAnchorPointBase(Func<AnnotationDiagramItem, TRealComponent> getRealComponent) {
            this.getRealComponent = getRealComponent;
        }

        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram,
            TransactionWithContext transactionWithContext, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, IEnumerable<object> values,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            var collectionEditorControllers = ((XRDiagramControl)diagram).OpenedCollectionEditors;
            // With an editor open, the change is applied against the editor that Peek returns, and
            // the transaction path below is not used.
            if(collectionEditorControllers.Any()) {
                var collectionEditorController = collectionEditorControllers.Peek();
                int i = 0;
                object[] valuesArray = values.ToArray();
                foreach(var component in components) {
                    var realComponent = (TRealComponent)(object)getComponent(component);
                    var annotationDiagramItem = GetAnnotationDiagramItem((XRDiagramControl)diagram, realComponent);
                    // Values are matched to components by position, so the array needs at least as
                    // many entries as there are components.
                    var value = valuesArray[i++];
                    // The value is copied into a local on each pass, so the delegate passed on
                    // returns that component's value and not a later one.
                    AnnotationCollectionUITypeEditorHelper.ChangeAnchorPoint(collectionEditorController, annotationDiagramItem, getRealComponent, property, () => value);
                }
                return;
            }
            SelectionActions.Execute(diagram, transaction => {
                int i = 0;
                object[] valuesArray = values.ToArray();
                foreach(var component in components) {
                    var annotation = GetAnnotationDiagramItem((XRDiagramControl)diagram, (TRealComponent)(object)getComponent(component));
                    // The value is read from the array only when SetProperty calls Value(), and
                    // each call advances the shared counter i. Null indexes tell the first run to
                    // use the item's current index and to append at the new owner.
                    var trState = new State(annotation.GetFinder(), property, getRealComponent, () => valuesArray[i++], null, null);
                    // SetProperty serves as both do and undo because the State it returns
                    // describes the inverse move.
                    transaction.Execute(trState, SetProperty, SetProperty, null);
                }
            }, TransactionContext.IsFixed, transactionWithContext, allowMerge);
        }

        void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram,
            TransactionWithContext transactionWithContext, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder,
            Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram,
                transaction => PropertyActions.ResetMultipleItemsPropertyValues(transaction, components,
                    property, getFinder, getComponent),
                TransactionContext.IsFixed, transactionWithContext, allowMerge);
        }

        protected abstract AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagramControl, TRealComponent realComponent);

        static void ChangeProperty(ICollectionEditorController collectionEditorController, AnnotationDiagramItem annotationDiagramItem, PropertyDescriptor property) {
            ChangeAnchorPointAnnotation = annotationDiagramItem;
        }

        /// <summary>
        /// Example: an item at index 2 of owner A moves to owner B, which has 5 items, and is
        /// appended at index 5. The returned State has OldIndex 5 and NewIndex 2. Undo then removes
        /// index 5 from B, writes back the old value, and reinserts the item at index 2 of A.
        /// </summary>
        static State SetProperty(State state) {
            var annotationDiagramItem = (AnnotationDiagramItem)state.AnnotationFinder.FindItem();

            var chart = annotationDiagramItem.Chart.XRObject;
            // The current value is stored before the write and becomes the Value of the returned
            // State, which undo writes back.
            var value = StoreValueHelper.StoreValue(state.Property.GetValue(state.GetRealComponent(annotationDiagramItem)));

            var oldAnchorPointOwner = annotationDiagramItem.ParentItem;
            var oldItems = oldAnchorPointOwner.NestedItems;
            var oldIndex = state.OldIndex ?? annotationDiagramItem.GetIndexInOwnerCollection();
            ((IAnnotatedComponent)oldAnchorPointOwner).LockableCollection.Lock(((IAnnotatedComponent)oldAnchorPointOwner).Annotations.Count);
            oldItems.RemoveAt(oldIndex);
            ((IAnnotatedComponent)oldAnchorPointOwner).LockableCollection.Unlock();

            // The write is wrapped in BeginInit and EndInit so the chart treats it as one
            // initialization block.
            chart.BeginInit();
            state.Property.SetValue(state.GetRealComponent(annotationDiagramItem), state.Value());
            chart.EndInit();

            // The new owner can only be found after the write, because the written value decides
            // which item owns the annotation.
            var newAnchorPointOwner = XRChartElementHelper.GetAnnotationDiagramItemOwner(annotationDiagramItem);
            var newItems = newAnchorPointOwner.NestedItems;
            var newIndex = state.NewIndex ?? newItems.Count;
            ((IAnnotatedComponent)newAnchorPointOwner).LockableCollection.Lock(((IAnnotatedComponent)newAnchorPointOwner).Annotations.Count - 1);
            newItems.Insert(newIndex, annotationDiagramItem);
            ((IAnnotatedComponent)newAnchorPointOwner).LockableCollection.Unlock();

            return new State(annotationDiagramItem.GetFinder(), state.Property, state.GetRealComponent, value, newIndex, oldIndex);
        }

        /// <summary>
        /// Immutable record for one transaction step. Value is a delegate, so the first run pulls
        /// from the values array and later runs return the stored previous value.
        /// </summary>
        class State {
            internal readonly DiagramItemFinder AnnotationFinder;
            internal readonly PropertyDescriptor Property;
            internal readonly Func<AnnotationDiagramItem, TRealComponent> GetRealComponent;
            internal readonly Func<object> Value;
            internal readonly int? OldIndex;
            internal readonly int? NewIndex;
            public State(DiagramItemFinder annotationFinder, PropertyDescriptor property, Func<AnnotationDiagramItem, TRealComponent> getRealComponent,
                Func<object> value, int? oldIndex, int? newIndex) {
                AnnotationFinder = annotationFinder;
                Property = property;
                GetRealComponent = getRealComponent;
                Value = value;
                OldIndex = oldIndex;
                NewIndex = newIndex;
            }
        }
    }
    /// <summary>
    /// The component already is the annotation diagram item, so both the mapping and the lookup
    /// return their input.
    /// </summary>
    sealed class ChangeAnnotationAnchorPointAction : ChangeAnchorPointBase<AnnotationDiagramItem> {
        public ChangeAnnotationAnchorPointAction() : base(x => x) { }
        protected override AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagramControl, AnnotationDiagramItem realComponent) {
            return realComponent;
        }
    }
}
