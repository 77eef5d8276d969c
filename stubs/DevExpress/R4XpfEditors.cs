// Stand-in for DevExpress (WPF editors: popup editors, edit strategies, settings, validation, image rendering),
// written from 002's calls. The popup keeps its state (open, size, owner); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Editors.Validation {
    /// <summary>The value an editor is about to take; a handler clears IsValid to refuse it.</summary>
    public class ValidationEventArgs : RoutedEventArgs {
        public ValidationEventArgs(object value) { Value = value; }
        public object Value { get; private set; }
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
    }
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}

namespace DevExpress.Xpf.Editors {
    using DevExpress.Xpf.Editors.Validation;
    using DevExpress.Xpf.Editors.Settings;

    /// <summary>Properties an editor's template binds to, worked out from the editor.</summary>
    public class ActualPropertyProvider : DependencyObject {
        public ActualPropertyProvider(BaseEdit editor) { Editor = editor; }
        public BaseEdit Editor { get; private set; }
        public virtual bool CalcSuppressFeatures() { return true; }
    }
    public class ConvertEditValueEventArgs : EventArgs {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; private set; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void ConvertEditValueEventHandler(DependencyObject sender, ConvertEditValueEventArgs e);

    /// <summary>The path of values from a tree's root down to an item.</summary>
    public class HierarchicalPath {
        public HierarchicalPath(IEnumerable<object> values) { Values = values == null ? new List<object>() : values.ToList(); }
        public IList<object> Values { get; private set; }
    }

    public partial class BaseEdit {
        ActualPropertyProvider propertyProvider;
        /// <summary>Runs the Validate handlers on a value; false when one of them refuses it.</summary>
        public event ValidationEventHandler Validate;
        public bool DoValidate() {
            var args = new ValidationEventArgs(EditValue);
            Validate?.Invoke(this, args);
            ValidationError = args.IsValid ? null : (args.ErrorContent ?? string.Empty);
            return args.IsValid;
        }
        /// <summary>The error of the last validation; null while the value is valid.</summary>
        public object ValidationError { get; private set; }
        protected EditStrategyBase EditStrategy { get { return EditStrategyCore; } set { editStrategy = value; } }
        protected internal ActualPropertyProvider PropertyProvider { get { return propertyProvider ?? (propertyProvider = CreateActualPropertyProvider()); } }
        protected virtual ActualPropertyProvider CreateActualPropertyProvider() { return new ActualPropertyProvider(this); }
        protected virtual BaseEditSettings CreateEditorSettings() { return new BaseEditSettings(); }
        /// <summary>An editor shown inside a grid cell rather than on its own.</summary>
        public bool IsInactiveMode { get; set; }
    }

    public partial class PopupBaseEdit {
        public static readonly DependencyProperty PopupOwnerEditProperty = DependencyProperty.RegisterAttached("PopupOwnerEdit", typeof(PopupBaseEdit), typeof(PopupBaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static PopupBaseEdit GetPopupOwnerEdit(DependencyObject d) { return (PopupBaseEdit)d.GetValue(PopupOwnerEditProperty); }
        public static void SetPopupOwnerEdit(DependencyObject d, PopupBaseEdit value) { d.SetValue(PopupOwnerEditProperty, value); }
        readonly Popup popup = new Popup();
        public PopupBaseEdit() {
            SetPopupOwnerEdit(popup, this);
            popup.Opened += (s, e) => OnPopupOpened();
            popup.Closed += (s, e) => OnPopupClosed();
        }
        /// <summary>The popup window; its Child is the popup's content.</summary>
        protected Popup Popup { get { return popup; } }
        public double PopupMinHeight { get { return (double)GetValue(PopupMinHeightProperty); } set { SetValue(PopupMinHeightProperty, value); } }
        public double PopupMinWidth { get { return (double)GetValue(PopupMinWidthProperty); } set { SetValue(PopupMinWidthProperty, value); } }
        /// <summary>The size the popup opens with; NaN until it is set.</summary>
        public double ActualPopupWidth { get; set; } = double.NaN;
        public double ActualPopupHeight { get; set; } = double.NaN;
        protected virtual bool ShouldApplyPopupSize { get { return false; } }
        protected virtual void OnPopupOpened() {
            if(ShouldApplyPopupSize && !double.IsNaN(ActualPopupWidth)) popup.Width = ActualPopupWidth;
            if(ShouldApplyPopupSize && !double.IsNaN(ActualPopupHeight)) popup.Height = ActualPopupHeight;
        }
        protected virtual void OnPopupClosed() { }
        /// <summary>Takes the value edited in the popup (OK).</summary>
        protected virtual void AcceptPopupValue() { }
    }

    /// <summary>A drop-down editor that shows its items as a tree.</summary>
    public class PopupTreeListEdit : PopupBaseEdit {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(PopupTreeListEdit));
        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        /// <summary>Gives the path of an item's value in the tree (the node to select for the edit value).</summary>
        public object HierarchicalPathProvider { get; set; }
        /// <summary>Decides which items of the popup may be picked.</summary>
        public object PopupSelectionValidator { get; set; }
    }
    /// <summary>The settings a PopupTreeListEdit is made from (callers name it with the editor, in this namespace).</summary>
    public class PopupTreeListEditSettings : PopupBaseEditSettings {
        public object PopupSelectionValidator { get; set; }
        protected override BaseEdit CreateEditorInstance() { return new PopupTreeListEdit { PopupSelectionValidator = PopupSelectionValidator }; }
    }
}

namespace DevExpress.Xpf.Editors.EditStrategy {
    /// <summary>The value flow of a drop-down editor.</summary>
    public class PopupBaseEditStrategy : EditStrategyBase {
        public PopupBaseEditStrategy(PopupBaseEdit editor) : base(editor) { }
        /// <summary>Brings the editor's own properties in line with its edit value.</summary>
        public void SyncWithValue() { SyncWithValueInternal(); }
    }
}

namespace DevExpress.Xpf.Editors.Settings {
    /// <summary>Settings an editor is made from; named handlers are kept per key.</summary>
    public partial class BaseEditSettings {
        readonly Dictionary<object, Delegate> events = new Dictionary<object, Delegate>();
        protected Dictionary<object, Delegate> Events { get { return events; } }
        protected void AddHandler(object key, Delegate handler) {
            Delegate current;
            events.TryGetValue(key, out current);
            events[key] = Delegate.Combine(current, handler);
        }
        protected void RemoveHandler(object key, Delegate handler) {
            Delegate current;
            if(events.TryGetValue(key, out current)) events[key] = Delegate.Remove(current, handler);
        }
        /// <summary>Copies the settings into an editor.</summary>
        protected virtual void AssignToEditCore(IBaseEdit edit) { }
        /// <summary>The editor these settings describe.</summary>
        public IBaseEdit CreateEditor(DevExpress.Xpf.Editors.Helpers.EditorOptimizationMode optimizationMode) {
            var editor = CreateEditorInstance();
            AssignToEditCore(editor);
            return editor;
        }
        protected virtual BaseEdit CreateEditorInstance() { return new BaseEdit(); }
    }
    public class TextEditSettings : BaseEditSettings {
        protected override BaseEdit CreateEditorInstance() { return new TextEdit(); }
    }
    public class ButtonEditSettings : TextEditSettings {
        protected override BaseEdit CreateEditorInstance() { return new ButtonEdit(); }
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register("IsTextEditable", typeof(bool), typeof(ButtonEditSettings), new PropertyMetadata(true));
    }
    public class PopupBaseEditSettings : ButtonEditSettings {
        public static readonly DependencyProperty PopupFooterButtonsProperty = DependencyProperty.Register("PopupFooterButtons", typeof(PopupFooterButtons), typeof(PopupBaseEditSettings));
        public static readonly DependencyProperty ShowSizeGripProperty = DependencyProperty.Register("ShowSizeGrip", typeof(bool), typeof(PopupBaseEditSettings));
        public static readonly DependencyProperty PopupMinHeightProperty = DependencyProperty.Register("PopupMinHeight", typeof(double), typeof(PopupBaseEditSettings));
        public static readonly DependencyProperty IsSharedPopupSizeProperty = DependencyProperty.Register("IsSharedPopupSize", typeof(bool), typeof(PopupBaseEditSettings), new PropertyMetadata(true));
        protected override BaseEdit CreateEditorInstance() { return new PopupBaseEdit(); }
    }
}

namespace DevExpress.Xpf.Editors.NativeRenderer {
    /// <summary>Draws an image for a NativeImage.</summary>
    public interface INativeImageRenderer {
        void Render(System.Windows.Media.DrawingContext context, Rect bounds);
    }
    /// <summary>An element whose image the renderer draws.</summary>
    public class NativeImage : FrameworkElement {
        INativeImageRenderer renderer;
        public INativeImageRenderer Renderer { get { return renderer; } set { renderer = value; Invalidate(); } }
        public void Invalidate() { InvalidateVisual(); }
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext) {
            if(renderer != null) renderer.Render(drawingContext, new Rect(RenderSize));
        }
    }
}

namespace DevExpress.Xpf.Editors.Themes { static class XpfEditorsNamespaceHolder { } }

namespace DevExpress.Xpf.Editors.Helpers {
    /// <summary>Whether an editor is made in full or in its lighter in-place form.</summary>
    public enum EditorOptimizationMode { Default, Simple, Disabled }
}

namespace DevExpress.Xpf.Docking {
    /// <summary>A labelled item of a layout: the caption and the control it holds.</summary>
    public class LayoutControlItem : BaseLayoutItem {
        public object Caption { get; set; }
    }
}

namespace DevExpress.Xpf.Core.Native {
    /// <summary>An action held back while shouldPostpone says so; PerformForce runs the held one.</summary>
    public class PostponedAction {
        readonly Func<bool> shouldPostpone;
        Action postponed;
        public PostponedAction(Func<bool> shouldPostpone) { this.shouldPostpone = shouldPostpone; }
        public bool IsPostponed { get { return postponed != null; } }
        public void PerformPostpone(Action action) {
            if(shouldPostpone()) postponed = action;
            else { postponed = null; action(); }
        }
        public void PerformForce() {
            var action = postponed;
            postponed = null;
            action?.Invoke();
        }
    }
}

namespace DevExpress.Xpf.Editors.NativeRenderer {
    using System.Windows.Media;
    /// <summary>Draws a System.Drawing image (the edit value of the editor given) fitted into the bounds.</summary>
    public class DrawingImageRenderer : INativeImageRenderer {
        readonly BaseEdit owner;
        public DrawingImageRenderer(BaseEdit owner) { this.owner = owner; }
        protected virtual System.Drawing.Image GetImage() { return owner.EditValue as System.Drawing.Image; }
        public void Render(DrawingContext context, Rect bounds) {
            var image = GetImage();
            if(image == null || bounds.IsEmpty) return;
            var bitmap = ToImageSource(image);
            double scale = Math.Min(1, Math.Min(bounds.Width / bitmap.Width, bounds.Height / bitmap.Height));
            context.DrawImage(bitmap, new Rect(bounds.X, bounds.Y, bitmap.Width * scale, bitmap.Height * scale));
        }
        static ImageSource ToImageSource(System.Drawing.Image image) {
            using(var stream = new System.IO.MemoryStream()) {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                return DevExpress.Xpf.Core.Native.ImageSourceHelper.GetImageSource(stream);
            }
        }
    }
    /// <summary>Draws a report image source (the edit value of the editor given).</summary>
    public class ImageSourceRenderer : DrawingImageRenderer {
        readonly BaseEdit owner;
        public ImageSourceRenderer(BaseEdit owner) : base(owner) { this.owner = owner; }
        protected override System.Drawing.Image GetImage() {
            var source = owner.EditValue as DevExpress.XtraPrinting.Drawing.ImageSource;
            return source == null ? null : source.Image;
        }
    }
}
