/*
 * Copies pivot grid layouts between a report's XRPivotGrid and a WPF PivotGridControl in both
 * directions, and clones one XRPivotGrid into another. Each layout load first copies the field
 * list through a private CopyFields overload, then copies grid-wide view, data, customization,
 * chart and behavior options one property at a time, converting enumerations with To... extension
 * helpers. Field copying runs in two passes: the first copies per-field settings and fills a
 * dictionary from source field to target field, and the second uses that map to rebuild group
 * membership and sort-by-summary field links. Those links point at other fields, so they can only
 * be resolved once every target field exists. Selection settings are mapped between the report's
 * two OptionsSelection flags and the grid's single SelectMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI.PivotGrid;
using System.IO;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.UserDesigner.PivotGrid;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPivotGrid.Localization;
using DevExpress.Xpf.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    /// <summary>
    /// Static extension helpers whose two layout loads mirror each other, so a change to one
    /// direction usually needs the matching change in the other.
    /// </summary>
    public static class PivotGridHelper {
        /// <summary>
        /// Treats the grid as OLAP-bound whenever the connection string is neither null nor empty;
        /// a string of only spaces still counts as set.
        /// </summary>
        public static bool IsOLAPDataSource(this XRPivotGrid pivotGrid) {
            return !String.IsNullOrEmpty(pivotGrid.OLAPConnectionString);
        }
        /// <summary>
        /// Reaches the pivot data object by casting the report grid to IPivotGridDataContainer and
        /// then to the core container interface, whose Data property holds the settings that the
        /// selection and serialization code below work on.
        /// </summary>
        public static PivotGridData GetData(this XRPivotGrid pivotGrid) {
            return ((DevExpress.Data.PivotGrid.IPivotGridDataContainerCore)(IPivotGridDataContainer)pivotGrid).Data;
        }
        /// <summary>
        /// Clones source into dest by serializing source to XML in memory and reading that XML back
        /// into dest, using the source's serializer and AppName for both steps.
        /// </summary>
        public static void Copy(XRPivotGrid source, XRPivotGrid dest) {
            using(MemoryStream stream = new MemoryStream()) {
                var serializer = source.GetData().CreateXmlXtraSerializer();
                var appName = source.GetData().AppName;
                serializer.SerializeObject((object)source, stream, appName);
                // The stream must be rewound to its start after writing, or deserialization would
                // begin reading at the end of the data.
                stream.Position = 0;
                serializer.DeserializeObject((object)dest, stream, appName);
            }
            // DataSource is assigned by reference after deserialization, so both grids end up
            // sharing the same data source object.
            dest.DataSource = source.DataSource;
        }
        /// <summary>
        /// Loads a report grid's layout into the WPF control: the fields are rebuilt first, then
        /// grid-level options are copied over the control's current values.
        /// </summary>
        [CLSCompliant(false)]
        public static void LoadLayoutFromXRPivotGrid(this PivotGridControl pivotGridControl, XRPivotGrid xrPivotGrid) {
            CopyFields(xrPivotGrid, pivotGridControl);
            pivotGridControl.OlapConnectionString = (string)xrPivotGrid.OLAPConnectionString;
            pivotGridControl.PrefilterCriteria = xrPivotGrid.Prefilter.Criteria;
            pivotGridControl.IsPrefilterEnabled = xrPivotGrid.Prefilter.Enabled;
            pivotGridControl.ShowDataHeaders = xrPivotGrid.OptionsView.ShowDataHeaders;
            pivotGridControl.AllowCrossGroupVariation = xrPivotGrid.OptionsData.AllowCrossGroupVariation;
            pivotGridControl.GroupDataCaseSensitive = xrPivotGrid.OptionsData.CaseSensitive;
            pivotGridControl.DrillDownMaxRowCount = xrPivotGrid.OptionsData.DrillDownMaxRowCount;
            pivotGridControl.FieldListStyle = xrPivotGrid.OptionsCustomization.CustomizationFormStyle;
            pivotGridControl.FieldListLayout = xrPivotGrid.OptionsCustomization.CustomizationFormLayout;
            pivotGridControl.DeferredUpdates = xrPivotGrid.OptionsCustomization.DeferredUpdates;
            pivotGridControl.AllowPrefilter = xrPivotGrid.OptionsCustomization.AllowPrefilter;
            // Enumeration-typed options go through To... conversion helpers because the report and
            // WPF grids use different enum types for the same setting.
            pivotGridControl.AllowHideFields = xrPivotGrid.OptionsCustomization.AllowHideFields.ToAllowHideFieldsType();
            pivotGridControl.DrawFocusedCellRect = xrPivotGrid.OptionsView.DrawFocusedCellRect;
            pivotGridControl.ShowColumnGrandTotals = xrPivotGrid.OptionsView.ShowColumnGrandTotals;
            pivotGridControl.ShowColumnHeaders = xrPivotGrid.OptionsView.ShowColumnHeaders;
            pivotGridControl.ShowColumnTotals = xrPivotGrid.OptionsView.ShowColumnTotals;
            pivotGridControl.ShowCustomTotalsForSingleValues = xrPivotGrid.OptionsView.ShowCustomTotalsForSingleValues;
            pivotGridControl.ShowDataHeaders = xrPivotGrid.OptionsView.ShowDataHeaders;
            pivotGridControl.ShowFilterHeaders = xrPivotGrid.OptionsView.ShowFilterHeaders;
            pivotGridControl.ShowGrandTotalsForSingleValues = xrPivotGrid.OptionsView.ShowGrandTotalsForSingleValues;
            pivotGridControl.ShowRowGrandTotals = xrPivotGrid.OptionsView.ShowRowGrandTotals;
            pivotGridControl.ShowRowHeaders = xrPivotGrid.OptionsView.ShowRowHeaders;
            pivotGridControl.ShowRowTotals = xrPivotGrid.OptionsView.ShowRowTotals;
            pivotGridControl.ShowTotalsForSingleValues = xrPivotGrid.OptionsView.ShowTotalsForSingleValues;
            pivotGridControl.ColumnTotalsLocation = xrPivotGrid.OptionsView.ColumnTotalsLocation.ToFieldTotalsLocationType();
            pivotGridControl.RowTotalsLocation = xrPivotGrid.OptionsView.RowTotalsLocation.ToFieldTotalsLocationType();
            pivotGridControl.RowTreeWidth = xrPivotGrid.OptionsView.RowTreeWidth;
            pivotGridControl.RowTreeOffset = xrPivotGrid.OptionsView.RowTreeOffset;
            pivotGridControl.DataFieldArea = xrPivotGrid.OptionsDataField.Area.ToDataFieldAreaType();
            pivotGridControl.DataFieldAreaIndex = xrPivotGrid.OptionsDataField.AreaIndex;
            pivotGridControl.DataFieldWidth = xrPivotGrid.OptionsDataField.RowHeaderWidth;
            pivotGridControl.DataFieldCaption = xrPivotGrid.OptionsDataField.Caption;
            pivotGridControl.SummaryDataSourceFieldNaming = xrPivotGrid.OptionsDataField.FieldNaming.ToSummaryDataSourceFieldNamingType();
            pivotGridControl.ChartProvideDataByColumns = xrPivotGrid.OptionsChartDataSource.ProvideDataByColumns;
            pivotGridControl.ChartFieldValuesProvideMode = xrPivotGrid.OptionsChartDataSource.FieldValuesProvideMode;
            pivotGridControl.ChartSelectionOnly = xrPivotGrid.OptionsChartDataSource.SelectionOnly;
            pivotGridControl.ChartProvideColumnTotals = xrPivotGrid.OptionsChartDataSource.ProvideColumnTotals;
            pivotGridControl.ChartProvideColumnGrandTotals = xrPivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals;
            pivotGridControl.ChartProvideColumnCustomTotals = xrPivotGrid.OptionsChartDataSource.ProvideColumnCustomTotals;
            pivotGridControl.ChartProvideRowTotals = xrPivotGrid.OptionsChartDataSource.ProvideRowTotals;
            pivotGridControl.ChartProvideRowGrandTotals = xrPivotGrid.OptionsChartDataSource.ProvideRowGrandTotals;
            pivotGridControl.ChartProvideRowCustomTotals = xrPivotGrid.OptionsChartDataSource.ProvideRowCustomTotals;
            pivotGridControl.ChartProvideColumnFieldValuesAsType = xrPivotGrid.OptionsChartDataSource.ProvideColumnFieldValuesAsType;
            pivotGridControl.ChartProvideRowFieldValuesAsType = xrPivotGrid.OptionsChartDataSource.ProvideRowFieldValuesAsType;
            pivotGridControl.ChartProvideCellValuesAsType = xrPivotGrid.OptionsChartDataSource.ProvideCellValuesAsType;
            pivotGridControl.CopyToClipboardWithFieldValues = xrPivotGrid.OptionsBehavior.CopyToClipboardWithFieldValues;
            // Two report flags collapse into one mode: CellSelection off gives None whatever
            // MultiSelect holds; CellSelection on with MultiSelect on gives Multiple;
            // CellSelection on with MultiSelect off gives Single.
            if(!xrPivotGrid.GetData().OptionsSelection.CellSelection)
                pivotGridControl.SelectMode = DevExpress.Xpf.PivotGrid.SelectMode.None;
            else if(xrPivotGrid.GetData().OptionsSelection.MultiSelect)
                pivotGridControl.SelectMode = DevExpress.Xpf.PivotGrid.SelectMode.Multiple;
            else
                pivotGridControl.SelectMode = DevExpress.Xpf.PivotGrid.SelectMode.Single;
        }

        /// <summary>
        /// Writes the WPF control's layout back into the report grid. Fields are matched to
        /// existing report fields by name rather than rebuilt, and grid-level options are then
        /// copied over.
        /// </summary>
        [CLSCompliant(false)]
        public static void LoadLayoutFromPivotGridControl(this XRPivotGrid xrPivotGrid, PivotGridControl pivotGridControl) {
            CopyFields(pivotGridControl, xrPivotGrid);
            xrPivotGrid.OLAPConnectionString = pivotGridControl.OlapConnectionString;
            xrPivotGrid.Prefilter.Criteria = pivotGridControl.PrefilterCriteria;
            xrPivotGrid.Prefilter.Enabled = pivotGridControl.IsPrefilterEnabled;
            xrPivotGrid.OptionsView.ShowDataHeaders = pivotGridControl.ShowDataHeaders;
            xrPivotGrid.OptionsData.AllowCrossGroupVariation = pivotGridControl.AllowCrossGroupVariation;
            xrPivotGrid.OptionsData.CaseSensitive = pivotGridControl.GroupDataCaseSensitive;
            xrPivotGrid.OptionsData.DrillDownMaxRowCount = pivotGridControl.DrillDownMaxRowCount;
            xrPivotGrid.OptionsCustomization.CustomizationFormStyle = pivotGridControl.FieldListStyle;
            xrPivotGrid.OptionsCustomization.CustomizationFormLayout = pivotGridControl.FieldListLayout;
            xrPivotGrid.OptionsCustomization.DeferredUpdates = pivotGridControl.DeferredUpdates;
            xrPivotGrid.OptionsCustomization.AllowPrefilter = pivotGridControl.AllowPrefilter;
            xrPivotGrid.OptionsCustomization.AllowHideFields = pivotGridControl.AllowHideFields.ToAllowHideFieldsType();
            xrPivotGrid.OptionsView.DrawFocusedCellRect = pivotGridControl.DrawFocusedCellRect;
            xrPivotGrid.OptionsView.ShowColumnGrandTotals = pivotGridControl.ShowColumnGrandTotals;
            xrPivotGrid.OptionsView.ShowColumnHeaders = pivotGridControl.ShowColumnHeaders;
            xrPivotGrid.OptionsView.ShowColumnTotals = pivotGridControl.ShowColumnTotals;
            xrPivotGrid.OptionsView.ShowCustomTotalsForSingleValues = pivotGridControl.ShowCustomTotalsForSingleValues;
            xrPivotGrid.OptionsView.ShowDataHeaders = pivotGridControl.ShowDataHeaders;
            xrPivotGrid.OptionsView.ShowFilterHeaders = pivotGridControl.ShowFilterHeaders;
            xrPivotGrid.OptionsView.ShowGrandTotalsForSingleValues = pivotGridControl.ShowGrandTotalsForSingleValues;
            xrPivotGrid.OptionsView.ShowRowGrandTotals = pivotGridControl.ShowRowGrandTotals;
            xrPivotGrid.OptionsView.ShowRowHeaders = pivotGridControl.ShowRowHeaders;
            xrPivotGrid.OptionsView.ShowRowTotals = pivotGridControl.ShowRowTotals;
            xrPivotGrid.OptionsView.ShowTotalsForSingleValues = pivotGridControl.ShowTotalsForSingleValues;
            xrPivotGrid.OptionsView.ColumnTotalsLocation = pivotGridControl.ColumnTotalsLocation.ToPivotTotalsLocationType();
            xrPivotGrid.OptionsView.RowTotalsLocation = pivotGridControl.RowTotalsLocation.ToPivotTotalsLocationType();
            xrPivotGrid.OptionsView.RowTreeWidth = pivotGridControl.RowTreeWidth;
            xrPivotGrid.OptionsView.RowTreeOffset = pivotGridControl.RowTreeOffset;
            xrPivotGrid.OptionsDataField.Area = pivotGridControl.DataFieldArea.ToPivotDataAreaType();
            xrPivotGrid.OptionsDataField.AreaIndex = pivotGridControl.DataFieldAreaIndex;
            // The explicit int cast drops any fractional part of the grid's width, so a width of
            // 120.7 is stored as 120.
            xrPivotGrid.OptionsDataField.RowHeaderWidth = (int)pivotGridControl.DataFieldWidth;
            xrPivotGrid.OptionsDataField.Caption = pivotGridControl.DataFieldCaption;
            xrPivotGrid.OptionsDataField.FieldNaming = pivotGridControl.SummaryDataSourceFieldNaming.ToDataFieldNamingType();
            xrPivotGrid.OptionsChartDataSource.ProvideDataByColumns = pivotGridControl.ChartProvideDataByColumns;
            xrPivotGrid.OptionsChartDataSource.FieldValuesProvideMode = pivotGridControl.ChartFieldValuesProvideMode.ToCorePivotChartFieldValuesProvideMode();
            xrPivotGrid.OptionsChartDataSource.SelectionOnly = pivotGridControl.ChartSelectionOnly;
            xrPivotGrid.OptionsChartDataSource.ProvideColumnTotals = pivotGridControl.ChartProvideColumnTotals;
            xrPivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals = pivotGridControl.ChartProvideColumnGrandTotals;
            xrPivotGrid.OptionsChartDataSource.ProvideColumnCustomTotals = pivotGridControl.ChartProvideColumnCustomTotals;
            xrPivotGrid.OptionsChartDataSource.ProvideRowTotals = pivotGridControl.ChartProvideRowTotals;
            xrPivotGrid.OptionsChartDataSource.ProvideRowGrandTotals = pivotGridControl.ChartProvideRowGrandTotals;
            xrPivotGrid.OptionsChartDataSource.ProvideRowCustomTotals = pivotGridControl.ChartProvideRowCustomTotals;
            xrPivotGrid.OptionsChartDataSource.ProvideColumnFieldValuesAsType = pivotGridControl.ChartProvideColumnFieldValuesAsType;
            xrPivotGrid.OptionsChartDataSource.ProvideRowFieldValuesAsType = pivotGridControl.ChartProvideRowFieldValuesAsType;
            xrPivotGrid.OptionsChartDataSource.ProvideCellValuesAsType = pivotGridControl.ChartProvideCellValuesAsType;
            xrPivotGrid.OptionsBehavior.CopyToClipboardWithFieldValues = pivotGridControl.CopyToClipboardWithFieldValues;
            // The grid's selection mode is written back to the report's OptionsSelection flags
            // held in its pivot data, as the load above reads them: Multiple and Single both turn
            // cell selection on and set MultiSelect to match.
            if (pivotGridControl.SelectMode == DevExpress.Xpf.PivotGrid.SelectMode.None)
                xrPivotGrid.GetData().OptionsSelection.CellSelection = false;
            else if (pivotGridControl.SelectMode == DevExpress.Xpf.PivotGrid.SelectMode.Multiple) {
                // The None branch above clears only CellSelection and leaves the stored
                // MultiSelect untouched, so a report with CellSelection off and MultiSelect on
                // reads back as None and is written back with MultiSelect still on.
                xrPivotGrid.GetData().OptionsSelection.CellSelection = true;
                xrPivotGrid.GetData().OptionsSelection.MultiSelect = true;
            } else {
                xrPivotGrid.GetData().OptionsSelection.CellSelection = true;
                xrPivotGrid.GetData().OptionsSelection.MultiSelect = false;
            }
        }
        /// <summary>
        /// Replaces every field of the WPF control with one new field per report field, in the same
        /// order. The map d, from report field to new grid field, lets the second pass turn
        /// references between report fields into references between grid fields. Each element of
        /// source.Fields is cast to XRPivotGridField by the foreach, so any other element type
        /// throws InvalidCastException.
        /// </summary>
        private static void CopyFields(XRPivotGrid source, PivotGridControl dest) {
            Dictionary<PivotGridFieldBase, PivotGridField> d = new Dictionary<PivotGridFieldBase, PivotGridField>();
            // Clearing first makes dest.Fields line up index for index with source.Fields as the
            // loop appends, which the second pass relies on.
            dest.Fields.Clear();
            foreach(XRPivotGridField field in source.Fields) {
                PivotGridField instance = dest.Fields.Add();
                d.Add(field, instance);
                instance.Name = field.Name;
                instance.MinWidth = field.MinWidth;
                instance.Width = field.Width;
                // Enumeration and DefaultBoolean settings pass through conversion helpers, and the
                // report's format info objects contribute only their FormatString.
                instance.AllowedAreas = field.AllowedAreas.ToFieldAllowedAreas();
                instance.Area = field.Area.ToFieldArea();
                instance.AreaIndex = field.AreaIndex;
                instance.Caption = field.Caption;
                instance.ExpandedInFieldsGroup = field.ExpandedInFieldsGroup;
                instance.EmptyCellText = field.EmptyCellText;
                instance.EmptyValueText = field.EmptyValueText;
                instance.FieldName = field.FieldName;
                instance.GrandTotalText = field.GrandTotalText;
                instance.GroupInterval = field.GroupInterval.ToFieldGroupInterval();
                instance.GroupIntervalNumericRange = field.GroupIntervalNumericRange;
                instance.RunningTotal = field.RunningTotal;
                instance.SortMode = field.SortMode.ToFieldSortMode();
                instance.SortOrder = field.SortOrder.ToFieldSortOrder();
                instance.SummaryType = field.SummaryType.ToFieldSummaryType();
                instance.SummaryDisplayType = field.SummaryDisplayType.ToFieldSummaryDisplayType();
                instance.TopValueCount = field.TopValueCount;
                instance.TopValueShowOthers = field.TopValueShowOthers;
                instance.TopValueType = field.TopValueType.ToFieldTopValueType();
                instance.TotalsVisibility = field.TotalsVisibility.ToFieldTotalsVisibility();
                instance.UnboundType = field.UnboundType.ToFieldUnboundColumnType();
                instance.UnboundExpression = field.UnboundExpression;
                instance.UnboundFieldName = field.UnboundFieldName;
                instance.UseNativeFormat = field.UseNativeFormat.ToNullableBoolean();
                instance.Visible = field.Visible;
                instance.AllowSort = field.Options.AllowSort.ToNullableBoolean();
                instance.AllowFilter = field.Options.AllowFilter.ToNullableBoolean();
                instance.AllowDrag = field.Options.AllowDrag.ToNullableBoolean();
                instance.AllowExpand = field.Options.AllowExpand.ToNullableBoolean();
                instance.AllowSortBySummary = field.Options.AllowSortBySummary.ToNullableBoolean();
                instance.ShowInCustomizationForm = field.Options.ShowInCustomizationForm;
                instance.ShowGrandTotal = field.Options.ShowGrandTotal;
                instance.ShowTotals = field.Options.ShowTotals;
                instance.ShowValues = field.Options.ShowValues;
                instance.ShowCustomTotals = field.Options.ShowCustomTotals;
                instance.ShowSummaryTypeName = field.Options.ShowSummaryTypeName;
                instance.HideEmptyVariationItems = field.Options.HideEmptyVariationItems;
                instance.OlapFilterUsingWhereClause = field.Options.OLAPFilterUsingWhereClause.ToFieldOLAPFilterUsingWhereClause();
                // Only the sort-by-summary field name and summary type are copied here; the link
                // to the field object is set in the second pass once all grid fields exist.
                instance.SortByFieldName = field.SortBySummaryInfo.FieldName;
                instance.SortBySummaryType = field.SortBySummaryInfo.SummaryType.ToFieldSummaryType();
                instance.CellFormat = field.CellFormat.FormatString;
                instance.GrandTotalCellFormat = field.GrandTotalCellFormat.FormatString;
                instance.TotalCellFormat = field.TotalCellFormat.FormatString;
                instance.TotalValueFormat = field.TotalValueFormat.FormatString;
                instance.ValueFormat = field.ValueFormat.FormatString;
            }
            // Second pass: index i reaches the grid field created for report field i, because dest
            // was cleared and filled in source order above.
            for(int  i = 0; i<source.Fields.Count; i++) {
                XRPivotGridField xrField = source.Fields[i];
                PivotGridField pivotField = dest.Fields[i];
                if(xrField.Group != null) {
                    // An existing group on the grid field is reused; otherwise a new WPF group is
                    // created before members are added.
                    if(pivotField.Group == null)
                        pivotField.Group = new DevExpress.Xpf.PivotGrid.PivotGridGroup();
                    foreach(XRPivotGridField f in xrField.Group) {
                        // Group members that are not fields of this report grid have no entry in
                        // the map and are skipped, so the grid group holds only copied fields.
                        if(d.ContainsKey(f))
                            pivotField.Group.Add(d[f]);
                    }
                    // The grid field's GroupIndex is taken from the report field's
                    // InnerGroupIndex.
                    pivotField.GroupIndex = xrField.InnerGroupIndex;
                }
                // The sort-by-summary field reference is translated through the map; when it
                // points at a field outside this grid, SortByField stays unset and only the name
                // copied earlier remains.
                if(xrField.SortBySummaryInfo.Field != null) {
                    if(d.ContainsKey(xrField.SortBySummaryInfo.Field))
                        pivotField.SortByField = d[xrField.SortBySummaryInfo.Field];
                }
            }
        }
        /// <summary>
        /// Updates the report's fields from the grid's fields without adding or removing any. Each
        /// grid field is paired with the first report field of the same Name; grid fields with no
        /// such report field are ignored, and report fields with no grid counterpart keep their
        /// settings.
        /// </summary>
        private static void CopyFields(PivotGridControl source, XRPivotGrid dest) {
            Dictionary<PivotGridField, PivotGridFieldBase> d = new Dictionary<PivotGridField, PivotGridFieldBase>();
            foreach(PivotGridField field in source.Fields) {
                // If two grid fields share a name, both resolve to the same report field and the
                // later one's settings overwrite the earlier one's. The Cast throws if a report
                // field is not an XRPivotGridField.
                XRPivotGridField instance = dest.Fields.Cast<XRPivotGridField>().FirstOrDefault(a => a.Name == field.Name);
                if(instance != null) {
                    d.Add(field, instance);
                    instance.Name = field.Name;
                    // The int casts drop any fractional part of the grid's widths, so a width of
                    // 80.9 becomes 80.
                    instance.MinWidth = (int)field.MinWidth;
                    instance.Width = (int)field.Width;
                    instance.AllowedAreas = field.AllowedAreas.ToPivotAllowedAreas();
                    instance.Area = field.Area.ToPivotArea();
                    instance.AreaIndex = field.AreaIndex;
                    instance.Caption = field.Caption;
                    instance.ExpandedInFieldsGroup = field.ExpandedInFieldsGroup;
                    instance.EmptyCellText = field.EmptyCellText;
                    instance.EmptyValueText = field.EmptyValueText;
                    instance.FieldName = field.FieldName;
                    instance.GrandTotalText = field.GrandTotalText;
                    instance.GroupInterval = field.GroupInterval.ToPivotGroupInterval();
                    instance.GroupIntervalNumericRange = field.GroupIntervalNumericRange;
                    instance.RunningTotal = field.RunningTotal;
                    instance.SortMode = field.SortMode.ToPivotSortMode();
                    instance.SortOrder = field.SortOrder.ToPivotSortOrder();
                    instance.SummaryType = field.SummaryType.ToPivotSummaryType();
                    instance.SummaryDisplayType = field.SummaryDisplayType.ToPivotSummaryDisplayType();
                    instance.TopValueCount = field.TopValueCount;
                    instance.TopValueShowOthers = field.TopValueShowOthers;
                    instance.TopValueType = field.TopValueType.ToPivotTopValueType();
                    instance.TotalsVisibility = field.TotalsVisibility.ToPivotTotalsVisibility();
                    instance.UnboundType = field.UnboundType.ToUnboundColumnType();
                    instance.UnboundExpression = field.UnboundExpression;
                    instance.UnboundFieldName = field.UnboundFieldName;
                    instance.UseNativeFormat = field.UseNativeFormat.ToDefaultBoolean();
                    instance.Visible = field.Visible;
                    instance.Options.AllowSort = field.AllowSort.ToDefaultBoolean();
                    instance.Options.AllowFilter = field.AllowFilter.ToDefaultBoolean();
                    instance.Options.AllowDrag = field.AllowDrag.ToDefaultBoolean();
                    instance.Options.AllowExpand = field.AllowExpand.ToDefaultBoolean();
                    instance.Options.AllowSortBySummary = field.AllowSortBySummary.ToDefaultBoolean();
                    instance.Options.ShowInCustomizationForm = field.ShowInCustomizationForm;
                    instance.Options.ShowGrandTotal = field.ShowGrandTotal;
                    instance.Options.ShowTotals = field.ShowTotals;
                    instance.Options.ShowValues = field.ShowValues;
                    instance.Options.ShowCustomTotals = field.ShowCustomTotals;
                    instance.Options.ShowSummaryTypeName = field.ShowSummaryTypeName;
                    instance.Options.HideEmptyVariationItems = field.HideEmptyVariationItems;
                    instance.Options.OLAPFilterUsingWhereClause = field.OlapFilterUsingWhereClause.ToPivotOLAPFilterUsingWhereClause();
                    // Only the sort-by-summary name and summary type are set here; the field
                    // reference is resolved in the second pass through the map.
                    instance.SortBySummaryInfo.FieldName = field.SortByFieldName;
                    instance.SortBySummaryInfo.SummaryType = field.SortBySummaryType.ToPivotSummaryType();
                    instance.CellFormat.FormatString = field.CellFormat;
                    instance.GrandTotalCellFormat.FormatString = field.GrandTotalCellFormat;
                    instance.TotalCellFormat.FormatString = field.TotalCellFormat;
                    instance.TotalValueFormat.FormatString = field.TotalValueFormat;
                    instance.ValueFormat.FormatString = field.ValueFormat;
                }
            }
            // This second pass pairs each grid field with its matched report field through the
            // map. It runs after all matched fields have been copied and entered in the map.
            for(int i = 0; i < source.Fields.Count; i++) {
                PivotGridField pivotField = source.Fields[i];
                // Grid fields that matched no report field have no map entry, so their groups and
                // sort links are not carried over.
                if(!d.ContainsKey(pivotField))
                    continue;
                XRPivotGridField xrField = (XRPivotGridField)d[pivotField];
                if(pivotField.Group != null) {
                    // When the report field has no group yet, a new report group is created
                    // through a PivotGroupFields list that receives this field; the loop below
                    // then adds members through xrField.Group.
                    if(xrField.Group == null) {
                        var list = new PivotGroupFields(new DevExpress.XtraPivotGrid.PivotGridGroup());
                        list.Add(xrField);
                    }
                    foreach(PivotGridField f in pivotField.Group) {
                        // Only group members that matched a report field are added; unmatched grid
                        // fields are left out of the report group.
                        if(d.ContainsKey(f))
                            xrField.Group.Add(d[f]);
                    }
                }
                // The sort-by-summary link is set only when its target grid field matched a report
                // field; otherwise the report keeps its previous Field reference alongside the
                // name copied above.
                if(pivotField.SortByField != null) {
                    if(d.ContainsKey(pivotField.SortByField))
                        xrField.SortBySummaryInfo.Field = d[pivotField.SortByField];
                }
            }
        }
    }
}
