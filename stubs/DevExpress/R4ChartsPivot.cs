// Stand-in for DevExpress (pivot grid: the report pivot grid's field settings and options, its pivot data, and the
// WPF PivotGridControl the pivot grid designer edits a layout in), written from 002's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;

namespace DevExpress.XtraPivotGrid {
    [Flags]
    public enum PivotGridAllowedAreas { All = 0, RowArea = 1, ColumnArea = 2, FilterArea = 4, DataArea = 8 }
    public enum PivotGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, YearAge, MonthAge, WeekAge, DayAge, Alphabetical, Numeric, Hour, Custom, DayAgeHour, DateHour, DateHourMinute, DateHourMinuteSecond, DateMonthYear, DateQuarterYear }
    public enum PivotSortMode { Default, Value, DisplayText, Custom, Key, DimensionAttribute, None }
    public enum PivotSortOrder { Ascending, Descending }
    public enum PivotSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom, CountDistinct, Median, Mode }
    public enum PivotSummaryDisplayType { Default, AbsoluteVariation, PercentVariation, PercentOfColumn, PercentOfRow, PercentOfColumnGrandTotal, PercentOfRowGrandTotal, PercentOfGrandTotal, RankInColumnSmallestToLargest, RankInRowSmallestToLargest, RankInColumnLargestToSmallest, RankInRowLargestToSmallest, Index }
    public enum PivotTopValueType { Absolute, Percent, Sum }
    public enum PivotTotalsVisibility { AutomaticTotals, CustomTotals, None }
    public enum PivotOLAPFilterUsingWhereClause { SingleValuesOnly, Always, Never, Auto }
    public enum PivotTotalsLocation { Near, Far, Tree }
    public enum PivotDataArea { None, ColumnArea, RowArea }
    public enum DataFieldNaming { FieldName, Name }
    public enum AllowHideFieldsType { Never, Always, WhenCustomizationFormVisible }
    public enum PivotChartFieldValuesProvideMode { Default, DisplayText, Value }
    public enum CustomizationFormStyle { Simple, Excel2007 }
    public enum CustomizationFormLayout { StackedDefault, StackedSideBySide, TopPanelOnly, BottomPanelOnly2by2, BottomPanelOnly1by4 }

    // The report field's settings that the pivot grid designer copies to and from the WPF grid.
    public partial class PivotGridFieldBase {
        public int MinWidth { get; set; } = 20;
        public int Width { get; set; } = 100;
        public PivotGridAllowedAreas AllowedAreas { get; set; }
        public bool ExpandedInFieldsGroup { get; set; } = true;
        public string EmptyCellText { get; set; } = string.Empty;
        public string EmptyValueText { get; set; } = string.Empty;
        public string GrandTotalText { get; set; } = string.Empty;
        public PivotGroupInterval GroupInterval { get; set; }
        public int GroupIntervalNumericRange { get; set; } = 10;
        public bool RunningTotal { get; set; }
        public PivotSortMode SortMode { get; set; }
        public PivotSortOrder SortOrder { get; set; }
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public PivotSummaryDisplayType SummaryDisplayType { get; set; }
        public int TopValueCount { get; set; }
        public bool TopValueShowOthers { get; set; }
        public PivotTopValueType TopValueType { get; set; }
        public PivotTotalsVisibility TotalsVisibility { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; } = string.Empty;
        public string UnboundFieldName { get; set; } = string.Empty;
        public DefaultBoolean UseNativeFormat { get; set; } = DefaultBoolean.Default;
        public PivotGridFieldSortBySummaryInfo SortBySummaryInfo { get; } = new PivotGridFieldSortBySummaryInfo();
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo GrandTotalCellFormat { get; } = new FormatInfo();
        public FormatInfo TotalCellFormat { get; } = new FormatInfo();
        public FormatInfo TotalValueFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        // The group this field stands in; a group's Add sets it.
        public PivotGridGroup Group { get; internal set; }
        // The field's position inside its group.
        public int InnerGroupIndex { get { return Group == null ? -1 : Group.IndexOf(this); } }
        public void SetNameCore(string name) { Name = name; }
    }
    public partial class PivotGridFieldOptions {
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowFilter { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowDrag { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowExpand { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowSortBySummary { get; set; } = DefaultBoolean.Default;
        public bool ShowCustomTotals { get; set; } = true;
        public bool HideEmptyVariationItems { get; set; }
        public PivotOLAPFilterUsingWhereClause OLAPFilterUsingWhereClause { get; set; }
    }
    // The summary a field's values are sorted by.
    public class PivotGridFieldSortBySummaryInfo {
        public string FieldName { get; set; } = string.Empty;
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public PivotGridFieldBase Field { get; set; }
    }
    // Fields shown together (a hierarchy); adding a field ties it to the group.
    public class PivotGridGroup : IEnumerable<PivotGridFieldBase> {
        readonly List<PivotGridFieldBase> fields = new List<PivotGridFieldBase>();
        public int Count { get { return fields.Count; } }
        public void Add(PivotGridFieldBase field) {
            if(field.Group != null && field.Group != this)
                field.Group.fields.Remove(field);
            if(!fields.Contains(field))
                fields.Add(field);
            field.Group = this;
        }
        public int IndexOf(PivotGridFieldBase field) { return fields.IndexOf(field); }
        public IEnumerator<PivotGridFieldBase> GetEnumerator() { return fields.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    // The field list of a group.
    public class PivotGroupFields {
        readonly PivotGridGroup group;
        public PivotGroupFields(PivotGridGroup group) { this.group = group; }
        public void Add(PivotGridFieldBase field) { group.Add(field); }
    }

    public class PivotGridOptionsData {
        public bool AllowCrossGroupVariation { get; set; } = true;
        public bool CaseSensitive { get; set; } = true;
        public int DrillDownMaxRowCount { get; set; } = -1;
    }
    public class PivotGridOptionsCustomization {
        public CustomizationFormStyle CustomizationFormStyle { get; set; }
        public CustomizationFormLayout CustomizationFormLayout { get; set; }
        public bool DeferredUpdates { get; set; }
        public bool AllowPrefilter { get; set; } = true;
        public AllowHideFieldsType AllowHideFields { get; set; } = AllowHideFieldsType.WhenCustomizationFormVisible;
    }
    public class PivotGridOptionsDataField {
        public PivotDataArea Area { get; set; }
        public int AreaIndex { get; set; } = -1;
        public int RowHeaderWidth { get; set; } = 100;
        public string Caption { get; set; } = string.Empty;
        public DataFieldNaming FieldNaming { get; set; }
    }
    public class PivotGridOptionsChartDataSource {
        public bool ProvideDataByColumns { get; set; } = true;
        public PivotChartFieldValuesProvideMode FieldValuesProvideMode { get; set; }
        public bool SelectionOnly { get; set; } = true;
        public bool ProvideColumnTotals { get; set; }
        public bool ProvideColumnGrandTotals { get; set; }
        public bool ProvideColumnCustomTotals { get; set; }
        public bool ProvideRowTotals { get; set; }
        public bool ProvideRowGrandTotals { get; set; }
        public bool ProvideRowCustomTotals { get; set; }
        public Type ProvideColumnFieldValuesAsType { get; set; }
        public Type ProvideRowFieldValuesAsType { get; set; }
        public Type ProvideCellValuesAsType { get; set; }
    }
    public class PivotGridOptionsBehavior {
        public bool CopyToClipboardWithFieldValues { get; set; }
    }
    // What a saved pivot grid layout includes.
    public class PivotGridOptionsLayout : OptionsLayoutBase {
        public bool StoreAppearance { get; set; }
        public PivotGridOptionsLayoutColumns Columns { get; } = new PivotGridOptionsLayoutColumns();
    }
    public class PivotGridOptionsLayoutColumns {
        public bool StoreAppearance { get; set; }
        public bool RemoveOldColumns { get; set; } = true;
        public bool AddNewColumns { get; set; } = true;
    }
    public class PivotGridOptionsSelection {
        public bool CellSelection { get; set; } = true;
        public bool MultiSelect { get; set; } = true;
    }
}

namespace DevExpress.XtraPivotGrid {
    // A brick the designer draws for a pivot grid part; Value holds the field it stands for.
    public class DesignPivotBrick : DevExpress.XtraPrinting.Brick {
        // Drawn as the selected field, or as the field under the pointer.
        public bool IsSelected { get; private set; }
        public bool IsHot { get; private set; }
        public void MarkAsSelected() { IsSelected = true; }
        public void MarkAsHot() { IsHot = true; }
    }
}

namespace DevExpress.XtraPivotGrid.Data {
    // A control that owns pivot data.
    public interface IPivotGridDataContainer { }
    // The data a pivot grid builds its cells from: its owner's data source and selection options.
    public class PivotGridData {
        readonly DevExpress.XtraReports.UI.XRPivotGrid owner;
        public PivotGridData(DevExpress.XtraReports.UI.XRPivotGrid owner) { this.owner = owner; }
        public string AppName { get { return "XRPivotGrid"; } }
        public PivotGridOptionsSelection OptionsSelection { get; } = new PivotGridOptionsSelection();
        // The serializer that writes and reads the pivot grid's settings as XML.
        public DevExpress.Utils.Serializing.XtraSerializer CreateXmlXtraSerializer() { return new DevExpress.Utils.Serializing.XmlXtraSerializer(); }
        // The names of the fields (columns or item properties) of the owner's data source.
        public string[] GetFieldList() {
            if(owner.DataSource == null)
                return new string[0];
            return new DevExpress.Data.Browsing.DataContext().GetListItemProperties(owner.DataSource, owner.DataMember ?? string.Empty)
                .Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
        }
    }
}

namespace DevExpress.Data.PivotGrid {
    public interface IPivotGridDataContainerCore {
        PivotGridData Data { get; }
    }
}

namespace DevExpress.XtraReports.UI.PivotGrid {
    public partial class XRPivotGridOptionsView {
        public bool ShowColumnGrandTotals { get; set; } = true;
        public bool ShowColumnTotals { get; set; } = true;
        public bool ShowRowGrandTotals { get; set; } = true;
        public bool ShowRowTotals { get; set; } = true;
        public bool ShowCustomTotalsForSingleValues { get; set; }
        public bool ShowGrandTotalsForSingleValues { get; set; }
        public bool ShowTotalsForSingleValues { get; set; }
        public bool DrawFocusedCellRect { get; set; } = true;
        public PivotTotalsLocation ColumnTotalsLocation { get; set; } = PivotTotalsLocation.Far;
        public PivotTotalsLocation RowTotalsLocation { get; set; } = PivotTotalsLocation.Far;
        public int RowTreeWidth { get; set; } = 100;
        public int RowTreeOffset { get; set; } = 21;
    }
}

namespace DevExpress.XtraReports.UI {
    public partial class XRPivotGrid : IPivotGridDataContainer, DevExpress.Data.PivotGrid.IPivotGridDataContainerCore {
        PivotGridData data;
        public PivotGridOptionsData OptionsData { get; } = new PivotGridOptionsData();
        public PivotGridOptionsCustomization OptionsCustomization { get; } = new PivotGridOptionsCustomization();
        public PivotGridOptionsDataField OptionsDataField { get; } = new PivotGridOptionsDataField();
        public PivotGridOptionsChartDataSource OptionsChartDataSource { get; } = new PivotGridOptionsChartDataSource();
        public PivotGridOptionsBehavior OptionsBehavior { get; } = new PivotGridOptionsBehavior();
        // Reads a layout saved to a file into this pivot grid.
        public void RestoreLayoutCore(DevExpress.Utils.Serializing.XmlXtraSerializer serializer, string fileName, OptionsLayoutBase options) {
            serializer.DeserializeObject(this, fileName, ((DevExpress.Data.PivotGrid.IPivotGridDataContainerCore)this).Data.AppName, options);
        }
        PivotGridData DevExpress.Data.PivotGrid.IPivotGridDataContainerCore.Data { get { return data ?? (data = new PivotGridData(this)); } }
    }
}

namespace DevExpress.Xpf.PivotGrid {
    [Flags]
    public enum FieldAllowedAreas { All = 0, RowArea = 1, ColumnArea = 2, FilterArea = 4, DataArea = 8 }
    public enum FieldArea { RowArea, ColumnArea, FilterArea, DataArea }
    public enum FieldGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, YearAge, MonthAge, WeekAge, DayAge, Alphabetical, Numeric, Hour, Custom, DayAgeHour, DateHour, DateHourMinute, DateHourMinuteSecond, DateMonthYear, DateQuarterYear }
    public enum FieldSortMode { Default, Value, DisplayText, Custom, Key, DimensionAttribute, None }
    public enum FieldSortOrder { Ascending, Descending }
    public enum FieldSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom, CountDistinct, Median, Mode }
    public enum FieldSummaryDisplayType { Default, AbsoluteVariation, PercentVariation, PercentOfColumn, PercentOfRow, PercentOfColumnGrandTotal, PercentOfRowGrandTotal, PercentOfGrandTotal, RankInColumnSmallestToLargest, RankInRowSmallestToLargest, RankInColumnLargestToSmallest, RankInRowLargestToSmallest, Index }
    public enum FieldTopValueType { Absolute, Percent, Sum }
    public enum FieldTotalsVisibility { AutomaticTotals, CustomTotals, None }
    public enum FieldUnboundColumnType { Bound, String, Decimal, DateTime, Object }
    public enum FieldOLAPFilterUsingWhereClause { SingleValuesOnly, Always, Never, Auto }
    public enum FieldTotalsLocation { Near, Far, Tree }
    public enum DataFieldArea { None, ColumnArea, RowArea }
    public enum DataFieldNamingType { FieldName, Name }
    public enum FieldListAllowHideFields { Never, Always, WhenCustomizationFormVisible }
    public enum SelectMode { None, Single, Multiple }

    // A field of the WPF pivot grid.
    public class PivotGridField {
        public string Name { get; set; }
        public double MinWidth { get; set; }
        public double Width { get; set; }
        public FieldAllowedAreas AllowedAreas { get; set; }
        public FieldArea Area { get; set; }
        public int AreaIndex { get; set; } = -1;
        public string Caption { get; set; }
        /// <summary>
        /// This stub defaults to false, unlike DevExpress's PivotGridField, which defaults to true,
        /// as PivotGridFieldBase does in this stub.
        /// </summary>
        public bool ExpandedInFieldsGroup { get; set; }
        public string EmptyCellText { get; set; }
        public string EmptyValueText { get; set; }
        public string FieldName { get; set; }
        public string GrandTotalText { get; set; }
        public FieldGroupInterval GroupInterval { get; set; }
        /// <summary>
        /// The default range here is 0, unlike DevExpress's PivotGridField, which defaults to 10,
        /// as PivotGridFieldBase does in this stub.
        /// </summary>
        public int GroupIntervalNumericRange { get; set; }
        public bool RunningTotal { get; set; }
        public FieldSortMode SortMode { get; set; }
        public FieldSortOrder SortOrder { get; set; }
        /// <summary>
        /// Left at its default, this stub's WPF field summary type is Count, the first enum value,
        /// unlike DevExpress's PivotGridField, which defaults to Sum. Copying settings onto a new
        /// field therefore matters more here.
        /// </summary>
        public FieldSummaryType SummaryType { get; set; }
        public FieldSummaryDisplayType SummaryDisplayType { get; set; }
        public int TopValueCount { get; set; }
        public bool TopValueShowOthers { get; set; }
        public FieldTopValueType TopValueType { get; set; }
        public FieldTotalsVisibility TotalsVisibility { get; set; }
        public FieldUnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public string UnboundFieldName { get; set; }
        public bool? UseNativeFormat { get; set; }
        public bool Visible { get; set; } = true;
        public bool? AllowSort { get; set; }
        public bool? AllowFilter { get; set; }
        public bool? AllowDrag { get; set; }
        public bool? AllowExpand { get; set; }
        public bool? AllowSortBySummary { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowGrandTotal { get; set; } = true;
        public bool ShowTotals { get; set; } = true;
        public bool ShowValues { get; set; } = true;
        public bool ShowCustomTotals { get; set; } = true;
        public bool ShowSummaryTypeName { get; set; }
        public bool HideEmptyVariationItems { get; set; }
        public FieldOLAPFilterUsingWhereClause OlapFilterUsingWhereClause { get; set; }
        public string SortByFieldName { get; set; }
        public FieldSummaryType SortBySummaryType { get; set; }
        public PivotGridField SortByField { get; set; }
        public string CellFormat { get; set; }
        public string GrandTotalCellFormat { get; set; }
        public string TotalCellFormat { get; set; }
        public string TotalValueFormat { get; set; }
        public string ValueFormat { get; set; }
        public PivotGridGroup Group { get; set; }
        public int GroupIndex { get; set; } = -1;
    }
    public class PivotGridGroup : Collection<PivotGridField> { }
    public class PivotGridFieldCollection : Collection<PivotGridField> {
        public PivotGridField Add() { var field = new PivotGridField(); Add(field); return field; }
    }

    // The WPF pivot grid: its fields and the options the report's pivot grid shares.
    public class PivotGridControl : Control {
        public PivotGridFieldCollection Fields { get; } = new PivotGridFieldCollection();
        public string OlapConnectionString { get; set; }
        public string PrefilterCriteria { get; set; }
        public bool IsPrefilterEnabled { get; set; }
        public bool ShowDataHeaders { get; set; } = true;
        public bool AllowCrossGroupVariation { get; set; } = true;
        public bool GroupDataCaseSensitive { get; set; } = true;
        public int DrillDownMaxRowCount { get; set; } = -1;
        public CustomizationFormStyle FieldListStyle { get; set; }
        public CustomizationFormLayout FieldListLayout { get; set; }
        public bool DeferredUpdates { get; set; }
        public bool AllowPrefilter { get; set; } = true;
        public FieldListAllowHideFields AllowHideFields { get; set; }
        public bool DrawFocusedCellRect { get; set; } = true;
        public bool ShowColumnGrandTotals { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowColumnTotals { get; set; } = true;
        public bool ShowCustomTotalsForSingleValues { get; set; }
        public bool ShowFilterHeaders { get; set; } = true;
        public bool ShowGrandTotalsForSingleValues { get; set; }
        public bool ShowRowGrandTotals { get; set; } = true;
        public bool ShowRowHeaders { get; set; } = true;
        public bool ShowRowTotals { get; set; } = true;
        public bool ShowTotalsForSingleValues { get; set; }
        public FieldTotalsLocation ColumnTotalsLocation { get; set; }
        public FieldTotalsLocation RowTotalsLocation { get; set; }
        public int RowTreeWidth { get; set; }
        public int RowTreeOffset { get; set; }
        public DataFieldArea DataFieldArea { get; set; }
        public int DataFieldAreaIndex { get; set; } = -1;
        public double DataFieldWidth { get; set; }
        public string DataFieldCaption { get; set; }
        public DataFieldNamingType SummaryDataSourceFieldNaming { get; set; }
        public bool ChartProvideDataByColumns { get; set; } = true;
        public PivotChartFieldValuesProvideMode ChartFieldValuesProvideMode { get; set; }
        public bool ChartSelectionOnly { get; set; } = true;
        public bool ChartProvideColumnTotals { get; set; }
        public bool ChartProvideColumnGrandTotals { get; set; }
        public bool ChartProvideColumnCustomTotals { get; set; }
        public bool ChartProvideRowTotals { get; set; }
        public bool ChartProvideRowGrandTotals { get; set; }
        public bool ChartProvideRowCustomTotals { get; set; }
        public Type ChartProvideColumnFieldValuesAsType { get; set; }
        public Type ChartProvideRowFieldValuesAsType { get; set; }
        public Type ChartProvideCellValuesAsType { get; set; }
        public bool CopyToClipboardWithFieldValues { get; set; }
        public SelectMode SelectMode { get; set; } = SelectMode.Multiple;
    }

    // Conversions between the report pivot grid's enums and the WPF grid's: values pair by name.
    public static class PivotEnumConversions {
        static T Map<T>(Enum value) { return (T)Enum.Parse(typeof(T), value.ToString()); }
        public static FieldAllowedAreas ToFieldAllowedAreas(this PivotGridAllowedAreas v) { return Map<FieldAllowedAreas>(v); }
        public static PivotGridAllowedAreas ToPivotAllowedAreas(this FieldAllowedAreas v) { return Map<PivotGridAllowedAreas>(v); }
        public static FieldArea ToFieldArea(this PivotArea v) { return Map<FieldArea>(v); }
        public static PivotArea ToPivotArea(this FieldArea v) { return Map<PivotArea>(v); }
        public static FieldGroupInterval ToFieldGroupInterval(this PivotGroupInterval v) { return Map<FieldGroupInterval>(v); }
        public static PivotGroupInterval ToPivotGroupInterval(this FieldGroupInterval v) { return Map<PivotGroupInterval>(v); }
        public static FieldSortMode ToFieldSortMode(this PivotSortMode v) { return Map<FieldSortMode>(v); }
        public static PivotSortMode ToPivotSortMode(this FieldSortMode v) { return Map<PivotSortMode>(v); }
        public static FieldSortOrder ToFieldSortOrder(this PivotSortOrder v) { return Map<FieldSortOrder>(v); }
        public static PivotSortOrder ToPivotSortOrder(this FieldSortOrder v) { return Map<PivotSortOrder>(v); }
        public static FieldSummaryType ToFieldSummaryType(this PivotSummaryType v) { return Map<FieldSummaryType>(v); }
        public static PivotSummaryType ToPivotSummaryType(this FieldSummaryType v) { return Map<PivotSummaryType>(v); }
        public static FieldSummaryDisplayType ToFieldSummaryDisplayType(this PivotSummaryDisplayType v) { return Map<FieldSummaryDisplayType>(v); }
        public static PivotSummaryDisplayType ToPivotSummaryDisplayType(this FieldSummaryDisplayType v) { return Map<PivotSummaryDisplayType>(v); }
        public static FieldTopValueType ToFieldTopValueType(this PivotTopValueType v) { return Map<FieldTopValueType>(v); }
        public static PivotTopValueType ToPivotTopValueType(this FieldTopValueType v) { return Map<PivotTopValueType>(v); }
        public static FieldTotalsVisibility ToFieldTotalsVisibility(this PivotTotalsVisibility v) { return Map<FieldTotalsVisibility>(v); }
        public static PivotTotalsVisibility ToPivotTotalsVisibility(this FieldTotalsVisibility v) { return Map<PivotTotalsVisibility>(v); }
        public static FieldUnboundColumnType ToFieldUnboundColumnType(this DevExpress.Data.UnboundColumnType v) { return Map<FieldUnboundColumnType>(v); }
        public static DevExpress.Data.UnboundColumnType ToUnboundColumnType(this FieldUnboundColumnType v) { return Map<DevExpress.Data.UnboundColumnType>(v); }
        public static FieldOLAPFilterUsingWhereClause ToFieldOLAPFilterUsingWhereClause(this PivotOLAPFilterUsingWhereClause v) { return Map<FieldOLAPFilterUsingWhereClause>(v); }
        public static PivotOLAPFilterUsingWhereClause ToPivotOLAPFilterUsingWhereClause(this FieldOLAPFilterUsingWhereClause v) { return Map<PivotOLAPFilterUsingWhereClause>(v); }
        public static FieldTotalsLocation ToFieldTotalsLocationType(this PivotTotalsLocation v) { return Map<FieldTotalsLocation>(v); }
        public static PivotTotalsLocation ToPivotTotalsLocationType(this FieldTotalsLocation v) { return Map<PivotTotalsLocation>(v); }
        public static DataFieldArea ToDataFieldAreaType(this PivotDataArea v) { return Map<DataFieldArea>(v); }
        public static PivotDataArea ToPivotDataAreaType(this DataFieldArea v) { return Map<PivotDataArea>(v); }
        public static DataFieldNamingType ToSummaryDataSourceFieldNamingType(this DataFieldNaming v) { return Map<DataFieldNamingType>(v); }
        public static DataFieldNaming ToDataFieldNamingType(this DataFieldNamingType v) { return Map<DataFieldNaming>(v); }
        public static FieldListAllowHideFields ToAllowHideFieldsType(this AllowHideFieldsType v) { return Map<FieldListAllowHideFields>(v); }
        public static AllowHideFieldsType ToAllowHideFieldsType(this FieldListAllowHideFields v) { return Map<AllowHideFieldsType>(v); }
        public static PivotChartFieldValuesProvideMode ToCorePivotChartFieldValuesProvideMode(this PivotChartFieldValuesProvideMode v) { return v; }
        public static bool? ToNullableBoolean(this DefaultBoolean v) { return v == DefaultBoolean.Default ? (bool?)null : v == DefaultBoolean.True; }
        public static DefaultBoolean ToDefaultBoolean(this bool? v) { return v == null ? DefaultBoolean.Default : v.Value ? DefaultBoolean.True : DefaultBoolean.False; }
    }
}
