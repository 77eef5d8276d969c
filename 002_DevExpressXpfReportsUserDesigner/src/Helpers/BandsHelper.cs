/*
 * Places new bands in the report designer diagram and works out band positions and levels.
 * GetContainerToInsertBand picks the owning diagram item. AddBand or AddVerticalBand shows a
 * Yes/No warning when switching between a Detail band and vertical bands would affect existing
 * content, and on Yes calls a diagram drawing method with an index from GetInsertBandIndex.
 * BandsOrderingHelper sorts bands by weighting factor and reads, assigns and shifts the levels of
 * group and detail report bands.
 */
using DevExpress.Data.Extensions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Helpers {
    static class BandsHelper {
        /// <summary>
        /// A vertical band kind goes into the report's single VerticalBandsContainerDiagramItem,
        /// and Single throws if there is none or more than one. A SubBand goes under the selected
        /// control's band, and any other kind goes into the owning report.
        /// </summary>
        internal static DiagramItem GetContainerToInsertBand(BandKind newBandKind, DiagramItem selectedItem, XtraReportDiagramItem reportModel) {
            var selectedXRObject = selectedItem.GetXRObject<XRControl>();
            if(newBandKind.IsVerticalBand())
                return GetActualReport(selectedXRObject, reportModel).NestedItems.OfType<VerticalBandsContainerDiagramItem>().Single();
            else if(newBandKind == BandKind.SubBand)
                return reportModel.Factory.GetModel(selectedXRObject.Band);
            return GetActualReport(selectedXRObject, reportModel);
        }
        /// <summary>
        /// A selected report, such as a detail report, counts as its own owner, while other
        /// controls resolve to their Report. A nested report is looked up through the factory, and
        /// the root is returned directly.
        /// </summary>
        internal static DiagramItem GetActualReport(XRControl selectedXRObject, XtraReportDiagramItem reportModel) {
            var report = (selectedXRObject as XtraReportBase) ?? selectedXRObject.Report;
            if(report != reportModel.XRObject) {
                return reportModel.Factory.GetModel(report);
            }
            return reportModel;
        }
        internal static MessageResult GetConvertReportDialogResult(IReportDesignerUI designerUI, IEnumerable<Band> bands) {
            // With several bands, all but the last are joined with commas and the last goes in a
            // separate slot, so A, B, C gives "A, B" and "C". A single band uses the second
            // message. Callers here never pass an empty sequence.
            string message = bands.Skip(1).Any() ? string.Format(ReportStringId.Msg_BandsWillBeConnectedText.GetString(), string.Join(", ", bands.Take(bands.Count() - 1).Select(band => band.Name)), bands.Last().Name) : string.Format(ReportStringId.Msg_BandsWillBeConnectedText2.GetString(), bands.First().Name);
            // Starts at No so that, if the message box service never runs the callback, the caller
            // makes no change.
            MessageResult result = MessageResult.No;
            designerUI.DoWithMessageBoxService(dialog => result = dialog.ShowMessage(message, ReportLocalizer.GetString(ReportStringId.Msg_WarningCaption), MessageButton.YesNo, MessageIcon.Warning));
            return result;
        }
        internal static MessageResult AddVerticalBand(IReportDesignerUI designerUI, BandDiagramItemBase newBandDiagramItem, IDiagramItem newBandOwner, DiagramItem selectedItem, XtraReportDiagramItem reportModel, TransactionWithContext rootTransaction = null) {
            var currentDetailReport = newBandOwner.ParentItem().GetXRObject<XtraReportBase>().Bands.FirstOrDefault(x => x.BandKind == BandKind.Detail);
            // Yes by default, so the user is asked only when the owning report's Detail band has
            // children.
            MessageResult result = MessageResult.Yes;
            if(currentDetailReport != null && currentDetailReport.HasChildren)
                result = GetConvertReportDialogResult(designerUI, currentDetailReport.Yield());
            if(result == MessageResult.Yes) {
                var newParentReport = currentDetailReport == null ? null : reportModel.Factory.GetModel(currentDetailReport);
                reportModel.Diagram.DrawVerticalBands(newBandDiagramItem, newBandOwner, reportModel, BandsOrderingHelper.GetInsertBandIndex(newBandDiagramItem.XRObject, newBandOwner, reportModel), newParentReport, rootTransaction);
            }
            return result;
        }
        internal static MessageResult AddBand(IReportDesignerUI designerUI, BandDiagramItemBase newBandDiagramItem, IDiagramItem newBandOwner, XtraReportDiagramItem reportModel, TransactionWithContext rootTransaction = null) {
            MessageResult result = MessageResult.Yes;
            // A new Detail band goes through ConvertToOrdinaryReport with the owner's vertical
            // bands container, which First requires to exist. The user is asked only if some
            // vertical band in that container has nested items.
            if(newBandDiagramItem.BandKind == BandKind.Detail) {
                var verContainer = (VerticalBandsContainerDiagramItem)newBandOwner.NestedItems.First(x => x is VerticalBandsContainerDiagramItem);
                if(verContainer.NestedItems.Any(x => x.NestedItems.Any()))
                    result = GetConvertReportDialogResult(designerUI, verContainer.NestedItems.Select(x => x.GetXRObject<Band>()));
                if(result == MessageResult.Yes)
                    reportModel.Diagram.ConvertToOrdinaryReport(newBandDiagramItem, newBandOwner, verContainer, BandsOrderingHelper.GetInsertBandIndex(newBandDiagramItem.XRObject, newBandOwner, reportModel), rootTransaction);
            } else
                reportModel.Diagram.DrawItemWithUpdateBandLevels(newBandDiagramItem, newBandOwner, BandsOrderingHelper.GetInsertBandIndex(newBandDiagramItem.XRObject, newBandOwner, reportModel), rootTransaction);
            return result;
        }
        /// <summary>
        /// Sub-bands, detail reports, the two margins and vertical bands cannot hold sub-bands, and
        /// every other kind can.
        /// </summary>
        internal static bool CanContainSubBands(this BandKind bandKind) {
            return bandKind != BandKind.SubBand && bandKind != BandKind.DetailReport && bandKind != BandKind.TopMargin && bandKind != BandKind.BottomMargin && !bandKind.IsVerticalBand();
        }
    }
    public static class BandsOrderingHelper {
        /// <summary>
        /// A band that is already placed, is vertical, or has kind None is found in the given list
        /// after a stable OrderBy on weighting factor, so ties keep list order. First throws if the
        /// band is absent. Other bands go to GetNewBandIndex.
        /// </summary>
        public static int GetOrderedBandIndex2(this XtraReportBase report, Band band, IList<Band> bands) {
            if (report.Bands.Contains(band) || band is VerticalBand || band.BandKind == BandKind.None) {
                var index = bands.OrderBy(x => x.GetWeightingFactor())
                    .Select((o, i) => new { i, o })
                    .First(x => x.o == band)
                    .i;
                return index;
            } else {
                int index = GetNewBandIndex(report, band);
                return index;
            }
        }

        public static int GetOrderedBandIndex(this XtraReportBase report, Band band, bool includeVerticalBands = true) {
            if(report.Bands.Contains(band))
                return ((Band)report).OrderedBands.Select((o, i) => new { i, o })
                    .First(x => x.o == band)
                    .i;
            return GetNewBandIndex(report, band, includeVerticalBands);
        }
        /// <summary>
        /// A header, or any band in an empty container, goes first. A total goes after the existing
        /// items, for example index 3 when there are three items. Any other case throws.
        /// </summary>
        public static int GetVerticalBandIndex(Band band, VerticalBandsContainerDiagramItem verticalBandsContainer) {
            if(!verticalBandsContainer.Items.Any() || band is VerticalHeaderBand)
                return 0;
            if(band is VerticalTotalBand)
                return verticalBandsContainer.Items.Count;
            throw new InvalidOperationException();
        }
        public static int GetInsertBandIndex(Band newBand, IDiagramItem container, XtraReportDiagramItem report) {
            // A sub-band's index is the container band's sub-band count plus one, so a band with
            // two sub-bands yields 3.
            if(newBand.BandKind == BandKind.SubBand)
                return container.GetXRObject<Band>().SubBands.Count + 1;
            var vbc = container as VerticalBandsContainerDiagramItem;
            if(vbc != null)
                return GetVerticalBandIndex(newBand, vbc);
            var xr = container is XRDiagramRoot ? report.XRObject : container.GetXRObject<XtraReportBase>();
            return xr.GetOrderedBandIndex(newBand);
        }
        static DevExpress.XtraReports.Native.GroupBandReorderLogic GetLogic(GroupBand band, DevExpress.XtraReports.Native.XRGroupCollection groupCollection) {
            if(band is GroupHeaderBand)
                return new DevExpress.XtraReports.Native.GroupHeaderReorderLogic(groupCollection, true);
            return new DevExpress.XtraReports.Native.GroupFooterReorderLogic(groupCollection, true);
        }
        static DevExpress.XtraReports.Native.XRGroup FindGroupByLevel(int level, DevExpress.XtraReports.Native.XRGroupCollection groupCollection) {
            DevExpress.XtraReports.Native.XRGroup group;
            groupCollection.TryGetValue(level, out group); ;
            return group;
        }
        /// <summary>
        /// Sorts the report's non-vertical bands together with the new band by weighting factor and
        /// returns the new band's position. A leveled band is given a Level first, and that value
        /// is written onto the band passed in.
        /// </summary>
        private static int GetNewBandIndex(XtraReportBase report, Band band, bool includeVerticalContainer = true) {
            var bands = new List<Band>(report.Bands.Concat(band.Yield()).Where(x => !(x is VerticalBand)));
            if(band.IsLeveledBand()) {
                if(band.BandKind == BandKind.DetailReport)
                    SetBandLevel(band, report.DetailReportBands.Count);
                else {
                    var group = (GroupBand)band;
                    var logic = GetLogic(group, report.Groups);
                    var xrGroup = group.Level == 0 ? logic.FindGroupByBand(null) : FindGroupByLevel(group.Level, report.Groups);
                    var groupList = report.Groups.ToList();
                    // The new group is added only to a local copy of the groups, so report.Groups
                    // stays unchanged. The band's level becomes the copy's last index, for example
                    // 3 when three groups exist.
                    if(xrGroup == null) {
                        xrGroup = new DevExpress.XtraReports.Native.XRGroup();
                        groupList.Add(xrGroup);
                    }
                    group.Level = groupList.IndexOf(xrGroup);
                }
            }
            if(report != null && includeVerticalContainer) {
                // A temporary vertical bands container, initialized from the report, takes a slot
                // in the sort, so the returned index allows for the container's position.
                var container = new VerticalBandsContainer();
                container.Initialize(report);
                bands.Add(container);
            }
            bands.Sort((b1, b2) => b1.GetWeightingFactor().CompareTo(b2.GetWeightingFactor()));
            return bands.IndexOf(band);
        }
        /// <summary>
        /// Moving up raises a group header's level and lowers a group footer's or detail report's
        /// level. A header at level 2 moved up gets 3, and a footer at level 2 gets 1. Other kinds
        /// throw.
        /// </summary>
        internal static int CoerceBandLevel(int level, BandReorderDirection direction, BandKind kind) {
            if(kind == BandKind.GroupHeader)
                return level + (direction == BandReorderDirection.Up ? 1 : -1);
            if(kind == BandKind.GroupFooter || kind == BandKind.DetailReport)
                return level + (direction == BandReorderDirection.Up ? -1 : 1);
            throw new NotSupportedException();
        }
        internal static IEnumerable<BandDiagramItem> GetLeveledBands(this XtraReportDiagramItem rootReportItem, Func<BandDiagramItem, bool> bandsEvaluator) {
            // Takes every descendant except the root itself and keeps band items of a leveled kind
            // that pass bandsEvaluator. The result is lazy, so the filters run only when it is
            // enumerated.
            var items = rootReportItem.GetSelfAndChildren().Except(rootReportItem.Yield()).OfType<BandDiagramItem>();
            return items
                .Where(b => BandLayoutProperties.LeveledBandKinds.Contains(b.BandKind))
                .Where(b => bandsEvaluator(b));
        }

        internal static int GetXRObjectBandLevel(this BandDiagramItem band) {
            if (band.XRObject is GroupBand)
                return ((GroupBand)band.XRObject).Level;
            return ((DetailReportBand)band.XRObject).Level;
        }
        internal static void UpdateLevel(this BandDiagramItem item) {
            if(item.XRObject == null)
                return;
            int bandLevel = item.XRObject is GroupBand ? ((GroupBand)item.XRObject).Level : ((DetailReportBand)item.XRObject).Level;
            // Writes the item's Level only when it differs from the band's level, so the setter
            // does not run for an unchanged value.
            if(item.Level != bandLevel)
                item.Level = bandLevel;
        }

        internal static void SetBandLevel(this Band band, int level) {
            // Negative levels, such as the -1 that GetBandLevel returns for unleveled bands, are
            // ignored. Bands that are neither group bands nor detail report bands are also left
            // alone.
            if (level < 0)
                return;
            if (band is GroupBand)
                (band as GroupBand).Level = level;
            if (band is DetailReportBand)
                (band as DetailReportBand).Level = level;
        }
        internal static int GetBandLevel(this Band band) {
            if (band is GroupBand)
                return (band as GroupBand).Level;
            if (band is DetailReportBand)
                return (band as DetailReportBand).Level;
            return -1;
        }
    }
}
