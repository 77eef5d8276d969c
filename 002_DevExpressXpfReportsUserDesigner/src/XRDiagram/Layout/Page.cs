/*
 * Holds a report page's paper settings as an immutable value: every Set method returns a new Page
 * and leaves the original untouched. The stored size is in portrait order, and PageWidth and
 * PageHeight swap its sides when Landscape is set. Only Custom paper keeps a size given directly;
 * standard paper kinds take their size from PageSizeInfo at the page's DPI.
 */
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public class Page {
		readonly Size pageSize;
		readonly PaperKind paperKind;
		readonly string paperName;
		readonly string printerName;
		readonly float dpi;
		readonly bool landscape;
		public Page(Size pageSize, PaperKind paperKind, string paperName, string printerName, bool landscape, float dpi) {
			this.pageSize = pageSize;
			this.paperKind = paperKind;
			this.paperName = paperName;
			this.printerName = printerName;
			this.dpi = dpi;
			this.landscape = landscape;
		}
		public Size PageSize { get { return pageSize; } }
		public PaperKind PaperKind { get { return paperKind; } }
		public string PaperName { get { return paperName; } }
		public string PrinterName { get { return printerName; } }
		public float Dpi { get { return dpi; } }
		public bool Landscape { get { return landscape; } }
		public int PageWidth { get { return Landscape ? PageSize.Height : PageSize.Width; } }
		public int PageHeight { get { return Landscape ? PageSize.Width : PageSize.Height; } }
		public Page SetPageSize(Size pageSize) {
			return new Page(PaperKind != PaperKind.Custom ? PageSize : pageSize, PaperKind, PaperName, PrinterName, Landscape, Dpi);
		}
		public Page SetPageWidth(int pageWidth) {
			// In landscape the visible width is the stored height. A Custom landscape page of
			// 850×1100 given width 1200 stores 850×1200 and then reports PageWidth 1200.
			Size pageSize = PaperKind != PaperKind.Custom ? PageSize : (Landscape ? new Size(PageSize.Width, pageWidth) : new Size(pageWidth, PageSize.Height));
			return new Page(pageSize, PaperKind, PaperName, PrinterName, Landscape, Dpi);
		}
		public Page SetPageHeight(int pageHeight) {
			Size pageSize = PaperKind != PaperKind.Custom ? PageSize : (Landscape ? new Size(pageHeight, PageSize.Height) : new Size(PageSize.Width, pageHeight));
			return new Page(pageSize, PaperKind, PaperName, PrinterName, Landscape, Dpi);
		}
		public Page SetPaperKind(PaperKind paperKind) {
			// Switching to Custom keeps the current size, so the last standard size becomes the
			// starting custom size.
			Size pageSize = paperKind != PaperKind.Custom ? PageSizeInfo.GetPageSize(paperKind, Dpi) : PageSize;
			return new Page(pageSize, paperKind, PaperName, PrinterName, Landscape, Dpi);
		}
		public Page SetPaperName(string paperName) {
			// The printer's size for the named paper is used only for Custom paper with both names
			// set, and it is converted from a DPI of 100 to the page DPI.
			Size pageSize = PaperKind != PaperKind.Custom || string.IsNullOrEmpty(PrinterName) || string.IsNullOrEmpty(paperName) ?
				PageSize : GraphicsUnitConverter.Convert(PageSizeInfo.GetPageSize(paperName, PrinterName, PageSize), 100.0f, Dpi);
			return new Page(pageSize, PaperKind, paperName, PrinterName, Landscape, Dpi);
		}
		public Page SetPrinterName(string printerName) {
			return new Page(PageSize, PaperKind, PaperName, printerName, Landscape, Dpi);
		}
		public Page SetDpi(float dpi) {
			// Custom sizes are scaled between the old and new DPI, so 850 at 100 becomes 2550 at
			// 300.
			Size pageSize = PaperKind != PaperKind.Custom ? PageSizeInfo.GetPageSize(PaperKind, dpi) : GraphicsUnitConverter.Convert(PageSize, Dpi, dpi);
			return new Page(pageSize, PaperKind, PaperName, PrinterName, Landscape, dpi);
		}
		public Page SetLandscape(bool landscape) {
			return new Page(PageSize, PaperKind, PaperName, PrinterName, landscape, Dpi);
		}
		public static readonly Page Default = new Page(XtraReport.DefaultPageSize, PaperKind.Letter, "", "", false, 100.0f);
	}
}
