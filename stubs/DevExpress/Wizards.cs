// Stand-in for the DevExpress report wizard model and its page views (XtraReports.Wizards.*), and the data
// access wizard types the report wizard pages use, written from 002's ReportWizard pages. The views are the
// contracts the wizard's presenters drive; the types are the plain data the pages show.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.DataAccess.Native.Sql.MasterDetail;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.XtraReports.Wizards.ColorSchemes;
using DevExpress.XtraReports.Wizards.Presenters;
using DevExpress.XtraReports.Wizards.Templates;
using DevExpress.XtraReports.Wizards.Labels;

namespace DevExpress.Data {
    public interface IDisplayNameProvider {
        string GetDataSourceDisplayName();
        string GetFieldDisplayName(string[] fieldAccessors);
    }
}

namespace DevExpress.Data.XtraReports.DataProviders {
    public class ColumnInfo {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Type TypeSpecifics { get; set; }
    }
    public class TableInfo {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace DevExpress.DataAccess.Native.Sql.MasterDetail {
    public abstract class MasterDetailRunnerBase { }
}

namespace DevExpress.DataAccess.Wizard.Views {
    public class MultiQueryItem {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public bool Checked { get; set; }
    }
    public delegate void ItemUpdatedEventHandler(object sender, ItemUpdatedEventArgs e);
    public class ItemUpdatedEventArgs : EventArgs {
        public ItemUpdatedEventArgs(int id) { Id = id; }
        public int Id { get; private set; }
    }
    public interface IMultiQueryConfigurePageView {
        BindingList<MultiQueryItem> Items { get; set; }
        MultiQueryItem GetFocusedItem();
        MasterDetailRunnerBase CreateMasterDetailRunner();
        void SetEditRelationEnabled(bool enabled);
        event EventHandler AddQuery;
        event EventHandler ConfigureQuery;
        event EventHandler DeleteQuery;
        event EventHandler EditRelations;
        event EventHandler ListStateUpdated;
        event ItemUpdatedEventHandler ExpandNode;
        event ItemUpdatedEventHandler ItemUpdated;
    }
    public interface IMasterDetailDialogAccessor { }
    public interface IQueryBuilderDialogAccessor { }
    public interface IMessageBoxAccessor { }
}

namespace DevExpress.DataAccess.Wizard.Services {
    public interface ICustomQueryValidator {
        bool Validate(DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase connectionParameters, string sql, ref string message);
    }
}

namespace DevExpress.XtraReports.Wizards {
    public enum TemplateValueType { Percentage, Fixed }
    public enum TemplateValueRange { Item, Total }
    public enum ReportStyleId { Bold, Casual, Compact, Corporate, Formal }
    public enum ReportLayout { Columnar, Tabular, Justified, Outline1, Outline2, AlignLeft1, AlignLeft2, Stepped, Block }
    public enum SummaryFunc { Sum, Avg, Min, Max, Count }
    public enum MarginSide { Left, Right, Top, Bottom }
    public class MarginChangedEventArgs : EventArgs {
        public MarginChangedEventArgs(MarginSide side) { Side = side; }
        public MarginSide Side { get; private set; }
    }
    public class GroupingLevelInfo {
        public ColumnInfo[] Columns { get; set; }
        public string DisplayName { get; set; }
    }
    public class ColumnInfoSummaryOptions {
        public ColumnInfo ColumnInfo { get; set; }
    }
    public class ColumnSummaries {
        public ColumnInfo Column { get; set; }
        public List<SummaryFunc> SummaryFunctions { get; } = new List<SummaryFunc>();
    }
    public class ColumnSummariesSet : Collection<ColumnSummaries> { }
    public class GraphicsUnitInfo {
        public System.Drawing.GraphicsUnit Unit { get; set; }
        public string DisplayName { get; set; }
    }
    public class PaperKindViewInfo {
        public int Id { get; set; }
        public string DisplayName { get; set; }
    }
    public class MasterDetailQueryInfo {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.Presenters {
    public class MasterDetailFieldModel {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public bool Checked { get; set; }
        public MasterDetailFieldModel Parent { get; set; }
        public ObservableCollection<MasterDetailFieldModel> Children { get; } = new ObservableCollection<MasterDetailFieldModel>();
    }
    public class MasterDetailQueryModel {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.Presenters.Native {
    static class NamespaceHolder { }
}

namespace DevExpress.XtraReports.Wizards.Labels {
    public class PaperKindData {
        public PaperKind PaperKind { get; set; }
        public System.Drawing.SizeF Size { get; set; }
    }
    public class LabelProduct {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    public class LabelDetails {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.ColorSchemes {
    public class ColorScheme {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.Templates {
    public class TemplateInfo {
        public string Name { get; set; }
        public Type ReportType { get; set; }
    }
    public class TemplateField {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
    public class TemplateFieldInfo {
        public TemplateField Field { get; set; }
        public bool IsRequired { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.Views {
    public interface IChooseReportTypePageView {
        ReportType ReportType { get; set; }
        event EventHandler ReportTypeChanged;
    }
    public interface IChooseReportStylePageView {
        ReportStyleId ReportStyleId { get; set; }
    }
    public interface IChooseReportLayoutPageView {
        bool IsGroupedReport { get; set; }
    }
    public interface IChooseReportColorSchemePageView {
        event EventHandler ColorSchemeChanged;
    }
    public interface IChooseReportTemplatePageView {
        Type TemplateReportType { get; set; }
        void FillTemplates(IEnumerable<TemplateInfo> templates);
    }
    public interface IChooseSummaryOptionsPageView {
        void FillSummaryOptions(ColumnInfoSummaryOptions[] summaryOptions);
        void ShowWaitIndicator(bool show);
    }
    public interface IConfigureReportPageSettingsPageView {
        void Initialize(IEnumerable<PaperSize> paperSizes, IEnumerable<GraphicsUnitInfo> units);
        void RefreshViewer();
        void SetDisplayFormat(string mask, string formatString);
        event EventHandler OrientationChanged;
        event EventHandler PaperKindChanged;
        event EventHandler PaperSizeChanged;
        event EventHandler UnitChanged;
        event EventHandler<MarginChangedEventArgs> MarginChanged;
    }
    public interface ICustomizeLabelPageView {
        int SelectedPaperKindId { get; set; }
        void FillPageSizeList(IEnumerable<PaperKindViewInfo> paperKinds);
        event EventHandler LabelInformationChanged;
        event EventHandler SelectedPaperKindChanged;
        event EventHandler UnitChanged;
    }
    public interface IAddGroupingLevelPageView {
        ColumnInfo[] GetActiveAvailableColumns();
        GroupingLevelInfo GetActiveGroupingLevel();
        void FillAvailableColumns(ColumnInfo[] columns);
        void FillGroupingLevels(GroupingLevelInfo[] groupingLevels);
        void SetActiveGroupingLevel(GroupingLevelInfo groupingLevel);
        void EnableAddGroupingLevelButton(bool enable);
        void EnableCombineGroupingLevelButton(bool enable);
        void EnableGroupingLevelDown(bool enable);
        void EnableGroupingLevelUp(bool enable);
        void EnableRemoveGroupingLevelButton(bool enable);
        void ShowWaitIndicator(bool show);
        event EventHandler ActiveAvailableColumnsChanged;
        event EventHandler ActiveGroupingLevelChanged;
        event EventHandler AddGroupingLevelClicked;
        event EventHandler CombineGroupingLevelClicked;
        event EventHandler GroupingLevelDownClicked;
        event EventHandler GroupingLevelUpClicked;
        event EventHandler RemoveGroupingLevelClicked;
    }
    public interface IMasterDetailAddGroupingLevelPageView : IAddGroupingLevelPageView {
        void Initialize(IEnumerable<MasterDetailQueryInfo> queries);
        event EventHandler SelectedQueryChanged;
    }
    public interface IMasterDetailChooseSummaryOptionsPageView {
        void Initialize(IEnumerable<MasterDetailQueryInfo> queries);
        void FillColumnSummaries(ColumnSummariesSet summaries);
        void SetAvailableColumns(ColumnInfo[] columns);
        event EventHandler ColumnSummariesChanged;
        event EventHandler SelectedQueryChanged;
    }
    public interface IMasterDetailSelectDataMembersPageView {
        void Initialize(IEnumerable<MasterDetailQueryModel> queriesModel, ObservableCollection<MasterDetailFieldModel> fieldsModel, bool singleDataMemberOnly);
        event EventHandler Changed;
    }
    public interface IMultiQuerySelectFieldsPageView {
        void FillTables(TableInfo[] tables);
        void FillColumns(ColumnInfo[] columns);
        string[] GetSelectedColumns();
        void SetSelectedColumns(string[] columns);
        event EventHandler ActiveTableChanged;
    }
    public interface ISelectColumnsPageView {
        ColumnInfo[] GetActiveAvailableColumns();
        ColumnInfo[] GetActiveSelectedColumns();
        void FillAvailableColumns(ColumnInfo[] columns);
        void FillSelectedColumns(ColumnInfo[] columns);
        void EnableAddAllColumnsButton(bool enable);
        void EnableAddColumnsButton(bool enable);
        void EnableRemoveAllColumnsButton(bool enable);
        void EnableRemoveColumnsButton(bool enable);
        void ShowWaitIndicator(bool show);
        event EventHandler ActiveColumnsChanged;
        event EventHandler AddAllColumnsClicked;
        event EventHandler AddColumnsClicked;
        event EventHandler RemoveAllColumnsClicked;
        event EventHandler RemoveColumnsClicked;
    }
    public interface ISelectLabelTypePageView {
        void FillLabelDetails(IEnumerable<LabelDetails> details);
        void FillLabelProducts(IEnumerable<LabelProduct> products);
        void UpdateLabelInformation();
        event EventHandler SelectedLabelProductChanged;
        event EventHandler SelectedLabelProductDetailsChanged;
    }
    public interface ISelectReportTemplateDataMemberPageView {
        void Initialize(IEnumerable<MasterDetailFieldModel> dataModel);
        void SetTemplateFieldInfo(IEnumerable<TemplateFieldInfo> templateFieldInfo);
    }
    public interface ISetReportTitlePageView { }
    public interface ISpecifyReportTemplateOptionsPageView { }
    public interface IMapReportTemplateFieldsPageView { }
    public interface IConfigureReportTemplateQueryPageView { }
}
