/*
 * Toolbox tool for the table of contents. Its default action puts a new table of contents into the
 * first report header or footer band that accepts one, placed below that band's minimum bottom
 * resizing height and snapped. With no such band it creates a report header, or if one exists a
 * report footer, with the table of contents already inside, and shows an error when both exist.
 * The default size spans the page width minus right padding and is as tall as the title and
 * default levels together.
 */
using System;
using System.ComponentModel.Design;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Linq;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Diagram.Core.InteractiveLayout;


namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableOfContentsTool : XRControlTool<XRTableOfContents> {
		public XRTableOfContentsTool(XRDiagramControl diagram, Size size)
			: this(diagram, _ => size) {
		}
		public XRTableOfContentsTool(XRDiagramControl diagram, Func<XRDiagramControl, Size> getSizeFunc)
			: base(diagram, getSizeFunc) {
		}
		public override void DefaultAction(IDiagramControl diagram) {
			// A band qualifies if its kind has a header or footer flag and it reports that it can
			// take a new table of contents.
			var bdItem = diagram.RootItem().NestedItems.OfType<BandDiagramItem>().Where(x => (x.BandKind & (BandKind.ReportHeader | BandKind.ReportFooter)) > 0).Where(x => x.XRObject.CanAddControl(typeof(XRTableOfContents), new XRTableOfContents())).FirstOrDefault();
			if(bdItem == null) {
				BandKind? insertBandKind = GetInsertBandKind(diagram);
				if(insertBandKind == null) {
					ShowError(diagram, ReportStringId.TOC_DropNotAllowed.GetString());
					return;
				}
				InsertWithBand(diagram, insertBandKind.Value);
				return;
			}
			var newItem = CreateItem(diagram, false);
			try {
				var band = bdItem;
				var bounds = GetDefaultSize(diagram);
				DiagramControlActions.MaybeAdd(
					diagram.FindInsertTarget(band.Yield(), newItem.Yield(), newItem.Yield(), null,
						(item) => new OffSetData(new Point(), band.DiagramBounds().GetCenter()),
						ItemsActionSource.Keyboard, false,
						(d, offset, itemToInsert, diagramParent) => {
							// The rect starts at the band's minimum bottom resizing height and is
							// then snapped within its target parent.
							var rect = new Rect(new Point(0, band.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DesiredDiagram(diagram)).Value.Height), bounds);
							return diagram.GetSnapInfo(null, () => diagramParent, true, false).SnapRectLocation(rect, new Point()).Result.Location;
						}),
					diagram);
			} finally {
				// Whether or not the add succeeds, the temporary item is detached from its logical
				// parent.
				newItem.SetLogicalParent(null);
			}
		}
		void InsertWithBand(IDiagramControl diagram, BandKind bandKind) {
			XRTableOfContents toc = new XRTableOfContents();
			var band = XtraReportBase.CreateBand(bandKind);
			band.Controls.Add(toc);
			BandDiagramItem bandItem = (BandDiagramItem)GetXRDiagram(diagram).ItemFactory(band);
			// The band's index comes from the report's band ordering.
			int insertIndex = BandsOrderingHelper.GetOrderedBandIndex(GetXRDiagram(diagram).RootItem.XRObject, bandItem.XRObject, true);
			// The insert runs as one content-change transaction and afterwards selects the new
			// table of contents, not the band.
			diagram.Execute(transaction =>
					AddRemoveDiagramItemActions.AddItem(transaction, bandItem, GetXRDiagram(diagram).RootItem, insertIndex),
					TransactionContext.ContentChange, restoreSelection: RestoreSelectionInfo.RestoreSpecificItems(GetXRDiagram(diagram).RootItem.Factory.GetModel(toc).YieldToArray())
			);
		}
		void ShowError(IDiagramControl diagram, string message) {
			IReportDesignerUI designer = ReportDesigner.GetDesigner(GetXRDiagram(diagram));
			designer.DoWithMessageBoxService(dialog =>
				dialog.ShowMessage(message, ReportStringId.MsgError_Caption.GetString(), DevExpress.Mvvm.MessageButton.OK, DevExpress.Mvvm.MessageIcon.Error)
			);
		}
		XRDiagramControl GetXRDiagram(IDiagramControl diagram) {
			return (XRDiagramControl)diagram;
		}
		/// <summary>
		/// A header is preferred: with no report header it returns ReportHeader, with a header but
		/// no footer ReportFooter, and with both null.
		/// </summary>
		BandKind? GetInsertBandKind(IDiagramControl diagram) {
			var bandItems = diagram.Items().OfType<BandDiagramItem>().Where(x => x.BandKind == BandKind.ReportHeader || x.BandKind == BandKind.ReportFooter);
			if(!bandItems.Any(x => x.BandKind == BandKind.ReportHeader))
				return BandKind.ReportHeader;
			if(!bandItems.Any(x => x.BandKind == BandKind.ReportFooter))
				return BandKind.ReportFooter;
			return null;
		}
		public static Size GetDefaultSize(IDiagramControl control) {
			var dia = (XRDiagramControl)control;
			var toc = new XRTableOfContents();
			// Level heights are in report units and are converted with the root item's DPI before
			// being added.
			var height = (toc.LevelTitle.Height + toc.LevelDefault.Height).ToDouble(XRDiagramItemBase.GetDpi(dia.RootItem));
			return new Size(dia.PageSize.Width - dia.RightPadding, height);
		}
	}
}
