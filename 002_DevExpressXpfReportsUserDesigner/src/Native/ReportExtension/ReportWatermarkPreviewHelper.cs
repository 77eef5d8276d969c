/*
 * Builds a WPF preview of a watermark laid over an empty page the size of the report. A
 * printing-system page gets a copy of the watermark and is rendered to XAML, which is loaded back
 * as a Canvas. Its first text and first image are then moved into a Grid of the page size, framed
 * by a gray border. The border is added every time, while the image and text are added only when
 * the rendered canvas holds them.
 */
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.XamlExport;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension {
    public static class ReportWatermarkPreviewHelper {
        public static FrameworkElement GetReportWatermarkPreview(this XtraReport report, Watermark watermark) {
            var page = new PSPage(new ReadonlyPageData(report.Margins, new Margins(), report.PaperKind, report.PageSize, report.Landscape));
            var ratio = new Watermark();
            // The page is given a copy, so the Watermark object passed in by the caller is never
            // the one assigned to the page.
            ratio.CopyFrom(watermark);
            page.AssignWatermark(ratio);

            var watermarkStream = new BrickPageVisualizer(TextMeasurementSystem.Default).SaveToStream(page, 0, 0);
            var watermarkCanvas = (Canvas)XamlReaderHelper.Load(watermarkStream);

            var result = new System.Windows.Controls.Grid {Height = report.PageSize.Height, Width = report.PageSize.Width};

            var border = new Border();
            border.BorderBrush = Brushes.Gray;
            // A negative margin of 12 on every side draws the frame outside the page area, so it
            // does not cover the watermark.
            border.Margin = new Thickness(-12, -12, -12, -12);
            border.BorderThickness = new Thickness(3);
            result.Children.Add(border);

            // An empty canvas means nothing was rendered, so only the framed empty grid is
            // returned.
            if (watermarkCanvas.Children.Count == 0) return result;

            TextBlock text = null;
            Image image = null;
            // The loop relies on every child of the loaded canvas being a Border that wraps the
            // rendered element.
            foreach (Border e in watermarkCanvas.Children) {
                // Only the first TextBlock and the first Image are kept. Each is detached from its
                // Border because a WPF element can have only one parent, and it is added to the
                // grid below.
                if(text == null && (text = e.Child as TextBlock) != null)
                    e.Child = null;
                if(image == null && (image = e.Child as Image) != null)
                    e.Child = null;
            }
            if(image != null) {
                // In any view mode other than Clip, or when tiling, the fixed size from the
                // rendered XAML is reset to Auto (NaN) so the grid's layout sizes the image. A
                // clipped image that is not tiled keeps that fixed size.
                if(watermark.ImageViewMode != ImageViewMode.Clip || watermark.ImageTiling) {
                    image.Width = double.NaN;
                    image.Height = double.NaN;
                }
                // Clearing the margin places the image at the grid's origin instead of at its
                // offset on the rendered page.
                image.Margin = new Thickness(0, 0, 0, 0);
                result.Children.Add(image);
            }
            // The text is added after the image so that it draws on top of it in the Grid.
            if(text != null)
                result.Children.Add(text);
            return result;
        }
    }
}
