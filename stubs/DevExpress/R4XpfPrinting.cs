// Stand-in for DevExpress (WPF printing and data access helpers: active window finder, control export, code positions, master-detail dialog), written from 002's calls.
using System.Linq;
using System.Windows;
using System;

namespace DevExpress.Xpf.Printing.Native {
    /// <summary>Finds the window dialogs are owned by; one shared instance per finder type.</summary>
    public class ActiveWindowFinderBase<T> where T : ActiveWindowFinderBase<T>, new() {
        static readonly T instance = new T();
        public static T Instance { get { return instance; } }
        /// <summary>The application's active window, else its main window (null without an application).</summary>
        public virtual Window GetActiveWindow(object context) {
            var application = Application.Current;
            if(application == null) return null;
            return application.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? application.MainWindow;
        }
    }
}

namespace DevExpress.Xpf.Printing {
    using System.IO;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    /// <summary>Prints or exports a WPF element: the element is rendered as it is shown.</summary>
    public class PrintableControlLink {
        readonly UIElement control;
        public PrintableControlLink(UIElement control) { this.control = control; }
        public DevExpress.XtraPrinting.PrintingSystem PrintingSystem { get; } = new DevExpress.XtraPrinting.PrintingSystem();
        /// <summary>Writes the element as a PNG into the stream; the page colour fills the background unless the options keep it transparent.</summary>
        public void ExportToImage(Stream stream, DevExpress.XtraPrinting.ImageExportOptions options) {
            var size = control.RenderSize;
            int width = Math.Max(1, (int)Math.Ceiling(size.Width)), height = Math.Max(1, (int)Math.Ceiling(size.Height));
            var visual = new DrawingVisual();
            using(var context = visual.RenderOpen()) {
                var back = PrintingSystem.Graph.PageBackColor;
                if(options == null || !options.RetainBackgroundTransparency || back.A != 0)
                    context.DrawRectangle(new SolidColorBrush(Color.FromArgb(back.A, back.R, back.G, back.B)), null, new Rect(0, 0, width, height));
                context.DrawRectangle(new VisualBrush(control), null, new Rect(0, 0, width, height));
            }
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}

namespace DevExpress.XtraPrinting.Native {
    /// <summary>Turns a line and column (both from 1; column 0 is the line's start) into an offset in the text.</summary>
    public static class CodeViewPositionCalculator {
        public static int CalculatePosition(string text, TextPosition position) {
            text = text ?? string.Empty;
            int offset = 0;
            for(int line = 1; line < position.Line && offset < text.Length; line++) {
                int next = text.IndexOf('\n', offset);
                if(next < 0) return text.Length;
                offset = next + 1;
            }
            return Math.Min(text.Length, offset + Math.Max(position.Column - 1, 0));
        }
        public static System.Collections.Generic.IEnumerable<int> CalculatePositions(string text, System.Collections.Generic.IEnumerable<TextPosition> positions) {
            return positions.Select(x => CalculatePosition(text, x)).ToList();
        }
    }
}

namespace DevExpress.Xpf.DataAccess {
    using DevExpress.Mvvm;
    /// <summary>Reaches the master-detail dialog through the caller's dialog service.</summary>
    public class MasterDetailDialogAccessor : DevExpress.DataAccess.Wizard.Views.IMasterDetailDialogAccessor {
        readonly Action<Action<IDialogService>> doWithDialogService;
        public MasterDetailDialogAccessor(Action<Action<IDialogService>> doWithDialogService) { this.doWithDialogService = doWithDialogService; }
        public void DoWithDialogService(Action<IDialogService> action) { doWithDialogService(action); }
    }
    /// <summary>Reaches a message box through the caller's message box service.</summary>
    public class MessageBoxAccessor : DevExpress.DataAccess.Wizard.Views.IMessageBoxAccessor {
        readonly Action<Action<IMessageBoxService>> doWithMessageBoxService;
        public MessageBoxAccessor(Action<Action<IMessageBoxService>> doWithMessageBoxService) { this.doWithMessageBoxService = doWithMessageBoxService; }
        public void DoWithMessageBoxService(Action<IMessageBoxService> action) { doWithMessageBoxService(action); }
    }
}

namespace DevExpress.Xpf.DataAccess.Native.Editors {
    using DevExpress.Mvvm;
    using DevExpress.DataAccess.Native.Sql.MasterDetail;
    /// <summary>Edits the master-detail relations of a data source in the dialog; true when the user accepted.</summary>
    public class MasterDetailRunner {
        readonly MasterDetailDialogAccessor dialogAccessor;
        readonly MessageBoxAccessor messageBoxAccessor;
        public MasterDetailRunner(MasterDetailDialogAccessor dialogAccessor, MessageBoxAccessor messageBoxAccessor, bool legacyEditor) {
            this.dialogAccessor = dialogAccessor;
            this.messageBoxAccessor = messageBoxAccessor;
            LegacyEditor = legacyEditor;
        }
        public bool LegacyEditor { get; private set; }
        public bool Run(MasterDetailModel model, MasterDetailRunnerContext context) {
            bool accepted = false;
            dialogAccessor.DoWithDialogService(service => accepted = service.ShowDialog(MessageButton.OKCancel, "Master-Detail Relation Editor", model) == MessageResult.OK);
            return accepted;
        }
    }
}
