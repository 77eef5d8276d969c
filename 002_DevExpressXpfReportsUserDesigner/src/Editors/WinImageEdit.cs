/*
 * Provides a WPF editor that holds one image in its Source property and draws it through a
 * NativeImage edit core. The image is either a printing ImageSource or a System.Drawing.Image,
 * depending on IsImageSource. The static constructor registers the dependency properties and binds
 * the Open and Delete commands to Load and Clear for the whole class. Each Source change first
 * passes through the nested edit strategy, then updates HasImage, picks a renderer and repaints.
 * Images are loaded through an open-file dialog service built from a template, and a failed load
 * is reported through a message box service.
 */
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Flyout;
using DevExpress.Xpf.Editors.Flyout.Native;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native;
using DevExpress.Xpf.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.Xpf.Editors.Internal;
using DevExpress.Xpf.Editors.NativeRenderer;
 
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class WinImageEdit : BaseEdit {
        public static readonly DependencyProperty SourceProperty;
        public static readonly DependencyProperty ImageSizeModeProperty;
        public static readonly DependencyProperty OpenFileDialogServiceTemplateProperty;
        /// <summary>
        /// Filled by RegisterServiceTemplateProperty in the static constructor; it resolves the
        /// service from OpenFileDialogServiceTemplate and runs the given action with it.
        /// </summary>
        static readonly Action<WinImageEdit, Func<WinImageEdit, DependencyObject>, Action<IOpenFileDialogService>>
            openFileDialogServiceAccessor;
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<WinImageEdit, Func<WinImageEdit, DependencyObject>, Action<IMessageBoxService>>
            messageBoxServiceAccessor;
        public static readonly DependencyProperty HasImageProperty;
        public static readonly DependencyPropertyKey HasImagePropertyKey;
        public static readonly DependencyProperty EmptyContentTemplateProperty;
        /// <summary>
        /// Set by CreateEditStrategy and used by the Source change callback, so the strategy must
        /// exist before Source first changes.
        /// </summary>
        WinImageEditStrategy editStrategy;
        /// <summary>
        /// Null until OnEditCoreAssigned finds a NativeImage edit core; every use goes through Do,
        /// so calls made before then do nothing.
        /// </summary>
        NativeImage nativeImage;
        internal const string FlyoutName = "PART_MenuFlyout";

        /// <summary>
        /// Decides emptiness for HasImage and for the strategy sync. A System.Drawing.Image always
        /// counts as an image without further checks; any other non-null value is passed as an
        /// ImageSource to ImageSource.IsNullOrEmpty.
        /// </summary>
        internal static bool SourceIsNull(object source)
        {
            if (source == null)
                return true;

            if (source is System.Drawing.Image)
                return false;

            return ImageSource.IsNullOrEmpty(source as ImageSource);
        }

        public Object Source {
            get { return (Object)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        public ImageSizeMode ImageSizeMode {
            get { return (ImageSizeMode)GetValue(ImageSizeModeProperty); }
            set { SetValue(ImageSizeModeProperty, value); }
        }
        public Boolean HasImage {
            get { return (Boolean)GetValue(HasImageProperty); }
            internal set { SetValue(HasImagePropertyKey, value); }
        }
        public ControlTemplate EmptyContentTemplate {
            get { return (ControlTemplate)GetValue(EmptyContentTemplateProperty); }
            set { SetValue(EmptyContentTemplateProperty, value); }
        }
        /// <summary>
        /// Resolves the dialog service with the control's window as its owner.
        /// </summary>
        protected void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action)
        {
            openFileDialogServiceAccessor(this, x => Window.GetWindow(this), action);
        }

        public DataTemplate OpenFileDialogServiceTemplate {
            get { return (DataTemplate)GetValue(OpenFileDialogServiceTemplateProperty); }
            set { SetValue(OpenFileDialogServiceTemplateProperty, value); }
        }
        /// <summary>
        /// This overload takes an IMessageBoxService action and resolves that service with the
        /// control itself as the source; the catch block in LoadCore reaches it because its lambda
        /// calls ShowMessage.
        /// </summary>
        protected void DoWithOpenFileDialogService(Action<IMessageBoxService> action)
        {
            messageBoxServiceAccessor(this, x => x, action);
        }

        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }

        protected internal PopupWinImageEdit PopupOwnerEdit {
            get { return PopupBaseEdit.GetPopupOwnerEdit(this) as PopupWinImageEdit; }
        }
        /// <summary>
        /// Inactive (display-only) and read-only editors refuse the menu popup.
        /// </summary>
        protected internal bool CanShowMenuPopup { get { return !IsInactiveMode && !IsReadOnly; } }
        static WinImageEdit() {
            // ImageSizeMode changes only repaint, while Source changes also resync the strategy,
            // recompute HasImage and reassign the renderer.
            var dProp = DependencyPropertyRegistrator<WinImageEdit>.New()
                .Register(x => x.EmptyContentTemplate, out EmptyContentTemplateProperty, (ControlTemplate)null)
                .RegisterServiceTemplateProperty(x => x.OpenFileDialogServiceTemplate, ref OpenFileDialogServiceTemplateProperty, ref openFileDialogServiceAccessor)
                .RegisterServiceTemplateProperty(x => x.MessageBoxServiceTemplate, ref MessageBoxServiceTemplateProperty, ref messageBoxServiceAccessor)
                .Register(x => x.ImageSizeMode, out ImageSizeModeProperty, (ImageSizeMode)ImageSizeMode.Normal, x => x.Invalidate())
                .Register(x => x.Source, out SourceProperty, (Object)null, (x, o, n) => {
                    // Runs before HasImage is set so the strategy sees the raw old and new values
                    // first.
                    x.editStrategy.OnSourceChanged(o, n);
                    x.HasImage = !SourceIsNull(n);
                    // The renderer is reassigned on every Source change, so a change to
                    // IsImageSource takes effect at the next Source change or edit core
                    // assignment.
                    x.AssignRenderer();
                    x.Invalidate();
                })
                .RegisterReadOnly(x => x.HasImage, out HasImagePropertyKey, out HasImageProperty, false)
                .OverrideDefaultStyleKey();

            // Open can always execute; Delete can execute only while the control is enabled,
            // writable and holding an image.
            CommandManager.RegisterClassCommandBinding(typeof(WinImageEdit),
                                                       new CommandBinding(ApplicationCommands.Open, (d, e) => ((WinImageEdit)d).Load(), (d, e) => ((WinImageEdit)d).CanLoad(e)));
            CommandManager.RegisterClassCommandBinding(typeof(WinImageEdit),
                                                       new CommandBinding(ApplicationCommands.Delete, (d, e) => ((WinImageEdit)d).Clear(), (d, e) => ((WinImageEdit)d).CanClear(e)));


        }

        void AssignRenderer()
        {
            nativeImage.Do(x => {
                // The choice follows IsImageSource, not the runtime type of Source.
                x.Renderer = IsImageSource ? (INativeImageRenderer)new ImageSourceRenderer(this) : new DrawingImageRenderer(this);
            });
        }

        protected override void OnEditCoreAssigned()
        {
            base.OnEditCoreAssigned();
            // Cast with as, so a core of another type leaves nativeImage null and turns rendering
            // and invalidation into no-ops.
            nativeImage = EditCore as NativeImage;
            AssignRenderer();
        }

        protected override EditStrategyBase CreateEditStrategy() {
            return editStrategy = new WinImageEditStrategy(this);
        }
        protected override ActualPropertyProvider CreateActualPropertyProvider() {
            return new WinImageEditPropertyProvider(this);
        }
        class WinImageEditPropertyProvider : ActualPropertyProvider {
            public static readonly DependencyProperty InplaceMenuVisibilityProperty =
                DependencyPropertyManager.Register("InplaceMenuVisibility", typeof(Visibility), typeof(WinImageEditPropertyProvider), new FrameworkPropertyMetadata(Visibility.Collapsed));

            public new WinImageEdit Editor {
                get { return base.Editor as WinImageEdit; }
            }
            public WinImageEditPropertyProvider(BaseEdit editor)
                : base(editor) {
                // The popup opens only when the handler leaves Cancel false. Command states are
                // requeried first so menu items such as Delete reflect the current image.
                CanShowMenuPopupCommand = DelegateCommandFactory.Create<System.ComponentModel.CancelEventArgs>((args) => {
                    CommandManager.InvalidateRequerySuggested();
                    args.Cancel = !Editor.CanShowMenuPopup;
                });
            }

            public Visibility InplaceMenuVisibility {
                get { return (Visibility)GetValue(InplaceMenuVisibilityProperty); }
                set { SetValue(InplaceMenuVisibilityProperty, value); }
            }

            public ICommand CanShowMenuPopupCommand { get; private set; }

            public void UpdateInplaceMenuVisibility() {
                InplaceMenuVisibility = Visibility.Visible;
            }

            public override bool CalcSuppressFeatures() {
                return false;
            }
        }
        /// <summary>
        /// A plain CLR property, not a dependency property. It selects the renderer, the loader in
        /// LoadCore and whether SVG appears in the dialog filter.
        /// </summary>
        public bool IsImageSource { get; set; } = true;
        class WinImageEditStrategy : EditStrategyBase {
            protected new WinImageEdit Editor {
                get { return (WinImageEdit)base.Editor; }
            }
            public WinImageEditStrategy(WinImageEdit editor)
                : base(editor) {
            }
            public void SetImage(object image)
            {
                // SetCurrentValue keeps any binding on Source intact instead of replacing it with
                // a local value.
                Editor.SetCurrentValue(SourceProperty, image);
            }
            public virtual void OnSourceChanged(object oldValue, object newValue)
            {
                // Skips syncing while the base strategy has updates locked, which stops the
                // strategy's own writes from echoing back.
                if (ShouldLockUpdate)
                    return;
                SyncWithValue(SourceProperty, oldValue, newValue);
            }
            protected override void RegisterUpdateCallbacks()
            {
                base.RegisterUpdateCallbacks();
                // Identity converters: EditValue and Source pass values through unchanged in both
                // directions.
                PropertyUpdater.Register(BaseEdit.EditValueProperty, baseValue => baseValue, baseValue => baseValue);
                PropertyUpdater.Register(WinImageEdit.SourceProperty, baseValue => baseValue, baseValue => baseValue);
            }
            protected override void SyncWithValueInternal() {
                Editor.HasImage = !WinImageEdit.SourceIsNull(Editor.Source);
            }
        }
        void Load()
        {
            HideMenuPopup();

            // Inside a popup, loading is delegated to the owning editor so that the image lands in
            // the owner's Source.
            if (PopupOwnerEdit != null)
                PopupOwnerEdit.Load();
            else
                LoadCore();
        }
        void LoadCore()
        {
            DoWithOpenFileDialogService(service => {
                ImageCodecInfo[] imageCodecInfos = ImageCodecInfo.GetImageDecoders();
                var allImageFilters = new System.Text.StringBuilder();
                var imExt = new System.Text.StringBuilder();
                foreach (ImageCodecInfo imageCodecInfo in imageCodecInfos)
                {
                    // Each decoder adds one "description (extensions)|extensions|" pair, and its
                    // extensions are also collected for the combined entry.
                    allImageFilters.AppendFormat(string.Format("{0} ({1})|{1}|", imageCodecInfo.FormatDescription, imageCodecInfo.FilenameExtension));
                    if (imExt.Length > 0)
                        imExt.Append(";");
                    imExt.Append(imageCodecInfo.FilenameExtension);
                }
                {
                    if (IsImageSource)
                    {
                        allImageFilters.AppendFormat("SVG (*.svg)|*.svg|");
                        if (imExt.Length > 0)
                            imExt.Append(";");
                        imExt.Append("*.svg");
                    }
                }
                allImageFilters.Append(string.Format("All image files ({0})|{0}|", imExt.ToString()));
                allImageFilters.Append("All files (*.*)|*.*");
                service.Filter = allImageFilters.ToString();
                // Selects the combined "All image files" entry, counting from one. With 5 decoders
                // and IsImageSource true, entries 1 to 5 are the decoders, 6 is SVG, so the index
                // is 5 + 2 = 7. Without SVG it is 5 + 1 = 6.
                service.FilterIndex = imageCodecInfos.Length + (IsImageSource ? 2 : 1);
                // Keeps the smart tag open while the modal dialog deactivates the window; the flag
                // is restored after the dialog and load finish.
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = false;
                if (service.ShowDialog())
                    try
                    {
                        object img = null;
                        if (IsImageSource)
                        {
                            img = DevExpress.XtraPrinting.Drawing.ImageSource.FromFile(service.GetFullFileName());
                        }
                        else
                        {
                            img = System.Drawing.Image.FromFile(service.GetFullFileName());
                        }
                        // Goes through the strategy so the value is set with SetCurrentValue and
                        // then flows through the Source change callback.
                        editStrategy.SetImage(img);
                    }
                    catch(Exception ex) {
                        DoWithOpenFileDialogService(mService =>
                        {
                            // Walks the InnerException chain and takes the last element, so the
                            // message shown comes from the innermost exception.
                            var error = LinqExtensions
                                                .Flatten(LinqExtensions.Yield(ex), x => x.InnerException.Return(inner => LinqExtensions.Yield(inner), () => Enumerable.Empty<Exception>()))
                                                .Last();
                            mService.ShowMessage(error.Message, "Error", MessageButton.OK, MessageIcon.Error, MessageResult.OK);
                        });
                    }
                SmartTagWindow.ShouldCloseSmartTagOnWindowDeactivate = true;
            });            
        }
        void CanLoad(CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }
        void Clear() {
            // Clearing to null makes the change callback set HasImage to false, which in turn
            // disables Delete through CanClear.
            SetCurrentValue(WinImageEdit.SourceProperty, null);
        }
        void CanClear(CanExecuteRoutedEventArgs e) {
            e.CanExecute = IsEnabled && !IsReadOnly && HasImage;
        }
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonDown(e);
            if(!IsReadOnly && IsEnabled) {
                // Any left click on an enabled, writable editor opens the file dialog, after the
                // base handler has run.
                Load();
            }
        }

        internal void HideMenuPopup()
        {
            GetMenuFlyout().Do(x => x.IsOpen = false);
        }

        FlyoutControl GetMenuFlyout()
        {
            // Looks the flyout up by template part name, so it returns null when the template
            // lacks that part, and HideMenuPopup then does nothing.
            return LayoutHelper.FindElementByName(this, FlyoutName) as FlyoutControl;
        }

        void Invalidate()
        {
            nativeImage.Do(x => x.Invalidate());
        }
    }
}
