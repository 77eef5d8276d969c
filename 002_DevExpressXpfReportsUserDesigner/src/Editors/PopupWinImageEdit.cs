/*
 * Holds an image value in Source, shows it in a WinImageEdit found inside the popup, and lets the
 * user replace it from a file. Each Source change recomputes the read-only HasImage flag and
 * passes through the nested strategy, which copies Source, the empty-content template and the
 * read-only state into the popup control. Opening the popup finds that control, sizes the popup
 * from the image and syncs the control. Closing hides the control's menu and clears the reference.
 * Loading cancels the popup, builds a dialog filter from the installed image decoders, and reads
 * the chosen file as an ImageSource or a System.Drawing.Image depending on IsImageSource.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Editors.EditStrategy;
    using DevExpress.Xpf.Editors.Helpers;
    using DevExpress.Xpf.Editors.Settings;
    using DevExpress.Xpf.Editors.Validation.Native;
    using DevExpress.Xpf.Utils;
    using DevExpress.XtraPrinting.Drawing;
    public class PopupWinImageEdit : DevExpress.Xpf.Editors.PopupBaseEdit {
        /// <summary>
        /// Strategy that moves the value between the editor's Source and the WinImageEdit shown in
        /// the popup. Every step that touches the control first checks that it was found.
        /// </summary>
        public class PopupWinImageEditStrategy : DevExpress.Xpf.Editors.EditStrategy.PopupBaseEditStrategy {
            PostponedAction UpdateBaseUriOnLoadedAction { get; set; }
            public PopupWinImageEditStrategy(PopupWinImageEdit edit) : base(edit) {
                // The postponed action's condition holds while the editor is not loaded; OnLoaded
                // forces whatever was queued.
                UpdateBaseUriOnLoadedAction = new PostponedAction(() => !Editor.IsLoaded);
            }
            protected PopupWinImageEdit Editor { get { return (PopupWinImageEdit)base.Editor; } }
            protected WinImageEdit ImageEditControl { get { return Editor.ImageEditControl; } }
            protected override void SyncWithValueInternal() {
                // HasImage is recomputed here as well as in the property callback, so a full sync
                // also corrects it.
                Editor.HasImage = !WinImageEdit.SourceIsNull(Editor.Source);
                if(ImageEditControl != null) {
                    // The control's own template is overwritten only when the editor supplies one.
                    if(Editor.EmptyContentTemplate != null)
                        ImageEditControl.EmptyContentTemplate = Editor.EmptyContentTemplate;
                    ImageEditControl.Source = Editor.Source;
                    ImageEditControl.IsReadOnly = Editor.IsReadOnly;
                }
            }
            public virtual void SourceChanged(object oldSource, object newSource) {
                // Returns without syncing while the strategy reports that updates are locked.
                if(ShouldLockUpdate) return;
                SyncWithValue(PopupWinImageEdit.SourceProperty, oldSource, newSource);
            }
            /// <summary>
            /// Copies the popup control's EditValue into the value container and refreshes the
            /// text. It does nothing once the control reference is null.
            /// </summary>
            public virtual void AcceptPopupValue() {
                if(ImageEditControl == null) return;
                ValueContainer.SetEditValue(ImageEditControl.EditValue, UpdateEditorSource.ValueChanging);
                UpdateDisplayText();
            }
            public override void OnLoaded() {
                base.OnLoaded();
                UpdateBaseUriOnLoadedAction.PerformForce();
            }
            protected override void RegisterUpdateCallbacks() {
                base.RegisterUpdateCallbacks();
                // Registers Source with identity conversions in both directions, so the base
                // updater tracks it without changing the value.
                PropertyUpdater.Register(PopupWinImageEdit.SourceProperty, baseValue => baseValue, baseValue => baseValue);
            }
        }
        /// <summary>
        /// Settings counterpart whose defaults differ from the editor's own in two places: the
        /// footer shows OK/Cancel here but None on the editor, and the popup size is not shared.
        /// </summary>
        public class PopupWinImageEditSettings : DevExpress.Xpf.Editors.Settings.PopupBaseEditSettings {
            static PopupWinImageEditSettings() {
                Type ownerType = typeof(PopupWinImageEditSettings);
                DevExpress.Xpf.Editors.Settings.ButtonEditSettings.IsTextEditableProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(false));
                DevExpress.Xpf.Editors.Settings.PopupBaseEditSettings.PopupFooterButtonsProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(PopupFooterButtons.OkCancel));
                DevExpress.Xpf.Editors.Settings.PopupBaseEditSettings.ShowSizeGripProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(true));
                DevExpress.Xpf.Editors.Settings.PopupBaseEditSettings.PopupMinHeightProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(PopupWinImageEdit.DefaultPopupMinHeight));
                DevExpress.Xpf.Editors.Settings.PopupBaseEditSettings.IsSharedPopupSizeProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(false));
            }
            protected override void AssignToEditCore(IBaseEdit edit) {
                base.AssignToEditCore(edit);
            }
            /// <summary>
            /// Key object under which ConvertEditValue handlers are stored in the settings' event
            /// table.
            /// </summary>
            static readonly object convertEditValue = new object();
            public event ConvertEditValueEventHandler ConvertEditValue {
                add { this.AddHandler(PopupWinImageEditSettings.convertEditValue, value); }
                remove { this.RemoveHandler(PopupWinImageEditSettings.convertEditValue, value); }
            }
            /// <summary>
            /// Invokes the handlers only if at least one was added; otherwise the event args are
            /// left untouched.
            /// </summary>
            protected internal virtual void RaiseConvertEditValue(DependencyObject sender, ConvertEditValueEventArgs e) {
                Delegate handler;
                if(Events.TryGetValue(PopupWinImageEditSettings.convertEditValue, out handler))
                    ((ConvertEditValueEventHandler)handler)(sender, e);
            }
        }
        /// <summary>
        /// Used both as the popup minimum in the editor's metadata and, for height, in the
        /// settings' metadata.
        /// </summary>
        public const double DefaultPopupMinHeight = 200d;
        public const double DefaultPopupMinWidth = 200d;
        /// <summary>
        /// Plain CLR property, not a dependency property. It picks ImageSource or Image for sizing
        /// and for loading, and decides whether SVG appears in the file filter.
        /// </summary>
        public bool IsImageSource { get; set; } = true;
        public static readonly System.Windows.DependencyProperty SourceProperty;
        public static readonly System.Windows.DependencyProperty HasImageProperty;
        private static readonly System.Windows.DependencyPropertyKey HasImagePropertyKey;
        public static readonly System.Windows.DependencyProperty EmptyContentTemplateProperty;
        public static readonly DependencyProperty OpenFileDialogServiceTemplateProperty;
        /// <summary>
        /// Resolves the service from its template property, then runs the given action with it.
        /// </summary>
        static readonly Action<PopupWinImageEdit, Func<PopupWinImageEdit, DependencyObject>, Action<IOpenFileDialogService>> openFileDialogServiceAccessor;
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<PopupWinImageEdit, Func<PopupWinImageEdit, DependencyObject>, Action<IMessageBoxService>> messageBoxServiceAccessor;
        public static readonly RoutedCommand OKCommand;
        public static readonly RoutedCommand CancelCommand;
        static PopupWinImageEdit() {
            // Source and EmptyContentTemplate are added as owners of WinImageEdit's properties, so
            // both types share one property identity. Source changes are routed to
            // OnSourcePropertyChanged.
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<PopupWinImageEdit> registrator = DependencyPropertyRegistrator<PopupWinImageEdit>.New()
                .RegisterServiceTemplateProperty(d => d.OpenFileDialogServiceTemplate, out OpenFileDialogServiceTemplateProperty, out openFileDialogServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
                .RegisterReadOnly(d => d.HasImage, out HasImagePropertyKey, out HasImageProperty, default(bool))
                .AddOwner(d => d.Source, out SourceProperty, WinImageEdit.SourceProperty, null, (d, e) => d.OnSourcePropertyChanged(e))
                .AddOwner(d => d.EmptyContentTemplate, out EmptyContentTemplateProperty, WinImageEdit.EmptyContentTemplateProperty)
                .OverrideMetadata(DevExpress.Xpf.Editors.ButtonEdit.IsTextEditableProperty, false)
                .OverrideMetadata(PopupFooterButtonsProperty, PopupFooterButtons.None)
                .OverrideMetadata(PopupBaseEdit.ShowSizeGripProperty, true)
                .OverrideMetadata(PopupMinHeightProperty, DefaultPopupMinHeight)
                .OverrideMetadata(PopupMinWidthProperty, DefaultPopupMinWidth);
            OKCommand = new RoutedCommand("OK", typeof(PopupWinImageEdit));
            CancelCommand = new RoutedCommand("Cancel", typeof(PopupWinImageEdit));
            // Class-wide bindings for every instance: OK routes to ClosePopup and Cancel to
            // CancelPopup.
            CommandManager.RegisterClassCommandBinding(typeof(PopupWinImageEdit), new CommandBinding(OKCommand, (d, e) => ((PopupWinImageEdit)d).ClosePopup()));
            CommandManager.RegisterClassCommandBinding(typeof(PopupWinImageEdit), new CommandBinding(CancelCommand, (d, e) => ((PopupWinImageEdit)d).CancelPopup()));
        }
        protected override System.Windows.FrameworkElement PopupElement { get { return ImageEditControl; } }
        public object Source {
            get { return GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        /// <summary>
        /// Typed view of Source; it is null whenever Source holds some other type.
        /// </summary>
        private DevExpress.XtraPrinting.Drawing.ImageSource ImageSource {
            get {
                return Source as DevExpress.XtraPrinting.Drawing.ImageSource;
            }
        }
        private System.Drawing.Image Image {
            get {
                return Source as System.Drawing.Image;
            }
        }
        /// <summary>
        /// The public getter reads the read-only property, and the setter must go through the key.
        /// </summary>
        public bool HasImage { get { return (bool)GetValue(HasImageProperty); } protected internal set { SetValue(HasImagePropertyKey, value); } }
        public System.Windows.Controls.ControlTemplate EmptyContentTemplate {
            get { return (System.Windows.Controls.ControlTemplate)GetValue(EmptyContentTemplateProperty); }
            set { SetValue(EmptyContentTemplateProperty, value); }
        }
        protected void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) {
            // The file dialog is resolved with the editor's window as owner, while the message box
            // below receives the editor itself.
            openFileDialogServiceAccessor(this, x => Window.GetWindow(this), action);
        }
        public DataTemplate OpenFileDialogServiceTemplate {
            get { return (DataTemplate)GetValue(OpenFileDialogServiceTemplateProperty); }
            set { SetValue(OpenFileDialogServiceTemplateProperty, value); }
        }
        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, x => x, action);
        }
        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }
        public PopupWinImageEdit() : base() {
            this.SetDefaultStyleKey(typeof(PopupWinImageEdit));
        }
        protected override DevExpress.Xpf.Editors.Settings.BaseEditSettings CreateEditorSettings() {
            return new PopupWinImageEdit.PopupWinImageEditSettings();
        }
        protected override EditStrategyBase CreateEditStrategy() {
            return new PopupWinImageEdit.PopupWinImageEditStrategy(this);
        }
        protected internal WinImageEdit ImageEditControl { get; private set; }
        protected PopupWinImageEditStrategy EditStrategy {
            get { return base.EditStrategy as PopupWinImageEditStrategy; }
            set { base.EditStrategy = value; }
        }
        protected WinImageEdit GetImageEditControl() {
            // Searches the popup's child tree for a WinImageEdit named PART_PopupContent. It
            // returns null if the child is not a FrameworkElement or nothing matches.
            return LayoutHelper.FindElement(Popup.Child as FrameworkElement, (element) => element is WinImageEdit && element.Name == "PART_PopupContent") as WinImageEdit;
        }
        protected virtual void OnSourcePropertyChanged(DependencyPropertyChangedEventArgs e) {
            // HasImage is set before the strategy call, so it stays current even when the strategy
            // skips the sync.
            HasImage = !WinImageEdit.SourceIsNull(e.NewValue);
            EditStrategy.SourceChanged(e.OldValue, e.NewValue);
        }
        protected override void OnPopupOpened() {
            // The control must be found before the base open and the sync, because PopupElement
            // and SyncWithValueInternal both read it.
            ImageEditControl = GetImageEditControl();
            base.OnPopupOpened();
            SetInitialPopupSize();
            EditStrategy.SyncWithValue();
        }
        protected override void OnPopupClosed() {
            base.OnPopupClosed();
            if(ImageEditControl != null) {
                ImageEditControl.HideMenuPopup();
            }
            // Dropping the reference makes the strategy's sync and accept steps no-ops until the
            // next open.
            ImageEditControl = null;
        }
        protected override void AcceptPopupValue() {
            // Base acceptance runs first, then the strategy copies the control's edit value into
            // the editor.
            base.AcceptPopupValue();
            EditStrategy.AcceptPopupValue();
        }
        void SetInitialPopupSize() {
            try {
                // Sizing happens only while either popup dimension is still NaN, so a size already
                // set is kept.
                if(double.IsNaN(ActualPopupWidth) || double.IsNaN(ActualPopupHeight)) {
                    SizeF size;
                    // With IsImageSource false, an ImageSource value falls through. Image is then
                    // null, and the method returns without sizing.
                    if(IsImageSource && !DevExpress.XtraPrinting.Drawing.ImageSource.IsNullOrEmpty(ImageSource)) {
                        size = ImageSource.GetImageSize(true);
                    } else if(Image != null) {
                        size = new SizeF(Image.Width, Image.Height);
                    } else {
                        return;
                    }
                    if(size.Width > 0 && size.Height > 0) {
                        double ratio = 0;
                        double widthRatio = 0;
                        double heightRatio = 0;
                        // The smaller ratio is kept. Example: a 400x100 image, ActualWidth 300 and
                        // both minimums 200 give widthRatio 0.75 and heightRatio 2. The ratio is
                        // 0.75, so the width is max(200, 300) = 300 and the height is max(200, 75)
                        // = 200.
                        widthRatio = Math.Max(PopupMinWidth, ActualWidth) / size.Width;
                        heightRatio = PopupMinHeight / size.Height;
                        ratio = heightRatio < widthRatio ? heightRatio : widthRatio;
                        ActualPopupWidth = Math.Max(PopupMinWidth, size.Width * ratio);
                        ActualPopupHeight = Math.Max(PopupMinHeight, size.Height * ratio);
                    }
                }
            } catch {
                // Any failure while reading the image size clears Source through SetCurrentValue,
                // which leaves bindings in place.
                SetCurrentValue(SourceProperty, null);
            }
        }
        protected override bool ShouldApplyPopupSize { get { return true; } }
        internal void Load() {
            // Hides the control's menu while the control is still referenced, before LoadCore
            // cancels the popup.
            ImageEditControl.HideMenuPopup();
            LoadCore();
        }
        private void LoadCore() {
            // The popup is cancelled before the dialog opens, so any value pending in the popup is
            // discarded.
            CancelPopup();
            DoWithOpenFileDialogService(service => {
                System.Drawing.Imaging.ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
                StringBuilder sbAllFilters = new StringBuilder();
                StringBuilder sbAllExtensions = new StringBuilder();
                foreach(var codec in codecs) {
                    // Each decoder adds one "description (extensions)|extensions|" entry and
                    // contributes its extensions to the combined list.
                    sbAllFilters.AppendFormat(string.Format("{0} ({1})|{1}|", codec.FormatDescription, codec.FilenameExtension));
                    if(sbAllExtensions.Length > 0) {
                        sbAllExtensions.Append(";");
                    }
                    sbAllExtensions.Append(codec.FilenameExtension);
                }
                if(IsImageSource) {
                    // SVG is offered only when loading as ImageSource, since the Image branch
                    // reads files through System.Drawing.
                    sbAllFilters.AppendFormat("SVG (*.svg)|*.svg|");
                    if(sbAllExtensions.Length > 0) {
                        sbAllExtensions.Append(";");
                    }
                    sbAllExtensions.Append("*.svg");
                }
                // The combined entry lists every decoder extension, plus *.svg when that is
                // offered. "All files" closes the filter, with no trailing separator.
                sbAllFilters.Append(string.Format("All image files ({0})|{0}|", sbAllExtensions.ToString()));
                sbAllFilters.Append("All files (*.*)|*.*");
                service.Filter = sbAllFilters.ToString();
                // File dialog filter indexes start at 1, and this index selects "All image files".
                // For example, 5 decoders plus SVG occupy entries 1 to 6, so 5 + 2 = 7 points at
                // the combined entry. Without SVG it is 5 + 1 = 6.
                service.FilterIndex = codecs.Length + (IsImageSource ? 2 : 1);
                if(service.ShowDialog()) {
                    try {
                        object fromFile = null;
                        if(IsImageSource) {
                            fromFile = DevExpress.XtraPrinting.Drawing.ImageSource.FromFile(service.GetFullFileName());
                        }
                        else {
                            fromFile = System.Drawing.Image.FromFile(service.GetFullFileName());
                        }
                        // Setting Source runs OnSourcePropertyChanged, which updates HasImage and
                        // the strategy; the display text is refreshed afterwards.
                        SetCurrentValue(SourceProperty, fromFile);
                        EditStrategy.UpdateDisplayText();
                    } catch(Exception e) {
                        DoWithMessageBoxService(mService => {
                            // Follows the InnerException chain from the caught exception and keeps
                            // the last one, so the innermost message is shown.
                            var rootException = new[] { e }
                                .Flatten(x => MayBe.Return(x.InnerException, ex => ex.Yield(), Enumerable.Empty<Exception>))
                                .Last();
                            mService.ShowMessage(rootException.Message, "Error", MessageButton.OK, MessageIcon.Error, MessageResult.OK);
                            return;
                        });
                    }
                }
            });
        }
    }
}
