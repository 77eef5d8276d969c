/*
 * Base for editors that show a fixed list of Entity Framework parameters for one data source and
 * write the edited values back on commit. On the first Loaded event it gets the data source from
 * the subclass and opens its connection, and only then fills Parameters; a failure closes the
 * hosting window. ParameterService is built when EditValue becomes non-null, from the report
 * diagram that owns the collection. The message box, splash screen and preview dialog services
 * come from DataTemplate properties. The exception handler and wait form activator report through
 * those services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.Native.EntityFramework;
using DevExpress.DataAccess.UI.Localization;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class EFParameterCollectionUITypeEditorBase : CollectionEditorBase {
        public static readonly DependencyProperty ParametersProperty;
        /// <summary>
        /// Parameters and ParameterService are read-only dependency properties; only this class
        /// hierarchy can set them, through these keys.
        /// </summary>
        static readonly DependencyPropertyKey ParametersPropertyKey;
        public static readonly DependencyProperty ParameterServiceProperty;
        static readonly DependencyPropertyKey ParameterServicePropertyKey;

        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<EFParameterCollectionUITypeEditorBase, Action<IMessageBoxService>> messageBoxServiceAccessor;

        public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
        static readonly Action<EFParameterCollectionUITypeEditorBase, Action<ISplashScreenService>> splashScreenServiceAccessor;
        
        public static readonly DependencyProperty PreviewDialogServiceTemplateProperty;
        static readonly Action<EFParameterCollectionUITypeEditorBase, Action<IDialogService>> previewDialogServiceAccessor;

        protected abstract IEnumerable<IParameter> GetParameters();
        protected abstract EFDataSource GetDataSource();
        /// <summary>
        /// Assigned in OnLoaded from GetDataSource and used by subclasses for the preview.
        /// </summary>
        protected EFDataSource DataSource { get; private set; }

        static EFParameterCollectionUITypeEditorBase() {
            ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(
                DependencyPropertyRegistrator<EFParameterCollectionUITypeEditorBase>.New()
                    .RegisterReadOnly(d => d.Parameters, out ParametersPropertyKey, out ParametersProperty, null)
                    .RegisterReadOnly(d => d.ParameterService, out ParameterServicePropertyKey, out ParameterServiceProperty, null),
                d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor).RegisterServiceTemplateProperty(
                    d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor).RegisterServiceTemplateProperty(
                        d => d.PreviewDialogServiceTemplate, out PreviewDialogServiceTemplateProperty, out previewDialogServiceAccessor).
                OverrideDefaultStyleKey();
        }
        public ICommand ShowPreviewCommand { get; }
        protected IExceptionHandler ExceptionHandler { get; }
        protected IWaitFormActivator WaitFormActivator { get; }

        /// <summary>
        /// The exception handler reports through the message box service and the wait form uses the
        /// splash screen service. Connection errors and waits therefore appear through those
        /// templated services.
        /// </summary>
        public EFParameterCollectionUITypeEditorBase() {
            Loaded += OnLoaded;
            ShowPreviewCommand = DelegateCommandFactory.Create(ShowPreview, CanShowPreview);
            ExceptionHandler = new ExceptionHandler(DoWithMessageBoxService);
            WaitFormActivator = new WaitFormActivator(DoWithSplashScreenService);
        }

        /// <summary>
        /// Off by default; a subclass that returns true enables ShowPreviewCommand, which calls
        /// ShowPreview.
        /// </summary>
        protected virtual bool CanShowPreview() {
            return false;
        }

        protected virtual void ShowPreview() {
        }

        /// <summary>
        /// Unsubscribes first so the setup runs only once, even if the control is loaded again. If
        /// OpenConnection returns false, or any exception is thrown (including one from a null data
        /// source), the window is closed and Parameters stays unset.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e) {
            Loaded -= OnLoaded;
            DataSource = GetDataSource();
            try {
                if(!ConnectionHelper.OpenConnection(DataSource.Connection, ExceptionHandler, WaitFormActivator)) {
                    CloseEditorWindow();
                    return;
                }
            }
            catch(Exception ex) {
                DoWithMessageBoxService(x => { x.ShowMessage(ex.Message, "Error", icon: MessageIcon.Error); });
                CloseEditorWindow();
                return;
            }
            Parameters = GetParameters();
        }

        /// <summary>
        /// Needs a CurrentWindowService behavior attached to this control; First throws if there is
        /// none.
        /// </summary>
        void CloseEditorWindow() {
            Interaction.GetBehaviors(this).OfType<CurrentWindowService>().First().ActualWindow.Close();
        }

        /// <summary>
        /// Does nothing when EditValue is null. Otherwise it casts the collection owner to
        /// DiagramItem to reach its diagram's root item, which is used to look up report
        /// parameters.
        /// </summary>
        protected override void OnEditValueChanged() {
            base.OnEditValueChanged();
            if(EditValue == null)
                return;

            ParameterService = new ReportDesignerParameterService(XRDiagramItemBase.GetDiagram((DiagramItem)controller.GetCollectionOwner()).RootItem);
        }

        /// <summary>
        /// Rebuilds the collection from the edited list: every item is removed, then each entry in
        /// Parameters is converted back to an EFParameter and added in the same order.
        /// </summary>
        internal override void BeforeCommitAction() {
            base.BeforeCommitAction();
            RemoveAllItems();
            foreach(IParameter parameter in Parameters)
                AddItem(EFParameter.FromIParameter(parameter));
        }

        /// <summary>
        /// This override and the ones below turn off creating, selecting, moving and removing
        /// items, so the parameter list stays as loaded.
        /// </summary>
        public override object CreateItem() {
            throw new NotSupportedException();
        }

        protected override void SetSelected(object item) {
        }

        protected override bool ItemIsSelected(object item) {
            return false;
        }

        protected override void MoveItems(bool moveDown) {
        }

        protected override bool CanExecuteMoveUpCommand() {
            return false;
        }

        protected override bool CanExecuteMoveDownCommand() {
            return false;
        }

        protected override bool CanExecuteRemoveItemCommand() {
            return false;
        }
        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }

        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }

        protected void DoWithSplashScreenService(Action<ISplashScreenService> action) {
            splashScreenServiceAccessor(this, action);
        }

        public DataTemplate SplashScreenServiceTemplate {
            get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
            set { SetValue(SplashScreenServiceTemplateProperty, value); }
        }
        protected void DoWithPreviewDialogService(Action<IDialogService> action) {
            previewDialogServiceAccessor(this, action);
        }

        public DataTemplate PreviewDialogServiceTemplate {
            get { return (DataTemplate)GetValue(PreviewDialogServiceTemplateProperty); }
            set { SetValue(PreviewDialogServiceTemplateProperty, value); }
        }

        /// <summary>
        /// Set only after the connection opens in OnLoaded; BeforeCommitAction writes its entries
        /// back into the collection.
        /// </summary>
        public IEnumerable<IParameter> Parameters {
            get { return (IEnumerable<IParameter>)GetValue(ParametersProperty); }
            protected set { SetValue(ParametersPropertyKey, value); }
        }

        public IParameterService ParameterService {
            get { return (IParameterService)GetValue(ParameterServiceProperty); }
            protected set { SetValue(ParameterServicePropertyKey, value); }
        }
    }
}
