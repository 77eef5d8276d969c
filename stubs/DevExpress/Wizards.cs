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
        public bool? Selected { get; set; }
    }
    public delegate void ItemUpdatedEventHandler(object sender, ItemUpdatedEventArgs e);
    public class ItemUpdatedEventArgs : EventArgs {
        public ItemUpdatedEventArgs(MultiQueryItem item) { Item = item; }
        public MultiQueryItem Item { get; private set; }
    }
    // Keeps a page's copy of the query list in the order of the view's list.
    public static class MultiQueryItemListExtensions {
        public static void AddNew(this IList<MultiQueryItem> items, MultiQueryItem item, IList<MultiQueryItem> source) {
            items.Insert(Math.Min(source.IndexOf(item), items.Count), item);
        }
        public static void RemoveExisting(this IList<MultiQueryItem> items, MultiQueryItem item) { items.Remove(item); }
        public static void Update(this IList<MultiQueryItem> items, MultiQueryItem item, IList<MultiQueryItem> source) {
            var index = source.IndexOf(item);
            if(index >= 0 && index < items.Count)
                items[index] = item;
        }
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
    public class XRDataComponentCreator : DevExpress.DataAccess.Wizard.DataComponentCreator { }
    public class XRDataSourceType : DevExpress.DataAccess.Wizard.Model.DataSourceType {
        public XRDataSourceType(string name) : base(name) { }
        public static readonly XRDataSourceType NoData = new XRDataSourceType("NoData");
    }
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
    public partial class MasterDetailQueryInfo {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.Presenters {
    public class ChooseReportTypePage<TModel> where TModel : ReportModel { }
    public partial class MasterDetailFieldModel {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public bool Checked { get; set; }
        public MasterDetailFieldModel Parent { get; set; }
        public ObservableCollection<MasterDetailFieldModel> Children { get; } = new ObservableCollection<MasterDetailFieldModel>();
    }
    public class FieldEventArgs : EventArgs {
        public FieldEventArgs(object field) { Field = field; }
        public object Field { get; private set; }
    }
    public class MasterDetailQueryModel {
        public bool CheckState { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.Builder {
    using DevExpress.XtraReports.UI;
    public interface IComponentFactory {
        IComponent Create(Type type);
    }
    // Builds a report from the wizard's model. The layout engine is not rebuilt: the report gets the hooks
    // for its type, a title in the report header when the model names one, and the bands every report needs.
    public class WizardReportBuilder {
        readonly Func<IComponentFactory> createComponentFactory;
        /// <summary>
        /// The designMode argument is dropped in this stub, so building works the same inside and
        /// outside a designer.
        /// </summary>
        public WizardReportBuilder(Func<IComponentFactory> createComponentFactory, bool designMode) { this.createComponentFactory = createComponentFactory; }
        protected IComponentFactory CreateComponentFactory() { return createComponentFactory(); }
        /// <summary>
        /// Build in this stub never calls the component factory or
        /// ReportLayoutBuilderBase.AddMissingBands, so a built report holds only the bands it
        /// already had plus the title header. A Label report returns before the title step, so it
        /// gets no header even when ReportTitle is set. An Empty report is left unchanged. The
        /// Before/After hooks have empty bodies here, so only subclasses add content, unlike the
        /// DevExpress builder, which lays out the chosen fields itself.
        /// </summary>
        public virtual void Build(XtraReport report, ReportModel model) {
            switch(model.ReportType) {
                case ReportType.Empty: return;
                case ReportType.Label: BeforeBuildLabelReport(report, model); AfterBuildLabelReport(report); return;
                case ReportType.Vertical: BeforeBuildVerticalReport(report, model); break;
                case ReportType.Template: BeforeBuildTemplateReport(report, model); break;
                default: BeforeBuildStandardReport(report, model); break;
            }
            if(!string.IsNullOrEmpty(model.ReportTitle)) {
                var header = new ReportHeaderBand();
                header.Controls.Add(new XRLabel { Name = "label1", Text = model.ReportTitle, HeightF = 25 });
                header.UpdateBounds();
                report.Bands.Add(header);
            }
        }
        protected virtual void BeforeBuildLabelReport(XtraReport report, ReportModel model) { }
        protected virtual void AfterBuildLabelReport(XtraReport report) { }
        protected virtual void BeforeBuildStandardReport(XtraReport report, ReportModel model) { }
        protected virtual void BeforeBuildVerticalReport(XtraReport report, ReportModel model) { }
        protected virtual void BeforeBuildTemplateReport(XtraReport report, ReportModel model) { }
    }
}

namespace DevExpress.XtraReports.Wizards.Native {
    using System.Linq;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Wizards.Builder;
    public class ReportComponentFactory {
        public ReportComponentFactory(XtraReport report, IComponentFactory factory) { Report = report; Factory = factory; }
        public XtraReport Report { get; private set; }
        public IComponentFactory Factory { get; private set; }
        public T Create<T>() where T : IComponent { return (T)Factory.Create(typeof(T)); }
    }
    public static class ReportLayoutBuilderBase {
        // Adds the margin bands and the detail band (vertical detail for a vertical report) a report lacks.
        public static void AddMissingBands(XtraReport report, ReportComponentFactory factory, bool isVerticalReport) {
            if(!report.Bands.Any(b => b is TopMarginBand))
                report.Bands.Add(factory.Create<TopMarginBand>());
            if(isVerticalReport ? !report.Bands.Any(b => b is VerticalDetailBand) : !report.Bands.Any(b => b is DetailBand))
                report.Bands.Add(isVerticalReport ? (Band)factory.Create<VerticalDetailBand>() : factory.Create<DetailBand>());
            if(!report.Bands.Any(b => b is BottomMarginBand))
                report.Bands.Add(factory.Create<BottomMarginBand>());
        }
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
    public partial class ColorScheme {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}

namespace DevExpress.XtraReports.Wizards.Templates {
    public class TemplateInfo {
        public string Name { get; set; }
        public Type ReportType { get; set; }
    }
    public partial class TemplateField {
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
        float PaperWidth { get; set; }
        float PaperHeight { get; set; }
        float LeftMargin { get; set; }
        float RightMargin { get; set; }
        float TopMargin { get; set; }
        float BottomMargin { get; set; }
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
