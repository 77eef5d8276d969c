/*
 * Exposes the XtraReports table-of-contents level collection as an IList<XRTableOfContentsLevel>
 * by forwarding each read and edit to the wrapped instance. Writing through the indexer is the one
 * operation it refuses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public class XRTableOfContentsLevelCollection : IList<XRTableOfContentsLevel>{
		/// <summary>
		/// Stored by reference, so every edit made through this wrapper changes the report's own
		/// collection.
		/// </summary>
		readonly DevExpress.XtraReports.UI.XRTableOfContentsLevelCollection collection;
		public XRTableOfContentsLevelCollection(DevExpress.XtraReports.UI.XRTableOfContentsLevelCollection collection)
		{
			this.collection = collection;
		}

		XRTableOfContentsLevel IList<XRTableOfContentsLevel>.this[int index] {
			get { return collection[index]; }
			// To replace a level, call RemoveAt and then Insert.
			set { throw new NotSupportedException();}
		}

		int ICollection<XRTableOfContentsLevel>.Count {
			get { return collection.Count; }
		}
		bool ICollection<XRTableOfContentsLevel>.IsReadOnly {
			// Read from the wrapped collection's non-generic IList view.
			get { return ((IList)collection).IsReadOnly; }
		}
		void ICollection<XRTableOfContentsLevel>.Add(XRTableOfContentsLevel item) {
			AddCore(item);
		}
		void ICollection<XRTableOfContentsLevel>.Clear() {
			collection.Clear();
		}
		bool ICollection<XRTableOfContentsLevel>.Contains(XRTableOfContentsLevel item) {
			return collection.Contains(item);
		}
		/// <summary>
		/// Copies through this wrapper's indexer into consecutive slots, e.g. 3 levels with
		/// arrayIndex 2 fill array[2] to array[4]. A target array that is too short throws
		/// IndexOutOfRangeException.
		/// </summary>
		void ICollection<XRTableOfContentsLevel>.CopyTo(XRTableOfContentsLevel[] array, int arrayIndex) {
			int count = collection.Count;
			for(int i = 0, newIndex = arrayIndex; i < count; i++, newIndex++) {
				array[newIndex] = ((IList<XRTableOfContentsLevel>)this)[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return collection.GetEnumerator();
		}
		IEnumerator<XRTableOfContentsLevel> IEnumerable<XRTableOfContentsLevel>.GetEnumerator() {
			return collection.GetEnumerator();
		}
		int IList<XRTableOfContentsLevel>.IndexOf(XRTableOfContentsLevel item) {
			return collection.IndexOf(item);
		}
		public void Insert(int index, XRTableOfContentsLevel item) {
			collection.Insert(index, item);
		}
		bool ICollection<XRTableOfContentsLevel>.Remove(XRTableOfContentsLevel item) {
			RemoveCore(item);
			return true;
		}
		/// <summary>
		/// Finds the level at the index, then removes that level by value through RemoveCore.
		/// </summary>
		void IList<XRTableOfContentsLevel>.RemoveAt(int index) {
			RemoveCore(collection[index]);
		}
		void AddCore(XRTableOfContentsLevel item) {
			collection.Add(item);
		}
		/// <summary>
		/// The base-typed item is cast back to XRTableOfContentsLevel, so any other derived level
		/// would throw InvalidCastException.
		/// </summary>
		void RemoveCore(XRTableOfContentsLevelBase item) {
			collection.Remove((XRTableOfContentsLevel)item);
		}
	}
}
