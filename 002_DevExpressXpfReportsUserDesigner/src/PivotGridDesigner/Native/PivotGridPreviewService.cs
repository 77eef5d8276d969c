/*
 * Renders a pivot grid control to an image for previewing, and exposes an XRPivotGrid's print and
 * view toggles as bindable options. The preview service exports its associated PivotGridControl
 * through a PrintableControlLink as a PNG into a memory stream, then loads that stream into a
 * frozen BitmapImage. PrintOptions builds one OptionViewModel per toggle, seeded with the grid's
 * current value; each one's callback writes the new value back to the grid and then raises
 * PrintOptionsChanged. The options are exposed both one by one and in three groups: lines, headers
 * and field values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.PivotGrid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPivotGrid.Localization;
using DevExpress.XtraPrinting;
using BmImage = System.Windows.Media.Imaging.BitmapImage;
using BmCache = System.Windows.Media.Imaging.BitmapCacheOption;
using SdColor = System.Drawing.Color;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    [System.CLSCompliant(false)]
    public class PivotGridPreviewService : ServiceBase, IPivotGridPreviewService {
        /// <summary>
        /// The cast throws InvalidCastException if the service is attached to anything other than a
        /// PivotGridControl.
        /// </summary>
        protected PivotGridControl PivotGridControl { get { return (PivotGridControl)AssociatedObject; } }

        /// <summary>
        /// Exports the grid as PNG into a memory stream, rewinds it and decodes it into a
        /// BitmapImage inside BeginInit/EndInit, so the image holds a finished copy before the
        /// stream is disposed.
        /// </summary>
        private ImageSource CreatePreviewImage() {
            BmImage img = new BmImage();
            using(MemoryStream stream = new MemoryStream()) {
                img.BeginInit();
                PrintableControlLink imgLink = new PrintableControlLink(PivotGridControl);
                // A transparent page colour, together with RetainBackgroundTransparency in the
                // export options, keeps the PNG's background transparent instead of filled.
                imgLink.PrintingSystem.Graph.PageBackColor = SdColor.Transparent;
                imgLink.ExportToImage(stream, new ImageExportOptions(System.Drawing.Imaging.ImageFormat.Png) { RetainBackgroundTransparency = true });
                // The export leaves the position at the end of the stream; without the rewind the
                // decoder would find no data to read.
                stream.Position = 0;
                img.StreamSource = stream;
                // OnLoad makes the image decode the whole stream at EndInit, which is what allows
                // the using block to dispose the stream right afterwards.
                img.CacheOption = BmCache.OnLoad;
                img.EndInit();
                // Freezing makes the image read-only so it can be shared with other threads.
                img.Freeze();
            }
            return img;
        }

        /// <summary>
        /// Explicit interface implementation that only forwards to the private method; its result
        /// is the same frozen image.
        /// </summary>
        ImageSource IPivotGridPreviewService.CreatePreviewImage() {
            ImageSource result = null;
            result = CreatePreviewImage();
            return result;
        }
    }
    public class PrintOptions {
        private readonly List<OptionViewModel> lines;
        private readonly List<OptionViewModel> headers;
        private readonly List<OptionViewModel> fieldValues;

        private readonly OptionViewModel horizontalLines;
        private readonly OptionViewModel verticalLines;

        private readonly OptionViewModel filterHeaders;
        private readonly OptionViewModel dataHeaders;
        private readonly OptionViewModel columnHeaders;
        private readonly OptionViewModel rowHeaders;
        private readonly OptionViewModel headersOnEveryPage;
        private readonly OptionViewModel unusedFilterFields;

        private readonly OptionViewModel mergeColumnFieldValues;
        private readonly OptionViewModel mergeRowFieldValues;

        /// <summary>
        /// Each option is created from a callback that receives the new boolean, a localized
        /// caption and the grid's current value as the starting state; nothing is written to the
        /// grid until a callback runs.
        /// </summary>
        public PrintOptions(XRPivotGrid pivotGrid) {
            horizontalLines = OptionViewModel.Create(x => {
                DoWithPrintOptionsChanged(() => {
                     pivotGrid.OptionsView.ShowHorzLines = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerHorizontalLines), pivotGrid.OptionsView.ShowHorzLines);
            verticalLines = OptionViewModel.Create(x => {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsView.ShowVertLines = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerVerticalLines), pivotGrid.OptionsView.ShowVertLines);

            filterHeaders = OptionViewModel.Create(x => {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsView.ShowFilterHeaders = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerFilterHeaders), pivotGrid.OptionsView.ShowFilterHeaders);
            dataHeaders = OptionViewModel.Create(x =>  {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsView.ShowDataHeaders = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerDataHeaders), pivotGrid.OptionsView.ShowDataHeaders);
            columnHeaders = OptionViewModel.Create(x =>  {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsView.ShowColumnHeaders = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerColumnHeaders), pivotGrid.OptionsView.ShowColumnHeaders);
            rowHeaders = OptionViewModel.Create(x =>  {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsView.ShowRowHeaders = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerRowHeaders), pivotGrid.OptionsView.ShowRowHeaders);
            headersOnEveryPage = OptionViewModel.Create(x =>  {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsPrint.PrintHeadersOnEveryPage = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerHeadersOnEveryPage), pivotGrid.OptionsPrint.PrintHeadersOnEveryPage);
            unusedFilterFields = OptionViewModel.Create(x => {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsPrint.PrintUnusedFilterFields = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerUnusedFilterFields), pivotGrid.OptionsPrint.PrintUnusedFilterFields);

            mergeColumnFieldValues = OptionViewModel.Create(x => {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsPrint.MergeColumnFieldValues = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerMergeColumnFieldValues), pivotGrid.OptionsPrint.MergeColumnFieldValues);
            mergeRowFieldValues = OptionViewModel.Create(x => {
                DoWithPrintOptionsChanged(() => {
                    pivotGrid.OptionsPrint.MergeRowFieldValues = x;
                });
            }, PivotGridLocalizer.GetString(PivotGridStringId.PrintDesignerMergeRowFieldValues), pivotGrid.OptionsPrint.MergeRowFieldValues);

            // The groups hold the same instances as the single-option properties, so a change made
            // through either path acts on the same view model and the same grid setting.
            lines = new List<OptionViewModel>() { horizontalLines, verticalLines};
            headers = new List<OptionViewModel>() { filterHeaders, dataHeaders, columnHeaders, rowHeaders, headersOnEveryPage, unusedFilterFields };
            fieldValues = new List<OptionViewModel>() { mergeColumnFieldValues, mergeRowFieldValues };
        }

        public IEnumerable<OptionViewModel> Lines { get { return lines; } }
        public IEnumerable<OptionViewModel> Headers { get { return headers; } }
        public IEnumerable<OptionViewModel> FieldValues { get { return fieldValues; } }

        public OptionViewModel HorizontalLines { get { return horizontalLines; } }
        public OptionViewModel VerticalLines { get { return verticalLines; } }

        public OptionViewModel FilterHeaders { get { return filterHeaders; } }
        public OptionViewModel DataHeaders { get { return dataHeaders; } }
        public OptionViewModel ColumnHeaders { get { return columnHeaders; } }
        public OptionViewModel RowHeaders { get { return rowHeaders; } }
        public OptionViewModel HeadersOnEveryPage { get { return headersOnEveryPage; } }
        public OptionViewModel UnusedFilterFields { get { return unusedFilterFields; } }

        public OptionViewModel MergeColumnFieldValues { get { return mergeColumnFieldValues; } }
        public OptionViewModel MergeRowFieldValues { get { return mergeRowFieldValues; } }

        /// <summary>
        /// The grid setting is changed before the event is raised, so handlers that read the grid
        /// already see the new value; the event is sent with this object as sender and
        /// EventArgs.Empty.
        /// </summary>
        private void DoWithPrintOptionsChanged(Action action) {
            action.Invoke();
            PrintOptionsChanged.Do(x => x(this, EventArgs.Empty));
        }

        public event EventHandler PrintOptionsChanged;
    }    
}
