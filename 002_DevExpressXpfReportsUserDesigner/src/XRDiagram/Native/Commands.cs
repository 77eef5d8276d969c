/*
 * Defines custom actions for picture box properties that run their write through
 * PictureBoxAutoSizeHelper.SetPropertyValueAndSyncControlSize. The helper passes back states, and
 * the callback resolves items from each state's finder and sets or resets the property. If the
 * subclass names a second property, the callback then raises a component-changed notification for
 * it on each picture box through the designer's change service. The ImageUrl action notifies
 * ImageSource, the ImageSource action notifies ImageUrl, and the size mode action notifies
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    public abstract class PictureBoxWithAutoSizeModeActionBase : ICustomAction {
        /// <summary>
        /// One helper per action instance, shared by set and reset.
        /// </summary>
        readonly PictureBoxAutoSizeHelper<PictureBoxSizeModState> helper = new PictureBoxAutoSizeHelper<PictureBoxSizeModState>();

        /// <summary>
        /// Returns the property to announce as changed after the write, or null for no
        /// notification.
        /// </summary>
        protected abstract PropertyDescriptor GetRaisePropertyChangedTargetProperty();
        protected void RaisePropertyChanged(PropertyDescriptor descriptor, XRDiagramControl diagramControl, IEnumerable<PictureBoxSizeModState> states) {
            var changeService = diagramControl.RootItem.DesignerHost.ChangeService;
            foreach(var state in states) {
                // The notification passes null old and new values and names only the property, for
                // each picture box found through its state's finder.
                changeService.OnComponentChanged(state.ItemFinder.FindItem().GetXRObject<XRPictureBox>(), descriptor, null, null);
            }
        }
        void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rooTransaction, bool allowMerge,
                IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram,
                transaction => helper.SetPropertyValueAndSyncControlSize(diagram, state => {
                    // Items are resolved again from the helper's states, not taken from the
                    // original components, so getFinder and getComponent here are item-to-finder
                    // and identity.
                    PropertyActions.ResetMultipleItemsPropertyValues(transaction, state.Select(x => x.ItemFinder.FindItem()).ToList(),
                                                                     property,
                                                                     i => i.GetFinder(),
                                                                     i => i
                                                                    );
                    var changed = GetRaisePropertyChangedTargetProperty();
                    // Notifications are raised inside the same transaction callback, after the
                    // reset.
                    if(changed != null)
                        RaisePropertyChanged(changed, diagram as XRDiagramControl, state);
                }, transaction, components.OfType<IDiagramItem>(), property, null),
                TransactionContext.CallerIsExecutor, rooTransaction, true);
        }
        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rooTransaction, bool allowMerge,
                IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, 
                transaction => helper.SetPropertyValueAndSyncControlSize(diagram, state => {
                    // Values stay paired with the resolved items by position, as they were with
                    // the original components.
                    PropertyActions.SetMultipleItemsPropertyValues(transaction, state.Select(x=>x.ItemFinder.FindItem()).ToList(), 
                                                                   property, values, 
                                                                   i=>i.GetFinder(), 
                                                                   i=>i
                                                                   );
                    var changed = GetRaisePropertyChangedTargetProperty();
                    // Notifications are raised inside the same transaction callback, after the
                    // write.
                    if(changed != null)
                        RaisePropertyChanged(changed, diagram as XRDiagramControl, state);
                }, transaction, components.OfType<IDiagramItem>(), property, values), 
                TransactionContext.CallerIsExecutor, rooTransaction, true);
        }
    }
    class PictureBoxWithAutoSizeModeImageUrlAction : PictureBoxWithAutoSizeModeActionBase {
        protected override PropertyDescriptor GetRaisePropertyChangedTargetProperty() {
            // Writing this action's property also announces ImageSource as changed.
            return ExpressionHelper.GetProperty<XRPictureBox, DevExpress.XtraPrinting.Drawing.ImageSource>(picturebox => picturebox.ImageSource);
        }
    }
    class PictureBoxWithAutoSizeModeImageSourceAction : PictureBoxWithAutoSizeModeActionBase {
        protected override PropertyDescriptor GetRaisePropertyChangedTargetProperty() {
            // Writing this action's property also announces ImageUrl as changed.
            return ExpressionHelper.GetProperty<XRPictureBox, string>(picturebox => picturebox.ImageUrl);
        }
    }
    class PictureBoxWithAutoSizeModeImageSizeModeAction : PictureBoxWithAutoSizeModeActionBase {
        protected override PropertyDescriptor GetRaisePropertyChangedTargetProperty() {
            // Null means no extra change notification after the size mode write.
            return null;
        }
    }
}
