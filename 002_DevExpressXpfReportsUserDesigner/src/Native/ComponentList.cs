/*
 * Keeps the non-visual components of a report in a list that it exposes through IList<IComponent>,
 * and mirrors data components and components marked with ReportAssociatedComponentAttribute into
 * the report's ComponentStorage. Adding goes through Insert, which places each new item by site
 * name and registers it in storage. Removing takes the item out of storage first and then out of
 * the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Extensions;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ComponentList : IList<IComponent> {
        readonly XtraReport report;
        readonly List<IComponent> innerList = new List<IComponent>();
        internal ComponentList() {
        }
        public ComponentList(XtraReport report) {
            this.report = report;
            // The list starts in the order the report returns its components, and each eligible
            // one is registered in storage as it is read.
            foreach(IComponent item in report.GetNonVisualComponentsFromReport()) {
                innerList.Add(item);
                if(ShouldAddToComponentStorage(item))
                    report.ComponentStorage.Add(item);
            }
        }
        IComponent IList<IComponent>.this[int index] {
            get { return innerList[index]; }
            set { throw new NotSupportedException(); }
        }
        public int Count {
            get { return innerList.Count; }
        }
        bool ICollection<IComponent>.IsReadOnly {
            get { return false; }
        }
        /// <summary>
        /// The -1 is never used, because Insert works out its own position from the site name.
        /// </summary>
        void ICollection<IComponent>.Add(IComponent item) {
            ((IList<IComponent>)this).Insert(-1, item);
        }
        void ICollection<IComponent>.Clear() {
            throw new NotSupportedException();
        }
        bool ICollection<IComponent>.Contains(IComponent item) {
            return innerList.Contains(item);
        }
        void ICollection<IComponent>.CopyTo(IComponent[] array, int arrayIndex) {
            throw new NotSupportedException();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return innerList.GetEnumerator();
        }
        IEnumerator<IComponent> IEnumerable<IComponent>.GetEnumerator() {
            return innerList.GetEnumerator();
        }
        int IList<IComponent>.IndexOf(IComponent item) {
            return innerList.IndexOf(item);
        }
        /// <summary>
        /// Appends the item, sorts everything by site name (an unsited component sorts as an empty
        /// name) and returns the item's position in that order; for example, with sites A and C and
        /// a new item B, it returns 1.
        /// </summary>
        int GetNewItemIndex(IComponent item) {
            return innerList.Concat(item.Yield()).OrderBy(x => x.Site != null ? x.Site.Name : string.Empty).IndexOf(x => (object)x == item);
        }
        void IList<IComponent>.Insert(int index, IComponent item) {
            // A component that is already listed is ignored, so it is neither inserted twice nor
            // added to storage twice.
            if(innerList.Contains(item))
                return;
            innerList.Insert(GetNewItemIndex(item), item);
            if(ShouldAddToComponentStorage(item))
                report.ComponentStorage.Add(item);
        }
        /// <summary>
        /// The Contains check keeps a component from going into storage a second time when it is
        /// already there.
        /// </summary>
        bool ShouldAddToComponentStorage(IComponent component) {
            return (component is DevExpress.DataAccess.DataComponentBase || TypeDescriptor.GetAttributes(component)[typeof(ReportAssociatedComponentAttribute)] != null) && !report.ComponentStorage.Contains(component);
        }
        /// <summary>
        /// Returns false without touching storage when the item is not listed.
        /// </summary>
        bool ICollection<IComponent>.Remove(IComponent item) {
            if(!innerList.Contains(item))
                return false;
            if(report.ComponentStorage.Contains(item))
                report.ComponentStorage.Remove(item);
            bool result = innerList.Remove(item);
            return result;
        }
        void IList<IComponent>.RemoveAt(int index) {
            IComponent item;
            // Removal happens only when TryGetValue finds an item at the index.
            if(innerList.TryGetValue(index, out item))
                ((ICollection<IComponent>)this).Remove(item);
        }
    }
}
