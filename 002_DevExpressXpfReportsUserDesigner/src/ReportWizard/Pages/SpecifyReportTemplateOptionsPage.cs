/*
 * Provides view models for two report-wizard steps, plus a small event helper. The
 * template-options page holds currency, discount and tax settings: the wizard fills its choice
 * lists and editor settings through the Fill and Update methods, and a change to a tracked option
 * is reported through Changed with the property's name. The grouping page turns button clicks into
 * events that the wizard subscribes to through the view interface. The wizard in turn enables or
 * disables each command and pushes the column and grouping-level lists back. Both pages rely on
 * the POCO proxy calling their On…Changed methods when a virtual property changes.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
    using DevExpress.XtraReports.Wizards;
    using DevExpress.XtraReports.Wizards.Views;

    [POCOViewModel]
    public class SpecifyReportTemplateOptionsPage : WizardPageBase, ISpecifyReportTemplateOptionsPageView, IReportWizardPage {
        IEnumerable<FieldListNodeBase> nodes;

        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_SpecifyReportTemplateOptions_Description.GetString(); }
        }

        public event PropertyChangedEventHandler Changed;
        /// <summary>
        /// Turns a property-access lambda into that property's name with ExpressionHelper. For
        /// example, x =&gt; x.TaxValue gives "TaxValue", and Changed is raised with that name.
        /// Nothing happens when no handler is attached.
        /// </summary>
        void RaiseChanged<T, TProperty>(Expression<Func<T, TProperty>> expression) {
            if(Changed != null) {
                Changed(this, new PropertyChangedEventArgs(ExpressionHelper.GetPropertyName(expression)));
            }
        }

        /// <summary>
        /// Set only by SetDataSource. SetProperty raises property-change notification for Nodes, so
        /// a bound field tree picks up the new nodes.
        /// </summary>
        public IEnumerable<FieldListNodeBase> Nodes {
            get { return nodes; }
            private set { SetProperty(ref nodes, value, () => Nodes); }
        }

        public void SetDataSource(object dataSource, string dataSourceName, string dataMember) {
            // Yield wraps the single data source object in a one-element sequence. It is handed
            // over as a factory, so the node builder reads it when it builds the tree.
            Nodes = FieldListDataSource.GetDataSourceNodes(null, null, () => dataSource.Yield());
        }

        public virtual int CurrencyFormat { get; set; }

        /// <summary>
        /// The POCO proxy calls each On…Changed method after its virtual property changes, and
        /// these methods forward the change to Changed listeners. Properties with no such method,
        /// such as AllowTaxEditing or the mask and format properties, are never reported through
        /// Changed.
        /// </summary>
        protected void OnCurrencyFormatChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.CurrencyFormat);
        }

        public virtual string CurrencySymbol { get; set; }

        protected void OnCurrencySymbolChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.CurrencySymbol);
        }

        public virtual object DiscountValue { get; set; }

        protected void OnDiscountValueChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.DiscountValue);
        }

        public virtual TemplateValueType DiscountValueType { get; set; }

        protected void OnDiscountValueTypeChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.DiscountValueType);
        }

        public virtual object TaxValue { get; set; }

        protected void OnTaxValueChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.TaxValue);
        }

        public virtual TemplateValueType TaxValueType { get; set; }

        protected void OnTaxValueTypeChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.TaxValueType);
        }

        public virtual bool TaxInclusive { get; set; }

        protected void OnTaxInclusiveChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.TaxInclusive);
        }

        public virtual ICollection AvailableDiscountValueTypes { get; set; }
        /// <summary>
        /// Each Fill method replaces the whole choice list instead of editing it. The virtual
        /// setter lets the proxy notify bindings of the new list, but these lists do not go through
        /// Changed.
        /// </summary>
        public void FillAvailableDiscountValueTypes(ICollection discountValueTypes) {
            AvailableDiscountValueTypes = discountValueTypes;
        }

        public virtual ICollection AvailableTaxValueTypes { get; set; }
        public void FillAvailableTaxValueTypes(ICollection taxValueTypes) {
            AvailableTaxValueTypes = taxValueTypes;
        }

        public virtual ICollection CurrencyFormats { get; set; }
        public void FillCurrencyFormats(ICollection currencyFormats) {
            CurrencyFormats = currencyFormats;
        }

        public virtual ICollection CurrencySymbols { get; set; }
        public void FillCurrencySymbols(ICollection currencySymbols) {
            CurrencySymbols = currencySymbols;
        }

        public virtual TemplateValueRange DiscountValueRange { get; set; }

        protected void OnDiscountValueRangeChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.DiscountValueRange);
        }

        public virtual TemplateValueRange TaxValueRange { get; set; }

        protected void OnTaxValueRangeChanged() {
            RaiseChanged((SpecifyReportTemplateOptionsPage x) => x.TaxValueRange);
        }

        public virtual bool AllowTaxEditing { get; set; }

        public virtual bool AllowDiscountEditing { get; set; }

        public virtual string DiscountValueMask { get; set; }
        public virtual bool DiscountValueIsNumeric { get; set; }
        public virtual string DiscountValueDisplayFormat { get; set; }

        /// <summary>
        /// Stores the mask and numeric flag and derives the display format from the current
        /// DiscountValue. The format is computed only here, so a later change of DiscountValue
        /// keeps the old format until this method runs again.
        /// </summary>
        public void UpdateDiscountEditorProperties(bool isNumeric, string mask) {
            DiscountValueMask = mask;
            DiscountValueIsNumeric = isNumeric;
            DiscountValueDisplayFormat = GetDisplayFormat(isNumeric, DiscountValue);
        }

        public virtual string TaxValueMask { get; set; }
        public virtual bool TaxValueIsNumeric { get; set; }
        public virtual string TaxValueDisplayFormat { get; set; }

        /// <summary>
        /// Works like UpdateDiscountEditorProperties, but for the tax editor, with the format
        /// derived from the current TaxValue.
        /// </summary>
        public void UpdateTaxEditorProperties(bool isNumeric, string mask) {
            TaxValueMask = mask;
            TaxValueIsNumeric = isNumeric;
            TaxValueDisplayFormat = GetDisplayFormat(isNumeric, TaxValue);
        }
        /// <summary>
        /// Only a non-numeric, non-null value gets the bracketed format. For example, isNumeric
        /// false with value "Gift" gives "[{0}]", and string.Format("[{0}]", "Gift") yields
        /// "[Gift]". A numeric editor or a null value gives an empty string.
        /// </summary>
        string GetDisplayFormat(bool isNumeric, object value) {
            if (!isNumeric && value != null) return "[{0}]";
            return string.Empty;
        }
    }

    [POCOViewModel]
    public class AddGroupingLevelPage : WizardPageBase, IAddGroupingLevelPageView, IReportWizardPage {
        /// <summary>
        /// Enablement flags, written only through the Enable methods and read by the matching Can
        /// methods. All five start false, so each command stays disabled until the wizard enables
        /// it.
        /// </summary>
        bool canAddLevel;
        bool canCombineLevel;
        bool canMoveDown;
        bool canMoveUp;
        bool canRemove;

        /// <summary>
        /// Private backing fields for the interface's events; the explicit add and remove accessors
        /// below route subscriptions here.
        /// </summary>
        event EventHandler activeGroupingLevelChanged;
        event EventHandler activeAvailableColumnsChanged;
        event EventHandler addGroupingLevelClicked;
        event EventHandler combineGroupingLevelClicked;
        event EventHandler groupingLevelDownClicked;
        event EventHandler groupingLevelUpClicked;
        event EventHandler removeGroupingLevelClicked;

        event EventHandler IAddGroupingLevelPageView.ActiveAvailableColumnsChanged {
            add { activeAvailableColumnsChanged += value; }
            remove { activeAvailableColumnsChanged -= value; }
        }
        event EventHandler IAddGroupingLevelPageView.ActiveGroupingLevelChanged {
            add { activeGroupingLevelChanged += value; }
            remove { activeGroupingLevelChanged -= value; }
        }
        event EventHandler IAddGroupingLevelPageView.AddGroupingLevelClicked {
            add { addGroupingLevelClicked += value; }
            remove { addGroupingLevelClicked -= value; }
        }
        event EventHandler IAddGroupingLevelPageView.CombineGroupingLevelClicked {
            add { combineGroupingLevelClicked += value; }
            remove { combineGroupingLevelClicked -= value; }
        }
        event EventHandler IAddGroupingLevelPageView.GroupingLevelDownClicked {
            add { groupingLevelDownClicked += value; }
            remove { groupingLevelDownClicked -= value; }
        }
        event EventHandler IAddGroupingLevelPageView.GroupingLevelUpClicked {
            add { groupingLevelUpClicked += value; }
            remove { groupingLevelUpClicked -= value; }
        }
        event EventHandler IAddGroupingLevelPageView.RemoveGroupingLevelClicked {
            add { removeGroupingLevelClicked += value; }
            remove { removeGroupingLevelClicked -= value; }
        }
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_AddGroupingLevel.GetString(); }
        }
        
        /// <summary>
        /// Replaced as a whole collection by FillAvailableColumns, not edited in place.
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<DevExpress.Data.XtraReports.DataProviders.ColumnInfo> AvailableColumns { get; protected set; }
        public virtual IEnumerable<DevExpress.Data.XtraReports.DataProviders.ColumnInfo> SelectedColumns { get; set; }
        public virtual System.Collections.ObjectModel.ObservableCollection<GroupingLevelInfo> Groups { get; protected set; }
        public virtual GroupingLevelInfo SelectedGroup { get; set; }

        /// <summary>
        /// Under POCOViewModel, each public void method becomes a command whose CanExecute is the
        /// matching Can method. Executing a command only raises its click event, and the
        /// subscribing wizard makes the actual change.
        /// </summary>
        public void AddLevel() {
            addGroupingLevelClicked.Raise(this);
        }
        public bool CanAddLevel() {
            return canAddLevel;
        }
        public void CombineLevel() {
            combineGroupingLevelClicked.Raise(this);
        }
        public bool CanCombineLevel() {
            return canCombineLevel;
        }
        public void MoveDown() {
            groupingLevelDownClicked.Raise(this);
        }
        public bool CanMoveDown() {
            return canMoveDown;
        }
        public void MoveUp() {
            groupingLevelUpClicked.Raise(this);
        }
        public bool CanMoveUp() {
            return canMoveUp;
        }
        public void RemoveLevel() {
            removeGroupingLevelClicked.Raise(this);
        }
        public bool CanRemoveLevel() {
            return canRemove;
        }
        /// <summary>
        /// Runs after SelectedGroup changes, including when the wizard changes it through
        /// SetActiveGroupingLevel, which therefore also raises ActiveGroupingLevelChanged.
        /// </summary>
        protected void OnSelectedGroupChanged() {
            activeGroupingLevelChanged.Raise(this);
        }
        protected void OnSelectedColumnsChanged() {
            activeAvailableColumnsChanged.Raise(this);
        }

        void IAddGroupingLevelPageView.FillAvailableColumns(DevExpress.Data.XtraReports.DataProviders.ColumnInfo[] columns) {
            AvailableColumns = new System.Collections.ObjectModel.ObservableCollection<DevExpress.Data.XtraReports.DataProviders.ColumnInfo>(columns);
        }

        void IAddGroupingLevelPageView.FillGroupingLevels(GroupingLevelInfo[] groupingLevels) {
            Groups = new System.Collections.ObjectModel.ObservableCollection<GroupingLevelInfo>(groupingLevels);
        }
        DevExpress.Data.XtraReports.DataProviders.ColumnInfo[] IAddGroupingLevelPageView.GetActiveAvailableColumns() {
            // A null SelectedColumns yields an empty array rather than null. Return applies the
            // mapping to a non-null value and calls the fallback otherwise.
            return SelectedColumns.Return(x => x.ToArray(), () => new DevExpress.Data.XtraReports.DataProviders.ColumnInfo[0]);
        }

        GroupingLevelInfo IAddGroupingLevelPageView.GetActiveGroupingLevel() {
            return SelectedGroup;
        }

        void IAddGroupingLevelPageView.SetActiveGroupingLevel(GroupingLevelInfo groupingLevel) {
            SelectedGroup = groupingLevel;
        }

        void IAddGroupingLevelPageView.ShowWaitIndicator(bool show) {
        }

        /// <summary>
        /// After the flag is stored, RaiseCanExecuteChanged makes bound controls re-query
        /// CanAddLevel; without it, a button keeps its old enabled state. The other four Enable
        /// methods follow the same pattern.
        /// </summary>
        void IAddGroupingLevelPageView.EnableAddGroupingLevelButton(bool enable) {
            canAddLevel = enable;
            RaiseCanExecuteChanged(() => AddLevel());
        }

        void IAddGroupingLevelPageView.EnableCombineGroupingLevelButton(bool enable) {
            canCombineLevel = enable;
            RaiseCanExecuteChanged(() => CombineLevel());
        }

        void IAddGroupingLevelPageView.EnableGroupingLevelDown(bool enable) {
            canMoveDown = enable;
            RaiseCanExecuteChanged(() => MoveDown());
        }

        void IAddGroupingLevelPageView.EnableGroupingLevelUp(bool enable) {
            canMoveUp = enable;
            RaiseCanExecuteChanged(() => MoveUp());
        }

        void IAddGroupingLevelPageView.EnableRemoveGroupingLevelButton(bool enable) {
            canRemove = enable;
            RaiseCanExecuteChanged(() => RemoveLevel());
        }
    }

    static class EventExtensions {
        /// <summary>
        /// Passes EventArgs.Empty with the given sender. Do skips a null delegate, so raising an
        /// event with no subscribers is a no-op.
        /// </summary>
        public static void Raise(this EventHandler raisedEvent, object sender) {
            raisedEvent.Do(x => x(sender, EventArgs.Empty));
        }
    }
}
