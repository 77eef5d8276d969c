/*
 * Static helpers that apply report explorer edits to the report diagram: reordering sibling
 * controls, reparenting controls into bands or other items, swapping or shifting band levels, and
 * attaching formatting rules and styles. Most of these edits run inside a diagram transaction
 * (UndoManager, SelectionActions or ExecuteWithUpdateBandLevelsAndSelectionRestore), so one
 * drag-and-drop becomes one step. Each ordering decision is worked out from the current state,
 * using ControlComparer, sibling indices or integer band levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public static class ReportExplorerHelper {

        public static readonly DependencyProperty ContextMenuTemplateProperty
            = DependencyProperty.RegisterAttached("ContextMenuTemplate", typeof(DataTemplate), typeof(ReportExplorerHelper), new PropertyMetadata(null));
        public static DataTemplate GetContextMenuTemplate(DependencyObject obj) {
            return (DataTemplate)obj.GetValue(ContextMenuTemplateProperty);
        }
        public static void SetContextMenuTemplate(DependencyObject obj, DataTemplate value) {
            obj.SetValue(ContextMenuTemplateProperty, value);
        }

        /// <summary>
        /// Predicts where item will land by sorting a copy of the children plus item with
        /// ControlComparer on each XRObject, so the container itself is left unchanged. Every child
        /// must be an XRControlDiagramItem, or the Cast throws.
        /// </summary>
        public static int GetInsertControlIndex(IReportExplorerContainerItem container, XRControlDiagramItem item) {
            List<XRControlDiagramItem> tempList = container.ChildItems.Cast<XRControlDiagramItem>().ToList();
            tempList.Add(item);
            List<XRControlDiagramItem> sortedList = tempList.OrderBy(x => x.XRObject, new ControlComparer()).ToList();
            return sortedList.IndexOf(item);
        }
        /// <summary>
        /// Matches only types built directly from ComponentGroup&lt;&gt;. A class derived from
        /// ComponentGroup is not a construction of that definition and returns false, and a null
        /// value throws.
        /// </summary>
        public static bool IsComponentGroup(this object value) {
            Type type = value.GetType();
            if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ComponentGroup<>)) {
                return true;
            }
            return false;
        }
        public static void SetFormattingRule(IDiagramItem diagramItem, FormattingRule formattingRule, XRDiagramControl diagram) {
            // The collection model is read from the diagram's selection, not from diagramItem, so
            // the item must be selected first.
            if(!diagramItem.IsSelected) {
                diagram.SelectItem(diagramItem);
            }
            CollectionModel<IDiagramItem, FormattingRuleCollection, FormattingRule> model = (CollectionModel<IDiagramItem, FormattingRuleCollection, FormattingRule>)diagram.SelectionModel.GetPropertyValueCore((XRControl x) => x.FormattingRules);
            var collectionEditor = DevExpress.Xpf.Diagram.Native.DiagramCollectionEditorHelper.BeginEdit(model, null);
            collectionEditor.Model.Add(formattingRule);
            collectionEditor.Commit();
        }
        public static void SetControlStyle(XRControl control, XRControlStyle style, XRDiagramControl diagram)
        {
            SelectionActions.Execute(diagram, (transaction) =>
            {
                // UpdateStyle puts in a style and returns the one it replaced, so it serves as
                // both the apply delegate and the revert delegate.
                transaction.Execute(style, newValue => UpdateStyle(newValue, control), oldValue => UpdateStyle(oldValue, control));

            });
        }
        private static XRControlStyle UpdateStyle(XRControlStyle style, XRControl xrControl)
        {
            XRControlStyle oldStyle = xrControl.Styles.Style;
            xrControl.Styles.Style = style;
            return oldStyle;
        }
        public static void MoveControl(Xpf.Diagram.DiagramItem draggedDiagramItem, Xpf.Diagram.DiagramItem targetDiagramItem,
            Xpf.Core.DropPosition position, XRDiagramControl diagram) {
            Xpf.Diagram.DiagramItem parentItem = draggedDiagramItem.ParentItem;
            // Both indices are taken before any removal shifts positions, and both come from the
            // dragged item's parent, so the target must be a sibling.
            int originalDraggedItemIndex = parentItem.NestedItems.IndexOf(draggedDiagramItem);
            int originalTargetItemIndex = parentItem.NestedItems.IndexOf(targetDiagramItem);
            diagram.UndoManager.Execute((transaction) => {
                // Inside swaps the two items. With [A,B,C,D], dragging A onto C first moves C to
                // index 0, giving [C,A,B,D], and then moves A to index 2, giving [C,B,A,D].
                if(position == Core.DropPosition.Inside) {
                    transaction.RemoveItem(targetDiagramItem);
                    transaction.AddItem(targetDiagramItem, parentItem, originalDraggedItemIndex);
                }
                transaction.RemoveItem(draggedDiagramItem);
                // For Before and After, the target is looked up after the dragged item is removed.
                // Dragging A after C in [A,B,C,D] leaves [B,C,D] with C at 1, so A is inserted at
                // 2, giving [B,C,A,D].
                int insertIndex = position == Core.DropPosition.Inside ? originalTargetItemIndex
                    : parentItem.NestedItems.IndexOf(targetDiagramItem) + (position == Core.DropPosition.After ? 1 : 0);
                transaction.AddItem(draggedDiagramItem, parentItem, insertIndex);
            });
        }
        public static void ChangeControlParent(Xpf.Diagram.DiagramItem draggedDiagramItem, Xpf.Diagram.DiagramItem targetDiagramItem, XRDiagramControl diagram) {
            // A vertical band is its own container, while a regular band hands the item to its
            // BandControlsContainer. Any other target just receives the item by remove-and-add.
            VerticalBandDiagramItemBase vertical = targetDiagramItem as VerticalBandDiagramItemBase;
            if(vertical != null) {
                MoveToBand(draggedDiagramItem, diagram, vertical, vertical);
                return;
            }
            BandDiagramItem band = targetDiagramItem as BandDiagramItem;
            if(band != null) {
                MoveToBand(draggedDiagramItem, diagram, band, band.BandControlsContainer);
                return;
            }
            diagram.UndoManager.Execute((transaction) => {
                transaction.RemoveItem(draggedDiagramItem);
                transaction.AddItem(draggedDiagramItem, targetDiagramItem);
            });
        }
        static void MoveToBand(Xpf.Diagram.DiagramItem draggedDiagramItem, XRDiagramControl diagram, BandDiagramItemBase targetBandDiagramItem, IDiagramItem ownerContainer) {
            // Keeps the dragged item's size, centers it on the band's diagram bounds at the band's
            // angle, then moves it and reselects only that item.
            Rect newDraggedBounds =  MathHelper.GetCenteredRect(MathHelper.GetCenter(targetBandDiagramItem.DiagramBounds()),  draggedDiagramItem.Bounds().Size);
            InteractiveLayout.ItemMoveInfo moveInfo = InteractiveLayout.ItemMoveInfo.Move(draggedDiagramItem, ownerContainer, new Rect_Angle(newDraggedBounds, targetBandDiagramItem.Angle));
            SelectionActions.ExecuteDoMoveItems(diagram, moveInfo.YieldToArray(), restoreSelection: RestoreSelectionInfo.RestoreSpecificItems(new[] { draggedDiagramItem }));
        }
        public static void MoveDetailReportBand(Xpf.Diagram.DiagramItem draggedDiagramItem, Xpf.Diagram.DiagramItem targetDiagramItem,
           Xpf.Core.DropPosition dropPosition, XRDiagramControl diagram) {
            diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore((transaction) => {
                // Both casts require BandDiagramItem. Inside swaps the two levels, while other
                // positions change only the dragged band's level.
                int draggedBandLevel = ((BandDiagramItem)draggedDiagramItem).Level;
                int targetBandLevel = ((BandDiagramItem)targetDiagramItem).Level;
                if(dropPosition == Core.DropPosition.Inside) {
                    transaction.SetItemProperty(draggedDiagramItem, targetBandLevel, XRDiagramItemProperties.LevelProperty);
                    transaction.SetItemProperty(targetDiagramItem, draggedBandLevel, XRDiagramItemProperties.LevelProperty);
                }
                else {
                    transaction.SetItemProperty(draggedDiagramItem, GetBandNewLevel(draggedBandLevel, targetBandLevel, dropPosition), XRDiagramItemProperties.LevelProperty);
                }
            });
        }
        static int GetBandNewLevel(int draggedBandLevel, int targetBandLevel, Xpf.Core.DropPosition dropPosition) {
            // Dragged level 1 with target level 3 gives 2 for Before and 3 for After. Dragged
            // level 4 with target level 2 gives 2 for Before and 3 for After.
            if(dropPosition == Core.DropPosition.Before)
                return (draggedBandLevel >= targetBandLevel) ? targetBandLevel : targetBandLevel - 1;
            return (draggedBandLevel >= targetBandLevel) ? targetBandLevel + 1 : targetBandLevel;
        }
    }
}
