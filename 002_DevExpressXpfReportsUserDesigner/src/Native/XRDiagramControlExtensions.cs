/*
 * Extension methods on XRDiagramControl insert, move and delete report band items, and all but
 * DrawBandItem wrap that work in SelectionActions.Execute. The moves themselves go through
 * MoveHelper.DoMoveItems using ItemMoveInfo lists. Placement comes from two private helpers:
 * ordinary bands stack downward below the previous nested item, and vertical bands line up
 * rightward beside it. ExecuteWithUpdateBandLevelsAndSelectionRestore and
 * DrawItemWithUpdateBandLevels then recompute band levels for the bands that
 * BandsOrderingHelper.GetLeveledBands returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class XRDiagramControlExtensions {
        /// <summary>
        /// Runs the caller's action first, so level recomputation sees the diagram after its
        /// changes. This method opens no root transaction and passes no specific selection-restore
        /// info.
        /// </summary>
        public static void ExecuteWithUpdateBandLevelsAndSelectionRestore(this XRDiagramControl diagramControl, Action<ITransaction> action, Func<BandDiagramItem, bool> bandsEvaluator = null) {
            SelectionActions.Execute(diagramControl, transaction => {
                action(transaction);
                XtraReportDiagramItem report = diagramControl.RootItem;
                // A null evaluator is replaced by one that accepts every band, so all leveled
                // bands are refreshed.
                bandsEvaluator = bandsEvaluator ?? (x => true);
                var bandsToUpdate = BandsOrderingHelper.GetLeveledBands(report, bandsEvaluator);
                if(bandsToUpdate.Any()) {
                    // The level updates run as a nested execution on the same transaction, and
                    // only when at least one band qualifies.
                    transaction.Execute(t => {
                        foreach(BandDiagramItem band in bandsToUpdate) {
                            band.Level = BandsOrderingHelper.GetXRObjectBandLevel(band);
                        }
                    }, true);
                }
            }, TransactionContext.DropItem, null, true, null);
        }
        /// <summary>
        /// When bandToRemove is given, it deletes that band and then places the item, adding a
        /// fresh vertical header unless the item is itself a header. Otherwise it only moves the
        /// item into owner at the given index.
        /// </summary>
        public static void DrawVerticalBands(this XRDiagramControl diagramControl, BandDiagramItemBase item, IDiagramItem owner, XtraReportDiagramItem report, int index, XRDiagramItem bandToRemove = null, TransactionWithContext rootTransaction = null) {
            Rect bandInsertRectangle = GetVerticalBandInsertRectangle(owner, item, index);
            List<ItemMoveInfo> moveInfo = new List<ItemMoveInfo>();
            SelectionActions.Execute(diagramControl, transaction => {
                if(bandToRemove != null) {
                    // The deletion is a separate DoMoveItems call made before the insertions, so
                    // the removed band is gone when the new ones are placed.
                    MoveHelper.DoMoveItems(diagramControl, transaction, new[] { ItemMoveInfo.Delete(bandToRemove) }, false);
                    if(item.BandKind != BandKind.VerticalHeader) {
                        // With index 1, the header's rectangle starts at the top-right of the
                        // container's first nested item, after the detail band. With index 0, it
                        // starts at the container's top-left, before the item.
                        int headerIndex = item.BandKind == BandKind.VerticalDetail ? 1 : 0;
                        // Creates a new VerticalHeader band and takes its diagram model from the
                        // report's factory.
                        BandDiagramItemBase verticalHeaderItem = (BandDiagramItemBase)report.Factory.GetModel(XtraReportBase.CreateBand(BandKind.VerticalHeader));
                        if(item.BandKind == BandKind.VerticalDetail) {
                            moveInfo.Add(ItemMoveInfo.Move(item, owner, new Rect_Angle(bandInsertRectangle), 0));
                            moveInfo.Add(ItemMoveInfo.Move(verticalHeaderItem, owner, new Rect_Angle(GetVerticalBandInsertRectangle(owner, verticalHeaderItem, headerIndex)), 0));
                        } else {
                            moveInfo.Add(ItemMoveInfo.Move(verticalHeaderItem, owner, new Rect_Angle(GetVerticalBandInsertRectangle(owner, verticalHeaderItem, headerIndex)), 0));
                            moveInfo.Add(ItemMoveInfo.Move(item, owner, new Rect_Angle(bandInsertRectangle), 0));
                        }
                    } else {
                        moveInfo.Add(ItemMoveInfo.Move(item, owner, new Rect_Angle(bandInsertRectangle), 0));
                    }
                    MoveHelper.DoMoveItems(diagramControl, transaction, moveInfo.ToArray(), false);
                    return;
                }
                moveInfo.Add(ItemMoveInfo.Move(item, owner, new Rect_Angle(bandInsertRectangle), index));
                MoveHelper.DoMoveItems(diagramControl, transaction, moveInfo.ToArray(), false);
            }, TransactionContext.DeleteItem | TransactionContext.DropItem, rootTransaction, true, RestoreSelectionInfo.RestoreSpecificItems(moveInfo.Select(x => x.Item).ToArray()));
        }
        /// <summary>
        /// Deletes every nested item of the vertical bands container, then moves item into owner at
        /// index, all within one transaction. The target rectangle is computed before any deletion.
        /// </summary>
        public static void ConvertToOrdinaryReport(this XRDiagramControl diagramControl, BandDiagramItemBase item, IDiagramItem owner, VerticalBandsContainerDiagramItem verticalBandsContainerDiagramItem, int index, TransactionWithContext rootTransaction = null) {
            ItemMoveInfo[] moveInfo = new[] {
                ItemMoveInfo.Move(item, owner, new Rect_Angle(GetBandInsertRectangle(owner, item, index)), index)
            };
            var itemsToDelete = verticalBandsContainerDiagramItem.NestedItems;
            SelectionActions.Execute(diagramControl, transaction => {
                MoveHelper.DoMoveItems(diagramControl, transaction, itemsToDelete.Select(x => ItemMoveInfo.Delete(x)).ToArray(), false);
                MoveHelper.DoMoveItems(diagramControl, transaction, moveInfo, false);
            }, TransactionContext.DeleteItem | TransactionContext.DropItem, rootTransaction, true, RestoreSelectionInfo.RestoreSpecificItems(moveInfo.Select(x => x.Item).ToArray()));
        }
        /// <summary>
        /// Places item like DrawBandItem, then refreshes band levels the same way
        /// ExecuteWithUpdateBandLevelsAndSelectionRestore does.
        /// </summary>
        public static void DrawItemWithUpdateBandLevels(this XRDiagramControl diagramControl, BandDiagramItemBase item, IDiagramItem owner, int index, TransactionWithContext rootTransaction = null, Func<BandDiagramItem, bool> bandsEvaluator = null) {
            Rect bandInsertRectangle = GetBandInsertRectangle(owner, item, index);
            List<ItemMoveInfo> moveInfo = new List<ItemMoveInfo>();
            moveInfo.Add(ItemMoveInfo.Move(item, owner, new Rect_Angle(bandInsertRectangle), index));
            // A detail report band also gets its first DetailBand child moved into it, at the
            // index BandsOrderingHelper computes for the report model. First throws if the band
            // has no such child.
            if(item is DetailReportBandDiagramItem detailReportBandDiagramItem) {
                DetailBandDiagramItem firstDetailBand = (DetailBandDiagramItem)detailReportBandDiagramItem.ChildItems.First(x => x is DetailBandDiagramItem);
                int insertDetailBandIndex = BandsOrderingHelper.GetInsertBandIndex(firstDetailBand.XRObject, item, XtraReportDiagramItem.GetReportModel(diagramControl));
                moveInfo.Add(ItemMoveInfo.Move(firstDetailBand, item, new Rect_Angle(GetBandInsertRectangle(item, firstDetailBand, insertDetailBandIndex)), insertDetailBandIndex));
            }
            SelectionActions.Execute(diagramControl, transaction => {
                MoveHelper.DoMoveItems(diagramControl, transaction, moveInfo.ToArray(), false);
                XtraReportDiagramItem report = diagramControl.RootItem;
                bandsEvaluator = bandsEvaluator ?? (x => true);
                var bandsToUpdate = BandsOrderingHelper.GetLeveledBands(report, bandsEvaluator);
                if(bandsToUpdate.Any()) {
                    transaction.Execute(t => {
                        foreach(BandDiagramItem band in bandsToUpdate) {
                            band.Level = BandsOrderingHelper.GetXRObjectBandLevel(band);
                        }
                    }, true);
                }
            }, TransactionContext.DeleteItem | TransactionContext.DropItem, rootTransaction, true, RestoreSelectionInfo.RestoreSpecificItems(moveInfo.Select(x => x.Item).ToArray()));
        }
        /// <summary>
        /// Unlike the public methods, this one performs the move on the caller's transaction
        /// without SelectionActions, so no selection restore or level update happens here.
        /// </summary>
        internal static void DrawBandItem(this XRDiagramControl diagramControl, BandDiagramItemBase item, IDiagramItem owner, int index, ITransaction transaction, bool disableLiveLayout = false) {
            Rect bandInsertRectangle = GetBandInsertRectangle(owner, item, index);
            List<ItemMoveInfo> moveInfo = new List<ItemMoveInfo>();
            moveInfo.Add(ItemMoveInfo.Move(item, owner, new Rect_Angle(bandInsertRectangle), index));
            Action moveAction = () => {
                MoveHelper.DoMoveItems(diagramControl, transaction, moveInfo.ToArray(), false);
            };
            if(disableLiveLayout) {
                // Live layout is switched off only for the duration of the move, and only if it is
                // not off already.
                diagramControl.Controller.DoWithDisabledLiveLayoutIfNotDisabledAlready(() => {
                    moveAction();
                });
            } else {
                moveAction();
            }
        }
        /// <summary>
        /// The width always matches the container's diagram width, and the height is the band's
        /// HeightF converted with its own Dpi. Sub bands always start at the container's
        /// bottom-left. Other bands start below NestedItems[index - 1] when index &gt; 0 and the
        /// container has items; for example, index 2 places the band under NestedItems[1]. An index
        /// greater than the item count throws.
        /// </summary>
        static Rect GetBandInsertRectangle(IDiagramItem containerItem, BandDiagramItemBase newBandDiagramItem, int index) {
            Size newBandSize = new Size(containerItem.DiagramBounds().Width, ((XRControl)newBandDiagramItem.XRObject).HeightF.ToDouble(((XRControl)newBandDiagramItem.XRObject).Dpi));
            Point containerBandPoint = containerItem.DiagramBounds().BottomLeft;
            return newBandDiagramItem is SubBandDiagramItem ? new Rect(containerBandPoint, newBandSize)
                : new Rect(containerItem.NestedItems.Count > 0 && index != 0 ? containerItem.NestedItems[index - 1].DiagramBounds().BottomLeft : containerBandPoint, newBandSize);
        }
        /// <summary>
        /// Width comes from the VerticalBand's WidthF and Dpi, and a non-vertical band makes the
        /// cast throw. Height copies the first nested item's Bounds height so sibling vertical
        /// bands match, falling back to the band's own height in an empty container. Position is
        /// the top-right of NestedItems[index - 1]; for example, index 1 puts the band right of
        /// NestedItems[0]. Index 0 or an empty container uses the container's top-left.
        /// </summary>
        static Rect GetVerticalBandInsertRectangle(IDiagramItem containerItem, BandDiagramItemBase newBandDiagramItem, int index) {
            VerticalBand newBand = (VerticalBand)newBandDiagramItem.XRObject;
            double width = newBand.WidthF.ToDouble(newBand.Dpi);
            double height = containerItem.NestedItems.Any() ? containerItem.NestedItems.First().Bounds().Height : ((XRControl)newBandDiagramItem.XRObject).HeightF.ToDouble(((XRControl)newBandDiagramItem.XRObject).Dpi);
            Size newBandSize = new Size(width, height);
            Point containerBandPoint = containerItem.DiagramBounds().TopLeft;
            return new Rect(containerItem.NestedItems.Count > 0 && index != 0 ? containerItem.NestedItems[index - 1].DiagramBounds().TopRight : containerBandPoint, newBandSize);
        }
    }
}
