/*
 * Forwards report designer component change notifications to IComponentChangeService subscribers.
 * Once a diagram is attached, it also asks the diagram's selection model to raise PropertyChanged
 * for each changed member name. Changed names collect in aggregatedMembers without repeats, and
 * each newly added name triggers the single-action manager, whose action copies, clears and
 * dispatches the pending names. Attach must run before member changes reach the selection model.
 * While Lock is in effect, OnComponentChanged drops every change, including the ComponentChanged
 * event, and the other On methods only raise their matching event.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Utils.MVVM.Services;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class ComponentChangeService : IReportDesignerComponentChangeService, IComponentChangeService {
        /// <summary>
        /// Runs DispatchAggregatedPropertyChangedNotification when RaiseAction is called, and is
        /// built in the constructor because that action is an instance method.
        /// </summary>
        readonly ImmediateSingleActionManager singleActionManager;
        XRDiagramControl Diagram { get; set; }
        readonly Locker locker = new Locker();
        /// <summary>
        /// Member names waiting for dispatch; a name is held at most once, so repeated changes to
        /// the same member before a dispatch do not call RaiseAction again.
        /// </summary>
        readonly List<string> aggregatedMembers = new List<string>();

        public ComponentChangeService() {
            singleActionManager = new ImmediateSingleActionManager(DispatchAggregatedPropertyChangedNotification);
        }

        #region IReportDesignerComponentChangeService Members
        public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue) {
            // Returns early while locked, or when both values are non-null and equal; a change
            // from null to null, or between null and a value, still goes on.
            if(locker.IsLocked || (Equals(oldValue, newValue) && oldValue != null && newValue != null))
                return;
            // Only changes to IComponent objects with a member descriptor feed the selection
            // model, while the ComponentChanged event below fires either way.
            if(component is IComponent && member != null) {
                RaisePropertyChangedIdNeeded(member.Name);
            }

            componentChanged.Do(x => x(this, new ComponentChangedEventArgs(component, member, oldValue, newValue)));
        }
        void RaisePropertyChangedIdNeeded(string member) {
            // Without an attached diagram there is no selection model to notify, so names are not
            // collected at all.
            if(Diagram == null)
                return;
            if(!aggregatedMembers.Contains(member)) {
                aggregatedMembers.Add(member);
                singleActionManager.RaiseAction();
            }
        }
        #endregion
        #region IComponentChangeService Members
#pragma warning disable 0067
        event ComponentEventHandler componentAdded;
        event ComponentEventHandler componentAdding;
        event ComponentChangedEventHandler componentChanged;
        event ComponentChangingEventHandler componentChanging;
        event ComponentEventHandler componentRemoved;
        event ComponentEventHandler componentRemoving;
        event ComponentRenameEventHandler componentRename;
        event ComponentEventHandler IComponentChangeService.ComponentAdded { add { componentAdded += value; } remove { componentAdded -= value; } }
        event ComponentEventHandler IComponentChangeService.ComponentAdding { add { componentAdding += value; } remove { componentAdding -= value; } }
        event ComponentChangedEventHandler IComponentChangeService.ComponentChanged { add { componentChanged += value; } remove { componentChanged -= value; } }
        event ComponentChangingEventHandler IComponentChangeService.ComponentChanging { add { componentChanging += value; } remove { componentChanging -= value; } }
        event ComponentEventHandler IComponentChangeService.ComponentRemoved { add { componentRemoved += value; } remove { componentRemoved -= value; } }
        event ComponentEventHandler IComponentChangeService.ComponentRemoving { add { componentRemoving += value; } remove { componentRemoving -= value; } }
        event ComponentRenameEventHandler IComponentChangeService.ComponentRename { add { componentRename += value; } remove { componentRename -= value; } }
#pragma warning restore 0067
        public void OnComponentChanging(object component, MemberDescriptor member) {
            componentChanging.Do(x => x(this, new ComponentChangingEventArgs(component, member)));
        }
        public void OnComponentAdded(IComponent component) {
            componentAdded.Do(x => x(this, new ComponentEventArgs(component)));
        }
        public void OnComponentAdding(IComponent component) {
            componentAdding.Do(x => x(this, new ComponentEventArgs(component)));
        }
        public void OnComponentRemoved(IComponent component) {
            componentRemoved.Do(x => x(this, new ComponentEventArgs(component)));
        }
        public void OnComponentRemoving(IComponent component) {
            componentRemoving.Do(x => x(this, new ComponentEventArgs(component)));
        }
        public void OnComponentRename(object component, string oldName, string newName) {
            componentRename.Do(x => x(this, new ComponentRenameEventArgs(component, oldName, newName)));
        }
        #endregion
        private void DispatchAggregatedPropertyChangedNotification() {
            // Copies and clears the list before raising, so names queued by handlers during the
            // raise start a new batch instead of being wiped by a later Clear.
            var aggregatedMembersCopy = aggregatedMembers.ToArray();
            aggregatedMembers.Clear();
            aggregatedMembersCopy.ForEach(Diagram.SelectionModel.RaisePropertyChanged);
        }
        #region IReportDesignerComponentChangeService Members
        void IReportDesignerComponentChangeService.Lock() {
            locker.Lock();
        }
        void IReportDesignerComponentChangeService.Unlock() {
            locker.Unlock();
        }
        /// <summary>
        /// Setting the diagram enables property-change forwarding; until then only the events are
        /// raised.
        /// </summary>
        void IReportDesignerComponentChangeService.Attach(XRDiagramControl diagram) {
            Diagram = diagram;
        }
        #endregion
    }
}
