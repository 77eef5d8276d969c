/*
 * Edits the pivot grid layout on a detached working copy, Grid, and never on the report's own grid
 * directly. UpdatePivotGrid rebuilds that copy from the real grid whenever the page is selected, a
 * layout file is loaded or an XML data table is chosen. Apply (also run from the leave-page
 * prompt) syncs and copies it back. Save writes the copy to an XML file, Load restores a file into
 * the real grid, and XmlLoad reads sample data into a DataSet whose chosen table becomes the real
 * grid's data source. All dialogs and errors go through the three injected service delegates.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Data;
    using DevExpress.Xpf.Diagram;
    using DevExpress.XtraReports.UI;
    using System.Collections.ObjectModel;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Diagram.Printing.Native;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.Native;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.POCO;
    using DevExpress.XtraPivotGrid;
    using DevExpress.Utils;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraPivotGrid.Data;
    using System.IO;
    using DevExpress.Xpf.Diagram.Themes;
    using DevExpress.Xpf.Reports.UserDesigner.Reports;
    using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
    using DevExpress.Utils.Commands;
    using DevExpress.Xpf.Core.Commands;
    using DevExpress.Xpf.Editors;

    /// <summary>
    /// ViewModelSource generates a subclass in which the virtual properties raise change
    /// notifications and call matching On...Changed methods, public methods become commands, and
    /// CanApply gates the Apply command.
    /// </summary>
    [POCOViewModel]
    public class LayoutPageViewModel : PageViewModelBase {
        /// <summary>
        /// Use this factory, not the constructor, so the generated subclass with its notifications
        /// and commands is created.
        /// </summary>
        public static LayoutPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService, Action<Action<IMessageBoxService>> doWithMessageBoxService) {
            return ViewModelSource.Create(() => new LayoutPageViewModel(group, pivotGridDiagramItem, doWithOpenFileDialogService, doWithSaveFileDialogService, doWithMessageBoxService));
        }

        protected LayoutPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService, Action<Action<IMessageBoxService>> doWithMessageBoxService) : base(pivotGridDiagramItem, group, "Layout") {
            this.doWithOpenFileDialogService = doWithOpenFileDialogService;
            this.doWithSaveFileDialogService = doWithSaveFileDialogService;
            this.doWithMessageBoxService = doWithMessageBoxService;
            this.items = new ObservableCollection<string>();
        }

        /// <summary>
        /// Each delegate runs a callback against a dialog or message service supplied by the
        /// caller, so this view model never resolves those services itself.
        /// </summary>
        readonly Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService;
        readonly Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService;
        readonly Action<Action<IMessageBoxService>> doWithMessageBoxService;

        public override string Description { get { return "Modify the XRPivotGrid's layout (sorting settings, field arrangement) and click the Apply button to apply the modifications to the current XRPivotGrid. You can also save the layout to an XML file (this can be loaded and applied to other views at design time and runtime)."; } }

        /// <summary>
        /// Read only by Load and Save; Apply and UpdatePivotGrid always copy the full layout
        /// regardless of this flag.
        /// </summary>
        public virtual bool IncludeAppearance { get; set; }
        /// <summary>
        /// The copy the page edits; it is replaced by a new instance on every UpdatePivotGrid, so
        /// any edit that has not been applied is lost at that point.
        /// </summary>
        public virtual XRPivotGrid Grid { get; protected set; }
        public virtual String XmlFileName { get; protected set; }

        readonly ObservableCollection<string> items;
        public ObservableCollection<string> Items { get { return items; } }

        public virtual String SelectedItem { get; set; }
        /// <summary>
        /// Ignores selections made before an XML file has loaded and names that are not tables in
        /// it, including the null that XmlLoad assigns itself.
        /// </summary>
        protected void OnSelectedItemChanged() {
            if(String.IsNullOrEmpty(SelectedItem) || string.IsNullOrEmpty(XmlFileName) || xmlDataSet == null) return;
            if(!xmlDataSet.Tables.Contains(SelectedItem)) return;
            SetDataSource(xmlDataSet.Tables, SelectedItem);
            this.RaisePropertyChanged(x => x.XmlTableRowsCaption);
        }

        public virtual String XmlTableRowsCaption {
            get {
                // After loading a file with one eight-row table this yields "<path>: 8 Row(s)";
                // with no file and no rows it shows the placeholder.
                if(!String.IsNullOrEmpty(XmlFileName) || currentRowCount != 0)
                    return string.Format("{0}: {1} Row(s)", XmlFileName, currentRowCount);
                else
                    return "0 Rows loaded...";
            }
        }

        /// <summary>
        /// Set by XmlLoad and kept so that later table selections can switch the data source
        /// without rereading the file.
        /// </summary>
        DataSet xmlDataSet;
        int currentRowCount;

        public virtual bool ShowXmlTablesGroup { get; protected set; }

        public virtual bool HasLayoutChanges { get; set; }

        public void Load() {
            doWithOpenFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml|All files|*.*";
                if(dialog.ShowDialog()) {
                    var options = new PivotGridOptionsLayout();
                    options.StoreAppearance = IncludeAppearance;
                    options.Columns.StoreAppearance = IncludeAppearance;
                    // With both flags false, fields present in the file but absent from the grid
                    // are not added, and grid fields missing from the file are not removed.
                    options.Columns.RemoveOldColumns = false;
                    options.Columns.AddNewColumns = false;
                    try {
                        GetXRPivotGrid().RestoreLayoutCore((XmlXtraSerializer)GetXRPivotGrid().GetData().CreateXmlXtraSerializer(), dialog.GetFullFileName(), options);
                    } catch(Exception ex) {
                        doWithMessageBoxService(x => x.ShowMessage(ex.Message, "Error"));
                    }
                    // Runs even after a failed restore, so the working copy always mirrors
                    // whatever state the real grid ended in.
                    UpdatePivotGrid();
                }
            });
        }
        public void Save() {
            doWithSaveFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml";
                if(dialog.ShowDialog()) {
                    try {
                        var options = new PivotGridOptionsLayout();
                        options.StoreAppearance = IncludeAppearance;
                        options.Columns.StoreAppearance = IncludeAppearance;
                        var data = GetXRPivotGrid().GetData();
                        var serializer = data.CreateXmlXtraSerializer();
                        // Pending edits from the view are pushed into Grid first, so the file
                        // holds the current working layout rather than the last applied one.
                        this.GetService<IPivotGridEditService>().Do(x => x.SyncGrids());
                        serializer.SerializeObject(Grid, dialog.GetFullFileName(), data.AppName, options);
                    } catch(Exception ex) {
                        doWithMessageBoxService(x => x.ShowMessage(ex.Message, "Error"));
                    }
                }
            });
        }
        public void XmlLoad() {
            doWithOpenFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml";
                if(dialog.ShowDialog()) {
                    // Hidden while reading, so the table picker is not shown for a file that fails
                    // to load.
                    ShowXmlTablesGroup = false;
                    try {
                        xmlDataSet = new DataSet() { Locale = CultureInfo.InvariantCulture };
                        xmlDataSet.ReadXml(dialog.GetFullFileName());
                        items.Clear();
                        foreach(DataTable table in xmlDataSet.Tables)
                            items.Add(table.TableName);
                        // A single table is bound immediately; with zero or several tables nothing
                        // is bound and the row count becomes 0 until a table is picked.
                        SetDataSource(xmlDataSet.Tables, xmlDataSet.Tables.Count == 1 ? xmlDataSet.Tables[0].TableName : null);

                        ShowXmlTablesGroup = xmlDataSet.Tables.Count != 1;
                        // Clearing the selection lets a previously chosen name be picked again for
                        // the new file and trigger OnSelectedItemChanged.
                        SelectedItem = null;
                        XmlFileName = dialog.GetFullFileName();
                        this.RaisePropertyChanged(x => x.XmlTableRowsCaption);
                    } catch(Exception ex) {
                        doWithMessageBoxService(x => x.ShowMessage(ex.Message, "Error"));
                    }
                }
            });
        }

        public void Apply() {
            // Edits are synced into Grid before its layout is serialized onto the report's grid,
            // and HasLayoutChanges is then cleared, which disables the command.
            this.GetService<IPivotGridEditService>().Do(x => x.SyncGrids());
            AssignLayouts(Grid, GetXRPivotGrid());
            HasLayoutChanges = false;
        }
        protected bool CanApply() {
            return HasLayoutChanges;
        }

        protected override void OnIsSelectedChanging() {
            base.OnIsSelectedChanging();
            // IsSelected still holds its old value here, so the prompt only appears while the page
            // is being left, not when it is entered.
            if(!IsSelected) return;
            if(HasLayoutChanges) {
                doWithMessageBoxService(dialog => {
                    if(dialog.ShowMessage("The layout has been modified.\r\nDo you want to save the changes?", Header, MessageButton.YesNo, MessageIcon.Question) == MessageResult.Yes) {
                        Apply();
                    }
                    HasLayoutChanges = false;
                });
            }
        }
        protected override void OnIsSelectedChanged() {
            base.OnIsSelectedChanged();
            if(!IsSelected) return;
            UpdatePivotGrid();
        }

        void AssignLayouts(XRPivotGrid source, XRPivotGrid destination) {
            using(var stream = new MemoryStream()) {
                var data = source.GetData();
                var serializer = data.CreateXmlXtraSerializer();
                serializer.SerializeObject(source, stream, data.AppName, OptionsLayoutBase.FullLayout);
                // The stream must be rewound, otherwise deserialization would start reading at the
                // end of what was just written.
                stream.Seek(0, SeekOrigin.Begin);
                serializer.DeserializeObject(destination, stream, data.AppName, OptionsLayoutBase.FullLayout);
            }
        }

        void SetDataSource(DataTableCollection tables, string table) {
            // Computed before the early return, so passing no table name also resets the count
            // shown in XmlTableRowsCaption.
            currentRowCount = !string.IsNullOrEmpty(table) ? tables[table].DefaultView.Count : 0;
            if(string.IsNullOrEmpty(table))
                return;
            GetXRPivotGrid().DataSource = tables[table].DefaultView;
            UpdatePivotGrid();
        }
        void UpdatePivotGrid() {
            // A fresh grid receives the layout, OLAP connection string and data source of the real
            // grid, giving the page an independent copy.
            var grid = new XRPivotGrid();
            AssignLayouts(GetXRPivotGrid(), grid);
            grid.OLAPConnectionString = GetXRPivotGrid().OLAPConnectionString;
            grid.DataSource = GetXRPivotGrid().DataSource;
            this.Grid = grid;
        }
    }
}
