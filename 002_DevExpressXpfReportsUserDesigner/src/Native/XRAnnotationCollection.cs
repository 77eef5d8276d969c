/*
 * Wraps a chart annotation collection as an IList<Annotation> and calls the supplied callback on
 * the collection's owner before each read or write, so the owner can refresh its annotations
 * first. Inserts and removals go through InsertCore and RemoveCore. Both do nothing while the
 * collection is locked through ILockableCollection. While locked, Count returns the number passed
 * to Lock instead of the real count. Lock and Unlock share the isLocked flag with every mutating
 * member, so a Lock must be followed by an Unlock before edits take effect again.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Diagram.Core;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    public class XRAnnotationCollection<TOwner, TCollection> : IList<Annotation>, ILockableCollection where TOwner : ChartElement where TCollection : ChartCollectionBase, IAnnotationCollection {
        readonly TCollection annotationCollection;
        /// <summary>
        /// Receives the collection's Owner cast to TOwner; if the owner is not a TOwner, the cast
        /// in UpdateAnnotations throws before any member can do its work.
        /// </summary>
        readonly Action<TOwner> updateAnnotations;
        bool isLocked;
        /// <summary>
        /// Count reported while locked; set only by Lock.
        /// </summary>
        int lockedCount;
        IAnnotationCollection AnnotationCollection { get { return annotationCollection; } }
        public XRAnnotationCollection(TCollection annotationCollection, Action<TOwner> updateAnnotations) {
            this.annotationCollection = annotationCollection;
            this.updateAnnotations = updateAnnotations;
        }
        int IList<Annotation>.IndexOf(Annotation item) {
            UpdateAnnotations();
            return annotationCollection.IndexOf(item);
        }
        void IList<Annotation>.Insert(int index, Annotation item) {
            InsertCore(index, item);
        }
        void IList<Annotation>.RemoveAt(int index) {
            RemoveCore(index);
        }
        Annotation IList<Annotation>.this[int index] {
            get {
                UpdateAnnotations();
                return AnnotationCollection[index];
            }
            // Index assignment is not supported; use Insert and RemoveAt instead.
            set { throw new NotSupportedException(); }
        }
        void ICollection<Annotation>.Add(Annotation item) {
            // Appending is an insert at the current count, so after InsertCore adds the item it is
            // already last and no swap happens.
            InsertCore(((CollectionBase)annotationCollection).Count, item);
        }
        void ICollection<Annotation>.Clear() {
            UpdateAnnotations();
            // The refresh still runs, but a locked collection is left unchanged.
            if(isLocked)
                return;
            ((CollectionBase)annotationCollection).Clear();
        }
        bool ICollection<Annotation>.Contains(Annotation item) {
            UpdateAnnotations();
            return annotationCollection.Contains(item);
        }
        void ICollection<Annotation>.CopyTo(Annotation[] array, int arrayIndex) {
            UpdateAnnotations();
            int count = ((CollectionBase)annotationCollection).Count;
            // Each element is read through this wrapper's indexer, so every copied item triggers
            // another refresh; the array must have room for count items starting at arrayIndex.
            for(int i = 0, j = arrayIndex; i < count; i++, j++)
                array[j] = ((IList<Annotation>)this)[i];
        }
        int ICollection<Annotation>.Count {
            get {
                UpdateAnnotations();
                // While locked, the count given to Lock is returned even if the underlying
                // collection holds a different number.
                return isLocked ? lockedCount : ((CollectionBase)annotationCollection).Count;
            }
        }
        bool ICollection<Annotation>.IsReadOnly {
            get {
                UpdateAnnotations();
                return ((IList)annotationCollection).IsReadOnly;
            }
        }
        bool ICollection<Annotation>.Remove(Annotation item) {
            RemoveCore(item);
            // Returns true even when the item was absent or the collection was locked.
            return true;
        }
        IEnumerator<Annotation> IEnumerable<Annotation>.GetEnumerator() {
            UpdateAnnotations();
            return ((CollectionBase)annotationCollection).Cast<Annotation>().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            UpdateAnnotations();
            return ((CollectionBase)annotationCollection).GetEnumerator();
        }
        void InsertCore(int index, Annotation annotation) {
            UpdateAnnotations();
            if(isLocked)
                return;
            // The item is appended to the end, then Swap is called with the last position and the
            // requested index. Example: with three items, Insert(1, a) adds a at position 3 and
            // then swaps positions 3 and 1.
            AnnotationCollection.Add(annotation);
            if(index != ((CollectionBase)annotationCollection).Count - 1)
                AnnotationCollection.Swap(((CollectionBase)annotationCollection).Count - 1, index);
        }
        void RemoveCore(int index) {
            UpdateAnnotations();
            if(isLocked)
                return;
            // Resolves the index to an annotation and delegates to the item overload, which
            // refreshes and checks the lock again.
            RemoveCore(AnnotationCollection[index]);
        }
        void RemoveCore(Annotation annotation) {
            UpdateAnnotations();
            if(isLocked)
                return;
            AnnotationCollection.Remove(annotation);
        }
        void ILockableCollection.Lock(int lockedCount) {
            // From here until Unlock, inserts, removals and Clear are ignored, and Count returns
            // lockedCount.
            isLocked = true;
            this.lockedCount = lockedCount;
        }
        void ILockableCollection.Unlock() {
            isLocked = false;
        }
        void UpdateAnnotations() {
            updateAnnotations((TOwner)((IAnnotationCollection)annotationCollection).Owner);
        }
    }
}
