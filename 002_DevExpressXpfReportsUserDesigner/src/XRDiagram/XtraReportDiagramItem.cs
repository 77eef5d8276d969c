/*
 * Connects a report object to the root item of a design diagram and keeps the two in step through
 * one-way-to-source bindings, change callbacks and lockers that stop an update from echoing back.
 * Initialize runs setup in a fixed order: it enables design mode and adds missing bands, binds and
 * re-pushes the report's naming and page values, builds the Components model collection, then
 * wires the diagram's item factory, serialization, toolbox and explorer tree. Components is the
 * hub: its changes refresh the explorer tree and redraw the diagram, while data-source changes
 * rebuild the field list and keep each node's expansion state. The item also supplies the editable
 * property list, undoable script edits and band renderers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.Parts.SmartTags;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Configuration;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public class XtraReportDiagramItem: XRDiagramRoot, System.ComponentModel.INotifyPropertyChanged, IXRComponentDiagramItem, IXRDiagramItem, IXRDiagramContainer, DevExpress.Diagram.Core.IDiagramItem, DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.IReportExplorerContainerItem, DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.IReportExplorerItem, ISmartTagOwner, DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.ISupportSyncProperties
    {
        #region Bindable Property
        /// <summary>
        /// Backing store for values kept by property name rather than in fields; PropertyBag
        /// creates it on first use.
        /// </summary>
        System.Collections.Generic.Dictionary<string, object> propertyBag;
        protected static string GetPropertyName<T>(Expression<Func<T>> expr)
        {
            return BindableBase.GetPropertyName<T>(expr);
        }
        /// <summary>
        /// Object.Equals handles null on either side and compares value types by value, so
        /// assigning an equal value is a no-op with no notification.
        /// </summary>
        static bool CompareValues<T>(T storage, T value)
        {
            return Object.Equals(storage, value);
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Returns false and leaves storage untouched when the value equals the current one.
        /// Otherwise it writes storage, runs the callback, and only then raises PropertyChanged, so
        /// listeners already see the callback's effects. For example, SelectedToolboxTool's setter
        /// switches the diagram's active tool before anyone hears about the new selection.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, string propertyName, Action changedCallback)
        {
            if(CompareValues<T>(storage, value))
                return false;
            var oldValue = storage;
            storage = value;
            CallChangedCallBackAndRaisePropertyChanged(propertyName, changedCallback);
            return true;
        }
        void CallChangedCallBackAndRaisePropertyChanged(string propertyName, Action changedCallback)
        {
            if(changedCallback != null)
                changedCallback();
            RaisePropertyChanged(propertyName);
        }
        protected bool SetProperty<T>(ref T storage, T value, string propertyName)
        {
            return SetProperty<T>(ref storage, value, propertyName, null);
        }
        protected void RaisePropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Passes a null array on purpose: RaisePropertiesChanged turns that into a single
        /// notification for every property.
        /// </summary>
        protected void RaisePropertyChanged()
        {
            RaisePropertiesChanged(null);
        }
        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression)
        {
            RaisePropertyChanged(BindableBase.GetPropertyName<T>(expression));
        }
        /// <summary>
        /// A null array becomes one notification with an empty name, which WPF bindings read as
        /// every property of the object having changed; otherwise each name is raised in order.
        /// </summary>
        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            if(propertyNames == null)
            {
                RaisePropertyChanged(string.Empty);
                return;
            }
            foreach(string propertyName in propertyNames)
                RaisePropertyChanged(propertyName);
        }
        protected void RaisePropertiesChanged<T1, T2>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2)
        {
            this.RaisePropertyChanged<T1>(expression1);
            this.RaisePropertyChanged<T2>(expression2);
        }
        protected void RaisePropertiesChanged<T1, T2, T3>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3)
        {
            this.RaisePropertyChanged<T1>(expression1);
            this.RaisePropertyChanged<T2>(expression2);
            this.RaisePropertyChanged<T3>(expression3);
        }
        protected void RaisePropertiesChanged<T1, T2, T3, T4>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3, Expression<Func<T4>> expression4)
        {
            this.RaisePropertyChanged<T1>(expression1);
            this.RaisePropertyChanged<T2>(expression2);
            this.RaisePropertyChanged<T3>(expression3);
            this.RaisePropertyChanged<T4>(expression4);
        }
        protected void RaisePropertiesChanged<T1, T2, T3, T4, T5>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3, Expression<Func<T4>> expression4, Expression<Func<T5>> expression5)
        {
            this.RaisePropertyChanged<T1>(expression1);
            this.RaisePropertyChanged<T2>(expression2);
            this.RaisePropertyChanged<T3>(expression3);
            this.RaisePropertyChanged<T4>(expression4);
            this.RaisePropertyChanged<T5>(expression5);
        }
        /// <summary>
        /// Resolves the property name from a lambda such as () =&gt; Foo, so a renamed property
        /// cannot leave a stale string behind.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, System.Linq.Expressions.Expression<Func<T>> expression, Action changedCallback)
        {
            var propertyName = BindableBase.GetPropertyName<T>(expression);
            return SetProperty<T>(ref storage, value, propertyName, changedCallback);
        }
        protected bool SetProperty<T>(ref T storage, T value, System.Linq.Expressions.Expression<Func<T>> expression)
        {
            return SetProperty<T>(ref storage, value, expression, null);
        }
        /// <summary>
        /// Created lazily on first access, so items that never use bag-backed properties allocate
        /// no dictionary.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, object> PropertyBag { get { return propertyBag ?? (propertyBag = new System.Collections.Generic.Dictionary<string, object>()); } }
        protected bool SetProperty<T>(System.Linq.Expressions.Expression<Func<T>> expression, T value)
        {
            return SetProperty<T>(expression, value, null);
        }
        /// <summary>
        /// Dictionary-backed variant of SetProperty: a name never stored reads as default(T), so
        /// storing the default for it returns false and adds no entry. For example, setting an int
        /// property to 0 when it was never set does nothing; setting it to 5 stores 5, runs the
        /// callback and raises PropertyChanged.
        /// </summary>
        protected bool SetProperty<T>(System.Linq.Expressions.Expression<Func<T>> expression, T value, Action changedCallback)
        {
            string propertyName = BindableBase.GetPropertyName<T>(expression);
            T storage = default(T);
            object storageObj;
            if (PropertyBag.TryGetValue(propertyName, out storageObj))
            {
                storage = (T)storageObj;
            }
            if (CompareValues<T>(storage, value))
                return false;
            PropertyBag[propertyName] = value;
            CallChangedCallBackAndRaisePropertyChanged(propertyName, changedCallback);
            return true;
        }
        /// <summary>
        /// Names that were never stored read as default(T), matching how the bag-backed SetProperty
        /// compares values.
        /// </summary>
        protected T GetProperty<T>(System.Linq.Expressions.Expression<Func<T>> expression)
        {
            string propertyName = BindableBase.GetPropertyName<T>(expression);
            object storage;
            if (PropertyBag.TryGetValue(propertyName, out storage))
            {
                return (T)storage;
            }
            return default(T);
        }
        #endregion
        #region Dependency Properties
        /// <summary>
        /// These three fields, like most static dependency property fields of this class, are
        /// assigned by the registration chain in the static constructor rather than inline.
        /// </summary>
        public static readonly DependencyProperty FontProperty;
        public static readonly DependencyProperty ForeColorProperty;
        public static readonly DependencyProperty XRTextAlignmentProperty;
        /// <summary>
        /// The registration chain assigns every static DependencyProperty field of this class
        /// except XRObjectBaseProperty, which is initialized inline. ReportModel is attached with
        /// the Inherits option, so any element below the diagram can find this item through
        /// GetReportModel. Each change callback either just raises PropertyChanged or calls a
        /// handler; ControlName also invalidates the diagram's render layer. DataBindingMode is
        /// read-only and can be written only through its key.
        /// </summary>
        static XtraReportDiagramItem()
        {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<XtraReportDiagramItem>.New().RegisterAttached<DependencyObject, XtraReportDiagramItem>(d => GetReportModel(d), out ReportModelProperty, null,
                FrameworkPropertyMetadataOptions.Inherits)
                .Register(d => d.ControlName, out ControlNameProperty, "", (d) => { d.RaisePropertyChanged(() => d.ControlName); d.Diagram.InvalidateRenderLayer(); }, null)
                .Register(d => d.DisplayName, out DisplayNameProperty, "", d => { d.RaisePropertyChanged(() => d.DisplayName); }, null)
                .Register(d => d.DataSource, out DataSourceProperty, null,
                    d => { d.OnDataSourceChanged(); }, null)
                .Register(d => d.DataMember, out DataMemberProperty, "", d => { d.RaisePropertyChanged(() => d.DataMember); }, null)
                .Register(d => d.ScriptLanguage, out ScriptLanguageProperty, DevExpress.XtraReports.ScriptLanguage.CSharp, d => { d.RaisePropertyChanged(() => d.ScriptLanguage); }, null)
                .Register(d => d.PrinterName, out PrinterNameProperty, null, d => { d.RaisePropertyChanged(() => d.PrinterName); }, null)
                .Register(d => d.Font, out FontProperty, null, d => { d.OnFontChanged(); }, null)
                .Register(d => d.ForeColor, out ForeColorProperty, default(System.Windows.Media.Color), d => { d.OnForeColorChanged(); }, null)
                .RegisterReadOnly(d => d.DataBindingMode, out DataBindingModePropertyKey, out DataBindingModeProperty, DevExpress.XtraReports.UI.DataBindingMode.Expressions, d => { d.OnDataBindingModeChanged(); }, null)
                .Register(d => d.XRTextAlignment, out XRTextAlignmentProperty, default(DevExpress.XtraPrinting.TextAlignment), d => { d.OnXRTextAlignmentChanged(); }, null);
        }
        #endregion
        /// <summary>
        /// Held while OnFontChanged, OnForeColorChanged and OnXRTextAlignmentChanged write the
        /// platform properties (family, size, style, Foreground, alignments), so OnPropertyChanged
        /// does not immediately convert those writes back into XRTextAlignment.
        /// </summary>
        Locker fontPropertiesLocker = new Locker();
        /// <summary>
        /// Held while the Update methods derive Font, ForeColor and XRTextAlignment from the
        /// platform properties, so the matching change handlers skip writing the same values back
        /// to the platform side.
        /// </summary>
        Locker fontLocker = new Locker();
        /// <summary>
        /// Created in Initialize before InitializeCore runs, because the first explorer Reset calls
        /// its UpdateStyles; OnDetachItem destroys it.
        /// </summary>
        StylesGalleryModel stylesGallery;
        /// <summary>
        /// The Update calls derive the report-side font, alignment and color from the control's
        /// current platform values under fontLocker, so no handler pushes them back. Setting
        /// ReportModel on the diagram makes this item visible to every element inheriting from it.
        /// Data sources are refreshed each time Loaded fires, not only the first time.
        /// </summary>
        public XtraReportDiagramItem(XRDiagramControl diagram)
            : base(diagram)
        {
            UpdateFont();
            UpdateXRTextAlignment();
            UpdateForeColor();
            SetReportModel(diagram, this);
            Loaded += (s, e) => UpdateDataSources();
        }
        /// <summary>
        /// Report-side font. InitializeModel binds it one-way-to-source to the report's Font, so a
        /// write reaches the report and, through OnFontChanged, also sets the diagram's family,
        /// size and style.
        /// </summary>
        public Font Font 
        {
            get { return (Font)GetValue(FontProperty); }
            set { SetValue(FontProperty, value); }
        }
        /// <summary>
        /// Report-side text color, bound one-way-to-source to the report's ForeColor through a
        /// color converter; writes also replace Foreground with a solid brush.
        /// </summary>
        public System.Windows.Media.Color ForeColor 
        {
            get { return (System.Windows.Media.Color)GetValue(ForeColorProperty); }
            set { SetValue(ForeColorProperty, value); }
        }
        /// <summary>
        /// Single report alignment that combines horizontal and vertical placement; it is kept in
        /// step with TextAlignment and VerticalContentAlignment in both directions.
        /// </summary>
        public DevExpress.XtraPrinting.TextAlignment XRTextAlignment 
        {
            get { return (DevExpress.XtraPrinting.TextAlignment)GetValue(XRTextAlignmentProperty); }
            set { SetValue(XRTextAlignmentProperty, value); }
        }
        /// <summary>
        /// Only TextAlignment and VerticalContentAlignment are watched here. A change to either is
        /// folded into XRTextAlignment unless it came from OnXRTextAlignmentChanged, which holds
        /// fontPropertiesLocker during its own writes.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            fontPropertiesLocker.DoIfNotLocked(() =>
            {
                if (e.Property == TextAlignmentProperty || e.Property == VerticalContentAlignmentProperty)
                    UpdateXRTextAlignment();
            });
        }
        /// <summary>
        /// Any Foreground that is not a SolidColorBrush, including null or a gradient, is reported
        /// as Transparent, since only a solid brush has a single color.
        /// </summary>
        void UpdateForeColor()
        {
            fontLocker.DoLockedAction(() =>
            {
                var brush = Foreground as SolidColorBrush;
                ForeColor = brush == null ? Colors.Transparent : brush.Color;
            });
        }
        /// <summary>
        /// Folds the two platform alignments into one report alignment value, which then flows to
        /// the report through the binding set up in InitializeModel.
        /// </summary>
        void UpdateXRTextAlignment()
        {
            fontLocker.DoLockedAction(() =>
            {
                XRTextAlignment = WinFontHelper.ConvertToXtraTextAlignment(TextAlignment, VerticalContentAlignment);
            });
        }
        /// <summary>
        /// Inverse of UpdateXRTextAlignment: splits one report alignment into a horizontal and a
        /// vertical value. It does nothing while fontLocker is held, that is while the value is
        /// itself being derived from those platform alignments.
        /// </summary>
        void OnXRTextAlignmentChanged()
        {
            fontLocker.DoIfNotLocked(() =>
            {
                // Captured before taking fontPropertiesLocker so the platform writes use the value
                // that triggered this handler.
                var alignment = XRTextAlignment;
                fontPropertiesLocker.DoLockedAction(() =>
                {
                    TextAlignment = WinFontHelper.ConvertToTextAlignment(alignment);
                    VerticalContentAlignment = WinFontHelper.ConvertToVerticalAlignment(alignment);
                });
            });
        }
        /// <summary>
        /// Always writes a new SolidColorBrush, so after this handler runs UpdateForeColor reads
        /// back exactly the same color.
        /// </summary>
        void OnForeColorChanged()
        {
            fontLocker.DoIfNotLocked(() =>
            {
                var color = ForeColor;
                fontPropertiesLocker.DoLockedAction(() =>
                {
                    Foreground = new SolidColorBrush(color);
                });
            });
        }
        /// <summary>
        /// Pushes the report font into the platform side: the family name, the size in points and
        /// the style flags through the controller's font traits. A null font is ignored and leaves
        /// the platform font as it was. SizeInPoints is used whatever unit the font was created in,
        /// so the traits always hold points.
        /// </summary>
        void OnFontChanged()
        {
            fontLocker.DoIfNotLocked(() =>
            {
                if (Font == null)
                    return;
                var fontTraits = Controller.GetFontTraits();
                var family = WinFontHelper.FontToFontFamily(Font);
                var size = Font.SizeInPoints;
                fontPropertiesLocker.DoLockedAction(() =>
                {
                    FontFamily = new System.Windows.Media.FontFamily(Font.FontFamily.Name);
                    fontTraits.FontSize = size;
                    WinFontHelper.SetFontStyle(fontTraits, Font.Style);
                });
            });
        }
        /// <summary>
        /// Reverse of OnFontChanged: builds a report font from the first family name, the traits'
        /// style and size, in points. The assignment runs under fontLocker so OnFontChanged does
        /// not write the same values back.
        /// </summary>
        void UpdateFont()
        {
            DevExpress.Diagram.Core.Native.FontTraits fontTraits = Controller.GetFontTraits();
            var family = FontFamily.FamilyNames.First().Value;
            var fontStyle = WinFontHelper.GetFontStyle(fontTraits);
            var size = (float)fontTraits.FontSize;
            fontLocker.DoLockedAction(() =>
            {
                Font = new Font(family, size, fontStyle, GraphicsUnit.Point);
            });
        }
        #region XRProperties
        /// <summary>
        /// Bound one-way-to-source to the design site's control name in InitializeCore; the site's
        /// NameOwner callback writes renames back into this property.
        /// </summary>
        [ParenthesizePropertyNameAttribute(true)]
        [DevExpress.XtraReports.SRCategoryAttribute(ReportStringId.UD_GeneralCategory)]
        [DisplayName("Name")]
        public string ControlName
        {
            get { return (string)GetValue(ControlNameProperty); }
            set { SetValue(ControlNameProperty, value); }
        }
        [DevExpress.XtraReports.SRCategoryAttribute(ReportStringId.UD_DataCategory)]
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }
        /// <summary>
        /// A change goes through OnDataSourceChanged, which rebuilds the field list before raising
        /// PropertyChanged.
        /// </summary>
        public object DataSource
        {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public string DataMember
        {
            get { return (string)GetValue(DataMemberProperty); }
            set { SetValue(DataMemberProperty, value); }
        }
        public DevExpress.XtraReports.ScriptLanguage ScriptLanguage 
        {
            get { return (DevExpress.XtraReports.ScriptLanguage)GetValue(ScriptLanguageProperty); }
            set { SetValue(ScriptLanguageProperty, value); }
        }
        public string PrinterName
        {
            get { return (string)GetValue(PrinterNameProperty); }
            set { SetValue(PrinterNameProperty, value); }
        }
        /// <summary>
        /// Writable only inside this class through the key: Initialize sets it from the report and
        /// SetDataBindingMode changes it later. A later change rebuilds the explorer's root list
        /// and clears cached property lists.
        /// </summary>
        public DataBindingMode DataBindingMode
        {
            get { return (DataBindingMode)GetValue(DataBindingModeProperty); }
            private set { SetValue(DataBindingModePropertyKey, value); }
        }
        #endregion
        #region DependencyProperties
        public static readonly DependencyProperty ControlNameProperty;
        public static readonly DependencyProperty DisplayNameProperty;
        public static readonly DependencyProperty DataSourceProperty;
        public static readonly DependencyProperty DataMemberProperty;
        public static readonly DependencyProperty ScriptLanguageProperty;
        public static readonly DependencyProperty PrinterNameProperty;
        public static readonly DependencyPropertyKey DataBindingModePropertyKey;
        public static readonly DependencyProperty DataBindingModeProperty;
        #endregion
        /// <summary>
        /// Runs the action inside a diagram transaction opened by SelectionActions.Execute and
        /// hands it a change service tied to that transaction. A null action is rejected before any
        /// transaction is opened.
        /// </summary>
        public void MakeChanges(Action<IXRChangeService> action)
        {
            Guard.ArgumentNotNull(action, "action");
            SelectionActions.Execute(Diagram, transaction => MakeChanges(transaction, action), TransactionContext.DontCareContext, null, true, null);
        }
        /// <summary>
        /// Created on first use by the Factory getter through the overridable CreateXRModelFactory.
        /// </summary>
        XRControlModelFactory factory;
        public static readonly DependencyProperty ReportModelProperty;
        /// <summary>
        /// Last set of proxy descriptors built by GetEditableProperties; each call overwrites it.
        /// </summary>
        private IEnumerable<PropertyDescriptor> baseProperties;
        internal void SetDataBindingMode(DataBindingMode dataBindingMode)
        {
            DataBindingMode = dataBindingMode;
        }
        /// <summary>
        /// The change service is disposed when the action returns or throws, closing its work on
        /// the transaction either way.
        /// </summary>
        internal void MakeChanges(ITransaction transaction, Action<IXRChangeService> action)
        {
            Guard.ArgumentNotNull(action, "action");
            using(XRChangeService changeService = new XRChangeService(this, transaction))
            {
                action(changeService);
            }
        }
        /// <summary>
        /// Replaced in GetComponentsCollection by a list over the report. The components group
        /// built on an explorer Reset reads this field, so InitializeModel must run before
        /// AttachDiagramItem triggers that Reset.
        /// </summary>
        IList<IComponent> nonVisualComponentsList = new ComponentList();
        /// <summary>
        /// Composes one live list of every report component the diagram models. Bands come first:
        /// the vertical-bands container as a single element that cannot be added to (that throws
        /// NotSupportedException), joined with the ordinary bands and reordered by
        /// BandsOrderingHelper, followed by the cross-band controls. Each later step joins another
        /// report collection with the list built so far, together with a type test for that
        /// collection's items. The result order is bands and controls, calculated fields,
        /// parameters, formatting rules, styles, then other components.
        /// </summary>
        protected virtual IList<IComponent> GetComponentsCollection()
        {
            var bands = new OrdinaryBandsCollectionWrapper(XRObject.Bands);
            var verticalBandContainer = new VerticalBandsContainer();
            verticalBandContainer.Initialize(XRObject);
            var allBands = ListAdapter<Band>.FromTwoLists(ListAdapter<Band>.FromObject(() => verticalBandContainer, x => { throw new NotSupportedException(); }), bands, x => false);
            var sortedbands = ListAdapter<Band>.FromUnsortedList(allBands, x =>
                 BandsOrderingHelper.GetOrderedBandIndex2(XRObject, x, allBands));
            var crossBandControls = ListAdapter<XRCrossBandControl>.FromObjectList(XRObject.CrossBandControls);
            var bandsAndControls = ListAdapter<XRControl>.FromTwoLists(sortedbands, crossBandControls);
            var formattingRules = XRObject.FormattingRuleSheet;
            var calculatedFields = XRObject.CalculatedFields;
            nonVisualComponentsList = new ComponentList(XRObject);
            var components = ListAdapter<IComponent>.FromTwoLists(XRObject.StyleSheet as IList<XRControlStyle>, nonVisualComponentsList, x => x is XRControlStyle);
            components = ListAdapter<IComponent>.FromTwoLists(formattingRules, components, x => x is FormattingRule);
            components = ListAdapter<IComponent>.FromTwoLists(XRObject.Parameters as IList<DevExpress.XtraReports.Parameters.Parameter>, components, x => x is DevExpress.XtraReports.Parameters.Parameter);
            components = ListAdapter<IComponent>.FromTwoLists(calculatedFields, components, x => x is DevExpress.XtraReports.UI.CalculatedField);
            components = ListAdapter<IComponent>.FromTwoLists(bandsAndControls, components, x => x is XRControl);
            return components;
        }
        /// <summary>
        /// Lazy: the first read calls CreateXRModelFactory, and every later read returns that same
        /// instance.
        /// </summary>
        public XRControlModelFactory Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = CreateXRModelFactory();
                }
                return factory;
            }
        }
        /// <summary>
        /// Subclasses can override this to stop a smart tag being created for the report; the
        /// explicit interface member below just forwards to it.
        /// </summary>
        protected internal virtual bool ShouldCreateSmartTag
        {
            get
            {
                return true;
            }
        }
        bool ISmartTagOwner.ShouldCreateSmartTag
        {
            get
            {
                return ShouldCreateSmartTag;
            }
        }
        public SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel)
        {
            return new ReportSmartTagViewModel(reportModel);
        }
        SmartTagViewModelBase ISmartTagOwner.GetSmartTagViewModel(XtraReportDiagramItem reportModel)
        {
            return GetSmartTagViewModel(reportModel);
        }
        System.Windows.DataTemplate ISmartTagOwner.SmartTagTemplate { get { return SmartTagTemplate; } }
        /// <summary>
        /// Called once, from the Factory getter; subclasses can override it to supply their own
        /// model factory.
        /// </summary>
        protected virtual XRControlModelFactory CreateXRModelFactory()
        {
            return new XRControlModelFactory(this);
        }
        /// <summary>
        /// Because the property inherits, reading it from any element below the diagram returns the
        /// item set in the constructor; elements outside that tree read the registered default of
        /// null.
        /// </summary>
        public static XtraReportDiagramItem GetReportModel(DependencyObject d)
        {
            return (XtraReportDiagramItem)d.GetValue(ReportModelProperty);
        }
        public static void SetReportModel(DependencyObject d, XtraReportDiagramItem v)
        {
            d.SetValue(ReportModelProperty, v);
        }
        /// <summary>
        /// Report values are captured before the bindings are attached, because a one-way-to-source
        /// binding writes the item's current value into the report on attach, which would replace
        /// the report's font, alignment and color with the defaults derived in the constructor.
        /// Assigning the saved values again then sends them through the bindings and change
        /// handlers to the platform side. Values the report's own style had not set explicitly are
        /// reset at the end, so the report keeps inheriting them rather than storing copies.
        /// </summary>
        void InitializeModel()
        {
            // UseResourceManager is static, so this choice affects display names for every
            // component, not only this report's.
            DXDisplayNameAttribute.UseResourceManager = Settings.Default.UserDesignerOptions.ShowUserFriendlyNames;
            // Components wraps the composed component list, with the factory supplying a diagram
            // model for each component.
            Components = XRObjectModelCollection<XRComponentDiagramItemBase>.Create<System.ComponentModel.IComponent, System.ComponentModel.IComponent, XRDiagramItem>(GetComponentsCollection(), Factory);
            DataSourceWizardExtensions = new DataSourceWizardExtensions(this);
            // Every change to the component collection updates the explorer tree incrementally and
            // redraws the diagram.
            Components.CollectionChanged += (s, e) => { UpdateReportExplorerItems(e); Diagram.InvalidateRenderLayer(); };
            // Gives the shared observable its getter, which pairs the language and script text,
            // and its setter, which writes only the script text back through ScriptsSource.
            scriptsSourceObservable.Assign(() => new ScriptContent(ScriptLanguage, ScriptsSource), x => ScriptsSource = x.Script);
            var oldFont = XRObject.Font;
            var fontIsSet = XRObject.InnerStyle.IsSetFont;
            var oldTextAlignment = XRObject.TextAlignment;
            var textAlignmentIsSet = XRObject.InnerStyle.IsSetTextAlignment;
            var oldForeColor = XRObject.ForeColor;
            var foreColorIsSet = XRObject.InnerStyle.IsSetForeColor;
            SetBinding(FontProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Font)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = IncorrectValuePreventer.Create<Font>(() => XRObject.Font) });
            SetBinding(XRTextAlignmentProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.TextAlignment)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = IncorrectValuePreventer.Create<DevExpress.XtraPrinting.TextAlignment>(() => XRObject.TextAlignment) });
            SetBinding(ForeColorProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.ForeColor)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = new DrawingColorToMediaColorConverter() });
            Font = oldFont;
            XRTextAlignment = oldTextAlignment;
            ForeColor = WinFontHelper.ColorToColor(oldForeColor);
            if (!fontIsSet)
                XRObject.ResetFont();
            if (!textAlignmentIsSet)
                XRObject.ResetTextAlignment();
            if (!foreColorIsSet)
                XRObject.ResetForeColor();
        }
        public ObservableCollection<XRComponentDiagramItemBase> Components { get; private set; }
        public IDataSourceWizardExtensions DataSourceWizardExtensions { get; private set; }
        /// <summary>
        /// Setting the script text records an undoable step; an equal value records nothing. The
        /// redo lambda installs the new text and returns the previous one, which the undo lambda
        /// receives as its state; undo mirrors it and returns the text for redo. For example,
        /// changing "A" to "B": redo stores "B" and hands back "A", undo restores "A" and hands
        /// back "B". Both raise PropertyChanged and the observable so the scripting model follows
        /// undo and redo.
        /// </summary>
        public string ScriptsSource
        {
            get { return XRObject.ScriptsSource; }
            set
            {
                if (ScriptsSource == value)
                    return;
                Diagram.UndoManager.Execute(transaction =>
                {
                    transaction.Execute(value,
                    redoState =>
                    {
                        string undoState = XRObject.ScriptsSource;
                        XRObject.ScriptsSource = redoState;
                        RaisePropertyChanged(() => ScriptsSource);
                        scriptsSourceObservable.RaiseValueChanged();
                        return undoState;
                    },
                    undoState =>
                    {
                        string redoState = XRObject.ScriptsSource;
                        XRObject.ScriptsSource = undoState;
                        RaisePropertyChanged(() => ScriptsSource);
                        scriptsSourceObservable.RaiseValueChanged();
                        return redoState;
                    });
                }, true);
            }
        }
        public ScriptingModel ScriptingModel { get; private set; }
        string DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.IReportExplorerItem.TypeString
        {
            get { return DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension.DefaultNameHelper.GetDisplayName(XRObject); }
        }
        void DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.IReportExplorerItem.Delete()
        {
        }
        /// <summary>
        /// Shared with the ScriptingModel built at the end of InitializeCore, so both see script
        /// changes made through ScriptsSource, including undo and redo.
        /// </summary>
        private readonly DevExpress.XtraPrinting.Native.Observable<ScriptContent> scriptsSourceObservable = new DevExpress.XtraPrinting.Native.Observable<ScriptContent>();
        /// <summary>
        /// Mirrors the diagram's primary selection. Setting null clears the selection and any other
        /// value selects that item; the SelectionChanged handler attached in AttachDiagramItem
        /// raises the change notification either way.
        /// </summary>
        public IXRDiagramItem SelectedModel
        {
            get { return (IXRDiagramItem)Diagram.PrimarySelection; }
            set
            {
                if (value == null)
                    Diagram.ClearSelection();
                else
                    Diagram.SelectItem((DiagramItem)value);
            }
        }
        /// <summary>
        /// Builds the property grid list: proxies for the report's own properties plus injected
        /// diagram properties such as page size, margins, snapping, font, color and data settings.
        /// Font, color and alignment parts are added as non-browsable descriptors, and four flag
        /// descriptors expose bold, italic, underline and strikethrough as booleans converted to
        /// and from FontWeight, FontStyle and TextDecorations. The underline and strikethrough
        /// converters receive the current decorations together with the new flag. Expression
        /// properties are appended last.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties()
        {
            baseProperties = XRProxyPropertyDescriptor.GetXRProxyDescriptors(null, this, this, x => x.XRObject, GetEditablePropertiesRealComponentContext(), GetTypeConverter());
            IEnumerable<PropertyDescriptor> result = baseProperties
                .InjectProperty(XRDiagramItemProperties.PrinterNameProperty)
                .InjectProperty(this, x => x.DetailCountAtDesignTime)
                .InjectProperty(new NamePropertyDescriptor(DependencyPropertyDescriptor.FromProperty(ControlNameProperty, typeof(XtraReportDiagramItem))), null, true)
                .InjectProperty(XRDiagramItemProperties.PaperKindProperty)
                .InjectProperty(XRDiagramItemProperties.PageMarginsFProperty, ExpressionHelper.GetPropertyName<XtraReport, Margins>(x => x.Margins))
                .InjectProperty(XRDiagramItemProperties.LandscapeProperty)
                .InjectProperty(XRDiagramItemProperties.SnappingModeProperty)
                .InjectProperty(XRDiagramItemProperties.SnapGridSizeProperty)
                .InjectProperty(XRDiagramItemProperties.ReportFontProperty)
                .InjectProperty(XRDiagramItemProperties.ScriptLanguageProperty)
                .InjectProperty(XRDiagramItemProperties.ReportTextAlignmentProperty)
                .InjectProperty(XRDiagramItemProperties.ReportForeColorProperty)
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontFamilyProperty).Yield<PropertyDescriptor>())
                .Concat(new NonBrowsablePropertyDescriptor(new FontSizePropertyDescriptor()).Yield<PropertyDescriptor>())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontWeightProperty).Yield<PropertyDescriptor>())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontStyleProperty).Yield<PropertyDescriptor>())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.ForegroundProperty).Yield<PropertyDescriptor>())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.TextHorizontalAlignmentProperty).Yield<PropertyDescriptor>())
                .Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.VerticalContentAlignmentProperty).Yield<PropertyDescriptor>())
                .Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.FontWeightProperty, "IsFontBold", item => FontHelper.FontWeightToIsBold(((Control)item).FontWeight.ToCoreFontWeight()), (item, value) => ((Control)item).FontWeight = FontHelper.IsBoldToFontWeight(value).ToPlatformFontWeight()).Yield<PropertyDescriptor>())
                .Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.FontStyleProperty, "IsFontItalic", item => FontHelper.FontStyleToIsItalic(((Control)item).FontStyle.ToCoreFontStyle()), (item, value) => ((Control)item).FontStyle = FontHelper.IsItalicToFontStyle(value).ToPlatformFontStyle()).Yield<PropertyDescriptor>())
                .Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty, "IsFontUnderline", item => FontHelper.TextDecorationsToIsUnderline(item.TextDecorations.ToCoreTextDecoration()), (item, value) => item.TextDecorations = FontHelper.IsUnderlineToTextDecorations(value, item.TextDecorations.ToCoreTextDecoration()).ToPlatformTextDecoration()).Yield<PropertyDescriptor>())
                .Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty, "IsFontStrikethrough", item => FontHelper.TextDecorationsToIsStrikethrough(item.TextDecorations.ToCoreTextDecoration()), (item, value) => item.TextDecorations = FontHelper.IsStrikethroughToTextDecorations(value, item.TextDecorations.ToCoreTextDecoration()).ToPlatformTextDecoration()).Yield<PropertyDescriptor>())
                .InjectProperty(XRDiagramItemProperties.ReportUnitProperty)
                .InjectProperty(XRDiagramItemProperties.PageWidthProperty, ExpressionHelper.GetPropertyName<XtraReport, int>(x => x.PageWidth))
                .InjectProperty(XRDiagramItemProperties.PageHeightProperty, ExpressionHelper.GetPropertyName<XtraReport, int>(x => x.PageHeight))
                .InjectProperty(XRDiagramItemProperties.DisplayNameProperty)
                .InjectProperty(new PropertyDescriptorWrapper(DependencyPropertyDescriptor.FromProperty(DataSourceProperty, typeof(XtraReportDiagramItem))))
                .InjectProperty(ConvertablePropertyDescriptor.Create(DataMemberProperty, new DataMemberPropertyConverter()));
            return InjectExpressionProperties(result);
        }
        /// <summary>
        /// Wraps each expression property descriptor of the report with an identity accessor, so it
        /// reads and writes through this item itself.
        /// </summary>
        IEnumerable<PropertyDescriptor> InjectExpressionProperties(IEnumerable<PropertyDescriptor> baseProperties)
        {
            IEnumerable<PropertyDescriptor> exProp = ExpressionPropertiesHelper.GetProperties(XRObject);
            IEnumerable<PropertyDescriptor> exProp2 = exProp.Select(x => XRProxyPropertyDescriptor.Create<IDiagramItem>(null, x, a => a));
            return baseProperties.Concat(exProp2);
        }
        /// <summary>
        /// Must run after InitializeModel, because it binds the diagram's Items to Components.
        /// ItemFactory maps the report to this item and any other object to its model, marking it
        /// as new in the factory first. Serialization writes the underlying report objects of the
        /// given items; deserialization reads controls through the designer host and wraps each in
        /// its model. The explorer is reset before the binding so the tree exists when items
        /// arrive.
        /// </summary>
        void AttachDiagramItem()
        {
            XRDiagramItemBase.SetOnAttachItemCallback(this, OnAttachItem);
            XRDiagramItemBase.SetOnDetachItemCallback(this, OnDetachItem);
            Diagram.XRCommands = CreateXRCommands();
            Diagram.XREditorCommands = CreateXREditorCommands();
            Diagram.ItemFactory = x =>
            {
                if(ReferenceEquals(x, XRObject))
                    return this;
                Factory.MarkAsNew(x);
                return Factory.GetModel(x);
            };
            Diagram.SerializeCallback = (items, stream) =>
            {
                XRSerializationHelper.SerializeControl(items.Cast<XRComponentDiagramItemBase>().Select(x => x.XRObject), stream);
            };
            Diagram.DeserializeCallback = data =>
            {
                return XRSerializationHelper
                    .DeserializeControl(data, DesignerHost)
                    .Select(x => Factory.GetModel(x));
            };
            // The toolbox list is materialized once and made read-only; the pointer tool is first,
            // so it becomes the initial selection.
            ToolboxTools = CreateToolboxTools(Diagram).ToList().AsReadOnly();
            SelectedToolboxTool = ToolboxTools.With(x => x.FirstOrDefault());
            UpdateReportExplorerItems(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            CollectionBindingHelper.Bind(Items, x => (DiagramItem)x, Components, x => (XRComponentDiagramItemBase)x, false, false);
            Diagram.SelectionChanged += (s, e) => { RaisePropertyChanged(() => SelectedModel); };
            UpdateDiagramActiveTool();
            // Exposes the diagram's root tools model, which InitializeCore's caller uses for the
            // property grid of the selection.
            PropertiesModel = Diagram.RootToolsModel;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void UpdateDataSources()
        {
            // Field list nodes are replaced as a whole, so each node's expansion state is first
            // recorded by path from the old nodes and then applied to the new ones. The parameters
            // node is appended after the data-source nodes.
            var datasources = XRObject.GetDataSourceNodes(Diagram, () => XRObject.GetDataSources(false));
            var parameters = XRObject.GetParameters(Diagram);
            var nodesExpandStateList = new Dictionary<string, bool>();
            FieldListNodes.Do(x => FillNodeExpandState(x, nodesExpandStateList));
            FieldListNodes = datasources.Concat(parameters.Yield()).ToArray();
            SetNodesExpandState(FieldListNodes, nodesExpandStateList);
            DataSources = datasources;
        }
        /// <summary>
        /// Records every node with a non-empty path and descends only into expanded nodes, so
        /// children of collapsed nodes are not recorded and come back in their default state. When
        /// two nodes share a path, the first one met wins.
        /// </summary>
        void FillNodeExpandState(IEnumerable<FieldListNodeBase> nodes, Dictionary<string, bool> nodesExpandStateList)
        {
            foreach (FieldListNodeBase node in nodes)
            {
                if (node != null && !String.IsNullOrEmpty(node.FullPath))
                {
                    if (!nodesExpandStateList.ContainsKey(node.FullPath))
                    {
                        nodesExpandStateList.Add(node.FullPath, node.IsExpanded);
                    }
                    if (node.IsExpanded)
                    {
                        FillNodeExpandState(node.Children, nodesExpandStateList);
                    }
                }
            }
        }
        /// <summary>
        /// Paths not found keep the node's default state, and recursion goes only into nodes
        /// restored as expanded. For example, with {"Orders": true, "Orders.Items": false}
        /// recorded, Orders opens, Orders.Items stays closed, and nothing deeper is touched. An
        /// empty record, as on the very first refresh, returns straight away.
        /// </summary>
        void SetNodesExpandState(IEnumerable<FieldListNodeBase> nodes, Dictionary<string, bool> nodesExpandStateList)
        {
            if (!nodesExpandStateList.Any())
            {
                return;
            }
            foreach (FieldListNodeBase node in nodes)
            {
                if (node != null && !String.IsNullOrEmpty(node.FullPath))
                {
                    var isExpanded = false;
                    if (nodesExpandStateList.TryGetValue(node.FullPath, out isExpanded))
                    {
                        node.IsExpanded = isExpanded;
                        if (isExpanded)
                        {
                            SetNodesExpandState(node.Children, nodesExpandStateList);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Subclasses can override these two factories to supply their own command sets;
        /// AttachDiagramItem installs the results on the diagram.
        /// </summary>
        protected virtual BaseXRCommands CreateXRCommands()
        {
            return new XRCommands(this);
        }
        protected virtual BaseXREditorCommands CreateXREditorCommands()
        {
            return new XREditorCommands(this);
        }
        /// <summary>
        /// One printing system shared by every band renderer the default factory creates for this
        /// item.
        /// </summary>
        private readonly DevExpress.XtraPrinting.PrintingSystemBase psRender = new DevExpress.XtraPrinting.PrintingSystemBase();
        public virtual BandRendererBase CreateBandRenderer(Band band, XtraReport report)
        {
            return BandRendererFactory.CreateBandRendererDelegate(band, report, this);
        }
        /// <summary>
        /// Holds a process-wide, replaceable delegate for creating band renderers; the setter
        /// rejects null. The default checks band type in order VerticalBand,
        /// VerticalBandsContainer, SubBand, then falls back to the general renderer. Each renderer
        /// gets the factory's GetModel to map bands to items, the shared printing system, the
        /// border callback, and a getter for the item's horizontal screen scale.
        /// </summary>
        internal static class BandRendererFactory
        {
            public static Func<Band, XtraReport, XtraReportDiagramItem, BandRendererBase> CreateBandRendererDelegate
            {
                get { return createBandRendererDelegate; }
                set
                {
                    Guard.ArgumentNotNull(value, "CreateBandRendererDelegate");
                    createBandRendererDelegate = value;
                }
            }
            private static Func<Band, XtraReport, XtraReportDiagramItem, BandRendererBase> createBandRendererDelegate;
            static BandRendererFactory()
            {
                createBandRendererDelegate = (band, report, reportDiagram) =>
                {
                    if (band is VerticalBand)
                    {
                        return new VerticalBandRenderer(band, report, (Func<Band, XRDiagramItem>)reportDiagram.Factory.GetModel, reportDiagram.psRender, reportDiagram.UpdateControlShowBorders, () => DevExpress.Xpf.Core.Native.ScreenHelper.GetScaleX(reportDiagram));
                    }
                    else if (band is VerticalBandsContainer)
                    {
                        return new VerticalBandsContainerRenderer(band, report, (Func<Band, XRDiagramItem>)reportDiagram.Factory.GetModel, reportDiagram.psRender, reportDiagram.UpdateControlShowBorders, () => DevExpress.Xpf.Core.Native.ScreenHelper.GetScaleX(reportDiagram));
                    }
                    else if (band is SubBand)
                    {
                        return new SubBandRenderer(band, report, (Func<Band, XRDiagramItem>)reportDiagram.Factory.GetModel, reportDiagram.psRender, reportDiagram.UpdateControlShowBorders, () => DevExpress.Xpf.Core.Native.ScreenHelper.GetScaleX(reportDiagram));
                    }
                    return new BandRenderer(band, report, (Func<Band, XRDiagramItem>)reportDiagram.Factory.GetModel, reportDiagram.psRender, reportDiagram.UpdateControlShowBorders, () => DevExpress.Xpf.Core.Native.ScreenHelper.GetScaleX(reportDiagram));
                };
            }
        }
        /// <summary>
        /// Presents the report's band collection without vertical bands. The filtered copy is taken
        /// at construction, so bands added straight to the report later are not seen; changes made
        /// through the wrapper update both lists. Indexes always refer to the filtered list.
        /// </summary>
        public class OrdinaryBandsCollectionWrapper : IList<Band>
        {
            readonly IList<Band> ordinaryBandsCollection;
            readonly BandCollection bandsCollection;
            public OrdinaryBandsCollectionWrapper(BandCollection collection)
            {
                bandsCollection = collection;
                ordinaryBandsCollection = new List<Band>(collection.Where(x => !(x is VerticalBand)));
            }
            #region IList<Band> Members
            /// <summary>
            /// Read by filtered index; replacing an element by index is not supported and throws.
            /// </summary>
            Band IList<Band>.this[int index]
            {
                get
                {
                    return ordinaryBandsCollection[index];
                }
                set
                {
                    throw new NotSupportedException();
                }
            }
            int ICollection<Band>.Count
            {
                get { return ordinaryBandsCollection.Count; }
            }
            bool ICollection<Band>.IsReadOnly
            {
                get { return ((System.Collections.IList)bandsCollection).IsReadOnly; }
            }
            void ICollection<Band>.Add(Band item)
            {
                AddCore(item);
            }
            /// <summary>
            /// Clears the underlying collection as well, so vertical bands are removed from the
            /// report too.
            /// </summary>
            void ICollection<Band>.Clear()
            {
                bandsCollection.Clear();
                ordinaryBandsCollection.Clear();
            }
            bool ICollection<Band>.Contains(Band item)
            {
                return ordinaryBandsCollection.Contains(item);
            }
            /// <summary>
            /// Copies only the filtered bands, starting at arrayIndex in the target array.
            /// </summary>
            void ICollection<Band>.CopyTo(Band[] array, int arrayIndex)
            {
                int count = ordinaryBandsCollection.Count;
                for (int i = 0, j = arrayIndex; i < count; i++, j++)
                    array[j] = ((IList<Band>)this)[i];
            }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ordinaryBandsCollection.GetEnumerator();
            }
            IEnumerator<Band> IEnumerable<Band>.GetEnumerator()
            {
                return ordinaryBandsCollection.GetEnumerator();
            }
            int IList<Band>.IndexOf(Band item)
            {
                return ordinaryBandsCollection.IndexOf(item);
            }
            /// <summary>
            /// The underlying collection receives the band appended, while the filtered list places
            /// it at the requested index; a vertical band goes only to the underlying collection.
            /// </summary>
            public void Insert(int index, Band item)
            {
                bandsCollection.Add(item);
                if (!(item is VerticalBand))
                    ordinaryBandsCollection.Insert(index, item);
            }
            bool ICollection<Band>.Remove(Band item)
            {
                RemoveCore(item);
                return true;
            }
            /// <summary>
            /// The index selects a band in the filtered list, which is then removed from both
            /// lists.
            /// </summary>
            void IList<Band>.RemoveAt(int index)
            {
                RemoveCore(ordinaryBandsCollection[index]);
            }
            #endregion
            void AddCore(Band item)
            {
                bandsCollection.Add(item);
                if (!(item is VerticalBand))
                    ordinaryBandsCollection.Add(item);
            }
            void RemoveCore(Band item)
            {
                bandsCollection.Remove(item);
                if (!(item is VerticalBand))
                    ordinaryBandsCollection.Remove(item);
            }
        }
        /// <summary>
        /// Removing the handler before adding it keeps a single subscription even if the item is
        /// attached more than once.
        /// </summary>
        protected virtual void OnAttachItem()
        {
            DesignSite.OnAddToDesignerHost();
            DesignerHost.ComponentsCollectionChanged -= OnComponentsCollectionChanged;
            DesignerHost.ComponentsCollectionChanged += OnComponentsCollectionChanged;
        }
        /// <summary>
        /// Undoes OnAttachItem in reverse: the styles gallery is torn down and the handler dropped
        /// before the design site leaves the host.
        /// </summary>
        protected virtual void OnDetachItem()
        {
            stylesGallery.Destroy();
            DesignerHost.ComponentsCollectionChanged -= OnComponentsCollectionChanged;            
            DesignSite.OnRemoveFromDesignerHost();
        }
        #region Properties
        /// <summary>
        /// Each setter goes through SetProperty, so only real changes raise notifications;
        /// SelectedToolboxTool also updates the diagram's active tool before raising.
        /// </summary>
        public DevExpress.Diagram.Core.SelectionToolsModel<DevExpress.Diagram.Core.IDiagramItem> PropertiesModel { get { return propertiesModel; } private set { SetProperty(ref propertiesModel, value, () => PropertiesModel); } }
		public IEnumerable<ToolViewModel> ToolboxTools { get { return toolboxTools; } private set { SetProperty(ref toolboxTools, value, () => ToolboxTools); } }
		public ToolViewModel SelectedToolboxTool { get { return selectedToolboxTool; } set { SetProperty(ref selectedToolboxTool, value, () => SelectedToolboxTool, UpdateDiagramActiveTool); } }
		public IEnumerable<FieldListNodeBase> FieldListNodes { get { return fieldListNodes; } private set { SetProperty(ref fieldListNodes, value, () => FieldListNodes); } }
		public IEnumerable<FieldListNodeBase> DataSources { get { return dataSources; } private set { SetProperty(ref dataSources, value, () => DataSources); } }
        private DevExpress.Diagram.Core.SelectionToolsModel<DevExpress.Diagram.Core.IDiagramItem> propertiesModel;
		private IEnumerable<ToolViewModel> toolboxTools;
		private ToolViewModel selectedToolboxTool;
		private IEnumerable<FieldListNodeBase> fieldListNodes;
		private IEnumerable<FieldListNodeBase> dataSources;
		#endregion
        /// <summary>
        /// When no toolbox tool is selected the diagram is left with no active tool.
        /// </summary>
        void UpdateDiagramActiveTool()
        {
            Diagram.ActiveTool = SelectedToolboxTool.With(x => x.Tool);
        }
        public bool HasDataBindings { get { return false; } }
        /// <summary>
        /// The pointer tool is placed ahead of the registry's tools, so the first entry, which
        /// AttachDiagramItem selects, is always the pointer.
        /// </summary>
        IEnumerable<ToolViewModel> CreateToolboxTools(XRDiagramControl diagram)
        {
            return new ToolViewModel(new XRPoinerTool(diagram), () => PointerIcon).Yield().Concat(CreateToolboxToolsCore(diagram));
        }
        #region ReportExplorerItems
        /// <summary>
        /// Subclasses can override the pointer icon; OnApplyTemplate asks each tool to reload its
        /// icon.
        /// </summary>
        protected virtual ImageSource PointerIcon
        {
            get
            {
                return ReportDesignerImageLoader.GetDXImageSource("pack://application:,,,/DevExpress.Images;component/Images/Toolbox Items/Pointer_32x32.png", "Images/SVG/Misc/Pointer.svg");
            }
        }
        public IEnumerable<IReportExplorerItem> ReportExplorerItems { get { return reportExplorerItems; } }
        public IEnumerable<IReportExplorerItem> ChildItems { get { return items; } }
        public IEnumerable<IReportExplorerItem> Styles { get { return styles.Items2; } }
        /// <summary>
        /// Builds the control part of the explorer tree: band items from the given collection, then
        /// vertical bands nested in the vertical-bands container (looked up in the Components
        /// property, not the argument), then cross-band controls. Non-control components are left
        /// out here because they go into groups.
        /// </summary>
        ObservableCollection<XRControlDiagramItem> GetFilteredReportExplorerItems(ObservableCollection<XRComponentDiagramItemBase> components)
        {
            var bandsAndCrossBandControls = components.OfType<BandDiagramItem>();
            XRComponentDiagramItemBase container = Components.FirstOrDefault(y => y is VerticalBandsContainerDiagramItem);
            var multicolumnControls = container == null ? Enumerable.Empty<XRControlDiagramItem>() : container.NestedItems.OfType<VerticalBandDiagramItemBase>().Cast<XRControlDiagramItem>();
            return new ObservableCollection<XRControlDiagramItem>(bandsAndCrossBandControls.Concat(multicolumnControls).Concat(components.OfType<XRCrossBandControlDiagramItem>()));
        }
        /// <summary>
        /// Reset rebuilds the control list sorted by ControlComparer and recreates the five
        /// component groups. The root list shows the formatting rules group only in Bindings mode;
        /// the calculated fields and parameters groups are kept but not shown at the root. Reset
        /// also refreshes data sources and the styles gallery. Other actions edit the tree in place
        /// and are ignored until a first Reset has created it; Move throws NotImplementedException.
        /// </summary>
        internal void UpdateReportExplorerItems(NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {                
                items = new ObservableCollection<IReportExplorerItem>(GetFilteredReportExplorerItems(Components).OrderBy(x => x.XRObject, new ControlComparer()));
                formattingRules = new ComponentGroup<FormattingRule>(this, () => ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/FormattingRuleContainer.png", "Images/SVG/Containers/FormattingRuleContainer.svg"), ReportDesignerStringId.ReportExplorer_FormattingRules.GetString(), XRObject.FormattingRuleSheet);
                styles = new ComponentGroup<XRControlStyle>(this, () => ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/StyleContainer.png", "Images/SVG/Containers/StyleContainer.svg"), ReportDesignerStringId.ReportExplorer_Styles.GetString(), ListAdapter<XRControlStyle>.FromObjectList(XRObject.StyleSheet));
                calculatedFields = new ComponentGroup<CalculatedField>(this, () => ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/ComponentContainer.png", "Images/SVG/Containers/ComponentContainer.svg"), "Calculated Fields", XRObject.CalculatedFields);
                parameters = new ComponentGroup<DevExpress.XtraReports.Parameters.Parameter> (this, () => ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/ComponentContainer.png", "Images/SVG/Containers/ComponentContainer.svg"), "Parameters", XRObject.Parameters);
                reportComponents = new ComponentGroup<IComponent>(this, () => ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/ComponentContainer.png", "Images/SVG/Containers/ComponentContainer.svg"), ReportDesignerStringId.ReportExplorer_Components.GetString(), nonVisualComponentsList);
                reportExplorerItems = DataBindingMode == DataBindingMode.Bindings ? new IReportExplorerItem[] { this, styles, formattingRules, reportComponents } : new IReportExplorerItem[] { this, styles, reportComponents };
                RaisePropertyChanged(() => ReportExplorerItems);
                RaisePropertyChanged(() => Styles);
                UpdateDataSources();
                stylesGallery.UpdateStyles(true);
                return;
            }
            if (items == null)
                return;
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddReportExplorerItems(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveReportExplorerItems(e);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    RemoveReportExplorerItems(e);
                    AddReportExplorerItems(e);
                    break;
                default:
                    throw new NotImplementedException();
            }
            stylesGallery.UpdateStyles(true);
        }
        /// <summary>
        /// Icons are resolved again once a template is applied, so the toolbox, the report icon and
        /// the groups pick up images for the current look; groups still null before the first Reset
        /// are skipped.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if(ToolboxTools != null)
            {
                foreach(ToolViewModel tool in ToolboxTools)
                {
                    tool.UpdateIcon();
                }
            }
            RaisePropertyChanged(() => Icon);
            if(styles != null)
                styles.UpdateIcon();
            if(formattingRules != null)
                formattingRules.UpdateIcon();
            if(reportComponents != null)
                reportComponents.UpdateIcon();
        }
        /// <summary>
        /// The field list is rebuilt before the notification, so listeners see nodes that match the
        /// new data source.
        /// </summary>
        void OnDataSourceChanged()
        {
            UpdateDataSources();
            RaisePropertyChanged(() => DataSource);
        }
        /// <summary>
        /// Skipped while dataBindingModeLocker is held, which happens during the assignment in
        /// Initialize, before the explorer groups exist. Otherwise it picks the root list for the
        /// mode, clears cached item property lists and reruns selection handling so the property
        /// grid is rebuilt for the new mode.
        /// </summary>
        void OnDataBindingModeChanged()
        {
            dataBindingModeLocker.DoLockedActionIfNotLocked(() =>
            {
                reportExplorerItems = DataBindingMode == DataBindingMode.Bindings ? new IReportExplorerItem[] { this, styles, formattingRules, reportComponents } : new IReportExplorerItem[] { this, styles, reportComponents };
                RaisePropertyChanged(() => ReportExplorerItems);
                Diagram.Controller.ItemPropertiesCache.ClearItemProperties();
                Diagram.Controller.ItemPropertiesCache.ClearItemEditableProperties();
                Diagram.Controller.OnSelectionChanged();
            });
        }
        /// <summary>
        /// Only non-visual components added to or removed from the designer host refresh the field
        /// list; visual controls do not.
        /// </summary>
        void OnComponentsCollectionChanged(object sender, ComponentCollectionChangedEventArgs e)
        {
            if (!e.Component.IsVisual())
            {
                UpdateDataSources();
            }
        }
        #region Binding
        /// <summary>
        /// Controls go into the tree at the index computed by ReportExplorerHelper, so tree order
        /// matches report order. Every other component is offered to the groups in the order
        /// parameters, formatting rules, styles, calculated fields, components; the || chain stops
        /// at the first group that takes it, so a component lands in at most one group, and in none
        /// if no group accepts it.
        /// </summary>
        void AddReportExplorerItems(NotifyCollectionChangedEventArgs e)
        {
            foreach(XRComponentDiagramItemBase componentDiagramItem in e.NewItems)
            {
                if (componentDiagramItem is XRControlDiagramItem)
                {
                    var itemToShow = componentDiagramItem as XRControlDiagramItem;
                    int insertIndex = ReportExplorerHelper.GetInsertControlIndex(this, itemToShow);
                    items.Insert(insertIndex, itemToShow);
                    continue;
                }
                bool isAdded = parameters.TryAddItem(componentDiagramItem) || formattingRules.TryAddItem(componentDiagramItem)
                    || styles.TryAddItem(componentDiagramItem) || calculatedFields.TryAddItem(componentDiagramItem) || reportComponents.TryAddItem(componentDiagramItem);
            }
        }
        /// <summary>
        /// Which group holds a non-control component is not tracked, so removal is attempted in
        /// every group.
        /// </summary>
        void RemoveReportExplorerItems(NotifyCollectionChangedEventArgs e)
        {
            foreach (XRComponentDiagramItemBase componentDiagramItem in e.OldItems)
            {              
                if (componentDiagramItem is XRControlDiagramItem)
                {
                    var itemToRemove = componentDiagramItem as XRControlDiagramItem;
                    items.Remove(itemToRemove);
                    continue;
                }
                parameters.Items2.Remove(componentDiagramItem);
                formattingRules.Items2.Remove(componentDiagramItem);
                styles.Items2.Remove(componentDiagramItem);
                calculatedFields.Items2.Remove(componentDiagramItem);
                reportComponents.Items2.Remove(componentDiagramItem);
            }
        }
        /// <summary>
        /// Control part of the explorer tree; stays null until the first Reset, which is why
        /// incremental updates are ignored before then.
        /// </summary>
        ObservableCollection<IReportExplorerItem> items;
        ComponentGroup<FormattingRule> formattingRules;
        ComponentGroup<XRControlStyle> styles;
        ComponentGroup<CalculatedField> calculatedFields;
        ComponentGroup<IComponent> reportComponents;
        ComponentGroup<DevExpress.XtraReports.Parameters.Parameter> parameters;
        /// <summary>
        /// Starts empty so bindings have a value before the first Reset or data binding mode change
        /// fills it.
        /// </summary>
        IEnumerable<IReportExplorerItem> reportExplorerItems = Enumerable.Empty<IReportExplorerItem>();
        #endregion
        #endregion
        /// <summary>
        /// The property list cache is keyed by report type, so all report items of the same report
        /// class share one cached list.
        /// </summary>
        protected override object EditablePropertiesCacheKey
        {
            get
            {
                return XRObject.GetType();
            }
        }
        /// <summary>
        /// Both overridable hooks return null by default, and those nulls are passed to the proxy
        /// descriptors built in GetEditableProperties.
        /// </summary>
        protected virtual ITypeDescriptorContext GetEditablePropertiesRealComponentContext()
        {
            return null;
        }
        protected virtual TypeConverter GetTypeConverter()
        {
            return null;
        }
        /// <summary>
        /// Records which diagram properties BindDiagram has bound.
        /// </summary>
        readonly List<DependencyProperty> diagramBindings = new List<DependencyProperty>();
        protected void BindDiagram<TProperty, TDiagramItemProperty>(DependencyProperty diagramProperty, Expression<Func<TProperty>> modelProperty, Func<TProperty, TDiagramItemProperty> convertMethod, Func<TDiagramItemProperty, TProperty> convertBackMethod = null)
        {
            BindDiagram<TProperty, TDiagramItemProperty>(diagramProperty, modelProperty, this, convertMethod, convertBackMethod);
        }
        /// <summary>
        /// The binding is TwoWay only when a convert-back function is given, otherwise OneWay; the
        /// two functions are wrapped into a single value converter.
        /// </summary>
        protected void BindDiagram<TProperty, TDiagramItemProperty>(DependencyProperty diagramProperty, Expression<Func<TProperty>> modelProperty, object source, Func<TProperty, TDiagramItemProperty> convertMethod, Func<TDiagramItemProperty, TProperty> convertBackMethod = null)
        {
            BindDiagram(diagramProperty, modelProperty, source, convertBackMethod == null ? BindingMode.OneWay : BindingMode.TwoWay, GenericValueConverter.Create(convertMethod, convertBackMethod));
        }
        protected void BindDiagram<TProperty>(DependencyProperty diagramProperty, Expression<Func<TProperty>> modelProperty, BindingMode mode = BindingMode.TwoWay, IValueConverter converter = null)
        {
            BindDiagram<TProperty>(diagramProperty, modelProperty, this, mode, converter);
        }
        /// <summary>
        /// The binding is set on the diagram, not on this item; its path comes from the property
        /// expression and the source updates on every change.
        /// </summary>
        protected void BindDiagram<TProperty>(DependencyProperty diagramProperty, Expression<Func<TProperty>> modelProperty, object source, BindingMode mode = BindingMode.TwoWay, IValueConverter converter = null)
        {
            Binding bindExpression = new Binding(GetPropertyName<TProperty>(modelProperty))
            {
                Source = source,
                Mode = mode,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = converter
            };
            Diagram.SetBinding(diagramProperty, bindExpression);
            diagramBindings.Add(diagramProperty);
        }
        /// <summary>
        /// Callback handed to band renderers. Controls that are not real controls are ignored.
        /// Warnings always hide borders; without warnings the control's own rule decides. For
        /// example, hasWarnings true gives false whatever the control allows, and false defers to
        /// ShouldShowDiagramBorders.
        /// </summary>
        protected void UpdateControlShowBorders(XRControl control, bool hasWarnings)
        {
            if (!control.IsRealControl)
                return;
            bool showBorders = !hasWarnings;
            if (showBorders)
                showBorders = XRControlDiagramItem.ShouldShowDiagramBorders(control);
            XRDiagramItemBase.SetShowBorders(Factory.GetModel(control), showBorders);
        }
        /// <summary>
        /// Pass-through to the report's print options; hidden from editors and browsing, yet
        /// injected into the property list in GetEditableProperties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int DetailCountAtDesignTime
        {
            get
            {
                return XRObject.ReportPrintOptions.DetailCountAtDesignTime;
            }
            set
            {
                XRObject.ReportPrintOptions.DetailCountAtDesignTime = value;
            }
        }
        /// <summary>
        /// Subclasses can override this to change the toolbox; CreateToolboxTools still prepends
        /// the pointer tool.
        /// </summary>
        protected virtual IEnumerable<ToolViewModel> CreateToolboxToolsCore(XRDiagramControl diagram)
        {
            return new ToolboxRegistry(diagram).GetToolBoxItems();
        }
        /// <summary>
        /// Holds the report as a plain object for the dependency property system; Initialize sets
        /// it and XRObject casts it back to the report type.
        /// </summary>
        public object XRObjectBase
        {
            get { return (object)GetValue(XRObjectBaseProperty); }
            set { SetValue(XRObjectBaseProperty, value); }
        }
        public XtraReport XRObject
        {
            get { return (XtraReport)XRObjectBase; }
        }
        object IXRDiagramItem.XRObject { get { return XRObject; } }
        public IReportModelOwner ModelOwner { get; private set; }
        public static readonly DependencyProperty XRObjectBaseProperty = DependencyProperty.Register("XRObjectBase", typeof(object), typeof(XtraReportDiagramItem), new PropertyMetadata(null));
        public virtual ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XtraReport.png", "Images/SVG/Bands/XtraReport.svg"); } }
        public IReportDesignerHost DesignerHost { get; private set; }
        /// <summary>
        /// Expects the report's site to be a DesignSite; the cast throws if it is not.
        /// </summary>
        protected DesignSite DesignSite { get { return (DesignSite)XRObject.Site; } }
        /// <summary>
        /// Sets up the item in a fixed order. The mode is assigned under dataBindingModeLocker so
        /// OnDataBindingModeChanged does not run before the explorer groups exist. Diagram init is
        /// closed in finally so the diagram leaves its init state even if setup throws, while
        /// layout and page size are updated only after setup completed.
        /// </summary>
        protected internal void Initialize(XtraReport xrObject, IReportModelOwner modelOwner)
        {
            dataBindingModeLocker.DoLockedAction(() => DataBindingMode = xrObject.GetBindingMode());
            // One-shot handler that marks the first layout pass.
            LayoutUpdated += OnLayoutUpdated;
            XRObjectBase = xrObject;
            ModelOwner = modelOwner;
            Diagram.BeginInit();
            bool modelInitializedSuccessfully = false;
            try
            {
                Diagram.Controller.DoWithDisabledLiveLayoutIfNotDisabledAlready(() =>
            {
                    // Design mode comes first because it creates DesignerHost, which
                    // InitializeCore and the explorer need. The styles gallery is created before
                    // InitializeCore since the explorer Reset calls it. Report updates are batched
                    // and the change service held locked while InitializeCore writes the report's
                    // own values back through the bindings.
                    InitializeXRObjectIfNeeded();
                    stylesGallery = StylesGalleryModel.Create(this);
                    StylesGalleryModel.SetStylesGallery(this, stylesGallery);
                    XRObject.BeginUpdate();
                    DesignerHost.ChangeService.Lock();
                    InitializeCore();
                    DesignerHost.ChangeService.Unlock();
                    XRObject.EndUpdate();
                    modelInitializedSuccessfully = true;
                });
            }
            finally
            {
                Diagram.EndInit();
                if(modelInitializedSuccessfully)
                {
                    Controller.UpdateLayoutIfNeeded();
                    ((XRDiagramRootController)Diagram.RootItem.Controller).UpdateDiagramPageSize();
                }
            }
        }
        /// <summary>
        /// Unsubscribes itself so LayoutIsLoaded is set once, on the first layout pass after
        /// Initialize.
        /// </summary>
        void OnLayoutUpdated(object sender, EventArgs e)
        {
            LayoutUpdated -= OnLayoutUpdated;
            LayoutIsLoaded = true;
        }
        /// <summary>
        /// Values are read before any binding is attached, because each one-way-to-source binding
        /// writes the item's current value into the report on attach. Reassigning the captured
        /// values then sends the report's originals back through the bindings. Afterwards
        /// InitializeModel builds Components, AttachDiagramItem uses them and sets the item
        /// factory, and ScriptingModel is created last because it needs that factory.
        /// </summary>
        protected virtual void InitializeCore()
        {
            // Renames made through the design site are written back into ControlName, completing
            // the two-way naming link with the binding below.
            DesignSite.NameOwner = (x) => ControlName = x;
            var controlName = XRObject.Site.Name;
            var reportUnit = XRObject.ReportUnit;
            var displayName = XRObject.DisplayName;
            var dataSource = XRObject.DataSource;
            var dataMember = XRObject.DataMember;
            var rollPaper = XRObject.RollPaper;
            var pageKind = XRObject.PaperKind;
            var pageOrientation = XRObject.Landscape;
            var pageWidth = XRObject.PageWidth;
            var pageHeight = XRObject.PageHeight;
            var margins = XRObject.Margins;
            var snappingMode = XRObject.SnappingMode;
            var gridSize = XRObject.SnapGridSize;
            var scriptLanguage = XRObject.ScriptLanguage;
            var printerName = XRObject.PrinterName;
            SetBinding(ControlNameProperty, new Binding(nameofControlName) { Source = XRObject.Site, Mode = BindingMode.OneWayToSource, FallbackValue = controlName });
            SetBinding(ReportUnitProperty, new Binding(nameofReportUnit) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = reportUnit });
            SetBinding(DisplayNameProperty, new Binding(nameofDisplayName) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = displayName });
            SetBinding(DataSourceProperty, new Binding(nameofDataSource) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = dataSource });
            SetBinding(DataMemberProperty, new Binding(nameofDataMember) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = dataMember });
            SetBinding(ScriptLanguageProperty, new Binding(nameofScriptLanguage) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = scriptLanguage });
            SetBinding(PrinterNameProperty, new Binding(nameofPrinterName) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = printerName });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.RollPaperProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.RollPaper)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = rollPaper });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.PaperKindProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.PaperKind)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = pageKind });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.LandscapeProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Landscape)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = pageOrientation });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.PageWidthFProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.PageWidth)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = pageWidth });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.PageHeightFProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.PageHeight)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = pageHeight });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.PageMarginFProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Margins)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = margins });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.SnappingModeProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.SnappingMode)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = snappingMode });
            BindingOperations.SetBinding(LayoutProperties, RootLayoutProperties.SnapGridSizeProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.SnapGridSize)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = gridSize });
            ControlName = controlName;
            ReportUnit = reportUnit;
            DisplayName = displayName;
            DataSource = dataSource;
            DataMember = dataMember;
            ScriptLanguage = scriptLanguage;
            PrinterName = printerName;
            LayoutProperties.RollPaper = rollPaper;
            LayoutProperties.PaperKind = pageKind;
            LayoutProperties.Landscape = pageOrientation;
            LayoutProperties.PageWidthF = pageWidth;
            LayoutProperties.PageHeightF = pageHeight;
            LayoutProperties.PageMarginF = margins;
            LayoutProperties.SnappingMode = snappingMode;
            LayoutProperties.SnapGridSize = gridSize;
            // The diagram page size is recomputed once, after every page value has been set.
            LayoutProperties.UpdateDiagramPageSize();
            InitializeModel();
            AttachDiagramItem();
            ScriptingModel = new ScriptingModel(DesignerHost, Diagram.UndoManager, this, Diagram.ItemFactory, scriptsSourceObservable);
        }
        /// <summary>
        /// Design mode is enabled with a resolver that maps the report to this item and any other
        /// component to its model from the factory; missing bands are then added.
        /// </summary>
        protected virtual void InitializeXRObjectIfNeeded()
        {
            DesignerHost = DesignSite.EnableDesignMode(XRObject, component => component is XtraReport ? (DiagramItem)this : Factory.GetModel(component));
            InitializeBands();
        }
        /// <summary>
        /// Guarantees top and bottom margin bands and a detail band. Without vertical bands a
        /// missing Detail band is added; with vertical bands a missing VerticalDetail band is added
        /// instead, even if a regular Detail band exists. Margin band heights are taken from the
        /// report's top and bottom margins.
        /// </summary>
        protected virtual void InitializeBands()
        {
            if(XRObject.Bands[BandKind.TopMargin] == null)
            {
                XRObject.Bands.Add(CoerceBandHeight(new TopMarginBand(), XRObject.Margins.Top, XRObject.Dpi));
            }
            if(XRObject.Bands[BandKind.Detail] == null && !XRObject.VerticalBands.Any())
            {
                XRObject.Bands.Add(new DetailBand());
            }
            else if(XRObject.VerticalBands.Any() && XRObject.Bands[BandKind.VerticalDetail] == null)
            {
                XRObject.Bands.Add(new VerticalDetailBand());
            }
            if(XRObject.Bands[BandKind.BottomMargin] == null)
            {
                XRObject.Bands.Add(CoerceBandHeight(new BottomMarginBand(), XRObject.Margins.Bottom, XRObject.Dpi));
            }
        }
        /// <summary>
        /// Converts a margin value from the report's dpi to the band's dpi, scaling it by the ratio
        /// of the two, and returns the same band for inline use.
        /// </summary>
        static Band CoerceBandHeight(Band band, float height, float dpi)
        {
            band.HeightF = GraphicsUnitConverter.Convert(height, dpi, band.Dpi);
            return band;
        }
        #region XtraReferenceModelBase
        /// <summary>
        /// Property names resolved once from expressions; they serve as binding paths in
        /// InitializeCore and as property names for the change service in Sync.
        /// </summary>
        static readonly string nameofControlName = ExpressionHelper.GetPropertyName<DesignSite, string>(x => x.ControlName);
        static readonly string nameofDisplayName = ExpressionHelper.GetPropertyName<XtraReport, string>(x => x.DisplayName);
        static readonly string nameofDataSource = ExpressionHelper.GetPropertyName<XtraReport, object>(x => x.DataSource);
        static readonly string nameofDataMember = ExpressionHelper.GetPropertyName<XtraReport, string>(x => x.DataMember);
        static readonly string nameofScriptLanguage = ExpressionHelper.GetPropertyName<XtraReport, DevExpress.XtraReports.ScriptLanguage>(x => x.ScriptLanguage);
        static readonly string nameofReportUnit = ExpressionHelper.GetPropertyName<XtraReport, ReportUnit>(x => x.ReportUnit);
        static readonly string nameofPrinterName = ExpressionHelper.GetPropertyName<XtraReport, string>(x => x.PrinterName);
        #endregion
        #region ISupportSyncProperties
        /// <summary>
        /// Writes DataSource and DataMember onto themselves through a change service bound to the
        /// given transaction, so that transaction registers their current values. The same
        /// transaction is then passed to each sync-capable object enumerated from the report
        /// through the factory.
        /// </summary>
        void Xpf.Reports.UserDesigner.XRDiagram.Native.ISupportSyncProperties.Sync(ITransaction transaction)
        {
            MakeChanges(transaction, changes =>
            {
                changes.SetProperty(XRObject, XtraReportDiagramItem.nameofDataSource, XRObject.DataSource);
                changes.SetProperty(XRObject, XtraReportDiagramItem.nameofDataMember, XRObject.DataMember);
            });
            XRObject.EnumerateSupportSyncProperties(Factory).ForEach(x => x.Sync(transaction));
        }
        #endregion
        /// <summary>
        /// Held only while Initialize assigns DataBindingMode, so OnDataBindingModeChanged skips
        /// that assignment.
        /// </summary>
        private readonly Locker dataBindingModeLocker = new Locker();
        /// <summary>
        /// Set once by OnLayoutUpdated after the first layout pass following Initialize.
        /// </summary>
        internal bool LayoutIsLoaded;
        /// <summary>
        /// Exposes the base Items collection through the container interface.
        /// </summary>
        DiagramItemCollection IXRDiagramContainer.Items { get { return base.Items; } }
    }
}
