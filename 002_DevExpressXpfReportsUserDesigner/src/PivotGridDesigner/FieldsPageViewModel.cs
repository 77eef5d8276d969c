/*
 * Backs the pivot grid designer page that edits the pivot grid's field collection. Fields is the
 * diagram item's own Components collection, so every add, insert, remove, move or retrieve changes
 * the control's fields directly. FieldList holds the names read from the bound data source. It is
 * reloaded, and the diagram items are rebuilt, each time the page becomes selected. Each command
 * then sets SelectedItems, whose change handler re-raises EditableModel so the selection is pushed
 * into the diagram. Instances are made through Create so the generated POCO subclass supplies
 * property notifications and commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI.PivotGrid;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.XtraPivotGrid;
using DevExpress.Xpf.Diagram.Native;
using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    [POCOViewModel]
    public class FieldsPageViewModel : PageViewModelBase
    {
        /// <summary>
        /// Runs a given callback with a message box service; Retrieve uses it to ask for
        /// confirmation.
        /// </summary>
        readonly Action<Action<IMessageBoxService>> doWithMessageBoxService;
        public static FieldsPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IMessageBoxService>> doWithMessageBoxService)
        {
            return ViewModelSource.Create(() => new FieldsPageViewModel(group, pivotGridDiagramItem, doWithMessageBoxService));
        }
        protected FieldsPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IMessageBoxService>> doWithMessageBoxService) : base(pivotGridDiagramItem, group, "Fields")
        {
            this.doWithMessageBoxService = doWithMessageBoxService;
            this.FieldList = PivotGridHelper.GetData(GetXRPivotGrid()).GetFieldList();
            // Any change to the components collection re-raises the Fields property notification.
            Fields.CollectionChanged += (s, e) => this.RaisePropertyChanged(x => x.Fields);
        }
        public override string Description
        {
            get
            {
                return string.Format("You can add and delete PivotGrid fields and modify their settings. {0}", ShowFieldList ? "Select and drag field to the PivotGrid fields panel to create PivotGrid field." : string.Empty);
            }
        }
        public virtual bool ShowFieldList { get; set; }
        /// <summary>
        /// Description's text depends on ShowFieldList, so it is re-raised whenever that flag
        /// changes.
        /// </summary>
        protected void OnShowFieldListChanged()
        {
            this.RaisePropertyChanged(x => x.Description);
        }
        public virtual bool ShowFilters { get; set; }
        public virtual List<object> SelectedItems { get; set; }
        /// <summary>
        /// EditableModel is derived from SelectedItems, so it is re-raised on each new selection.
        /// </summary>
        protected void OnSelectedItemsChanged()
        {
            this.RaisePropertyChanged(x => x.EditableModel);
        }

        public string[] FieldList { get; private set; }
        public ObservableCollection<XRPivotGridFieldDiagramItem> Fields { get { return PivotGridDiagramItem.Components; } }
        public string FieldListCaption { get { return string.Format("Field List ({0})", (FieldList ?? new string[0]).Length); } }
        public string FieldsCaption { get { return string.Format("XRPivotGrid Fields ({0})", Fields.Count); } }
        public object EditableModel
        {
            // The getter has a side effect: it selects the chosen items in the diagram, then
            // returns the diagram's selection model. It returns null when nothing is selected.
            get
            {
                if (SelectedItems == null)
                    return null;
                GetDiagram().SelectItems(SelectedItems.Cast<DiagramItem>());
                return GetDiagram().SelectionModel;
            }
        }
        public void Add()
        {
            XRPivotGridField field = new XRPivotGridField();
            AddFieldToCollection(field);
            SetSelectedItems(Fields[Fields.Count - 1].Yield());
        }
        public void Insert()
        {
            // The new field goes before the topmost selected field. With selections at 2 and 4 the
            // index is 2, and the old item at 2 shifts to 3, which is then selected.
            int index = SelectedItems.Select(x => Fields.IndexOf(x)).Min();
            XRPivotGridField field = new XRPivotGridField();
            AddFieldToCollection(field, index);
            SetSelectedItems(Fields[index + 1].Yield());
        }
        protected bool CanInsert()
        {
            return SelectedItems != null && SelectedItems.Count > 0;
        }
        public void Remove()
        {
            // Indexes are sorted and removed from highest to lowest, so each removal keeps the
            // lower indexes valid. With selections at 1 and 3 in five fields, 3 goes first, then
            // 1.
            int[] indexes = SelectedItems.Select(x => Fields.IndexOf(x)).OrderBy(x => x).ToArray();
            // Selection is cleared first, so no removed item stays in SelectedItems.
            SetSelectedItems(null);
            int firstIndex = indexes[0];
            for (int i = indexes.Length - 1; i >= 0; i--)
                Fields.RemoveAt(indexes[i]);
            // The field now at the first removed index is selected; in the example above, that is
            // the old item 2, now at 1. If the removal reached the end, the last field is chosen
            // instead, or null when none is left.
            if (firstIndex < Fields.Count)
                SetSelectedItems(Fields.ElementAt(firstIndex).Yield());
            else
                SetSelectedItems(Fields.LastOrDefault().With(x => x.Yield()));
        }
        protected bool CanRemove()
        {
            return SelectedItems != null && SelectedItems.Count > 0;
        }
        public void Retrieve()
        {
            if (Fields.Any())
            {
                bool canRetrieve = false;
                // The callback shows the dialog and records only a Yes answer. Any other answer
                // leaves canRetrieve false, and the method returns without changes.
                doWithMessageBoxService(dialog =>
                {
                    if (dialog.ShowMessage("The collection will be cleared and then populated with entries, for each field in the bound data source.\r\nDo you wish to continue?", "Confirmation", MessageButton.YesNo, MessageIcon.Question) == MessageResult.Yes)
                        canRetrieve = true;
                        }
                );
                if (!canRetrieve) return;
            }
            // After the clear, one field per data source name is added in FieldList order, each
            // placed in the filter area.
            ClearFields();
            foreach (string field in FieldList)
                AddFieldToCollection(new XRPivotGridField(field, PivotArea.FilterArea));
            SetSelectedItems(Fields.FirstOrDefault().With(x => x.Yield()));
        }
        /// <summary>
        /// Retrieve is available only when the data source reported at least one field.
        /// </summary>
        protected bool CanRetrieve()
        {
            if (this.FieldList == null)
                return false;
            return this.FieldList.Length != 0;
        }
        public void MoveUp()
        {
            int index = Fields.IndexOf(SelectedItems.First());
            MoveField(index, index - 1);
        }
        /// <summary>
        /// Moving requires exactly one selected field that is not already first; CanMoveDown
        /// mirrors this for the last position.
        /// </summary>
        protected bool CanMoveUp()
        {
            return SelectedItems != null && !SelectedItems.Contains(Fields.FirstOrDefault()) && SelectedItems.Count == 1;
        }
        public void MoveDown()
        {
            int index = Fields.IndexOf(SelectedItems.First());
            MoveField(index, index + 1);
        }
        protected bool CanMoveDown()
        {
            return SelectedItems != null && !SelectedItems.Contains(Fields.LastOrDefault()) && SelectedItems.Count == 1;
        }
        public void AddField(DragEventArgs args)
        {
            int index = GetFieldsInsertIndex(args);
            string fieldName = args.Data.GetData(typeof(string)) as string;
            // Dropped fields default to the column area. In an OLAP source, names containing
            // [MEASURES] in any letter case go to the data area instead.
            PivotArea fieldArea = PivotArea.ColumnArea;
            if (PivotGridHelper.IsOLAPDataSource(GetXRPivotGrid()) && IsMeasureFieldName(fieldName))
                fieldArea = PivotArea.DataArea;
            XRPivotGridField field = new XRPivotGridField(fieldName, fieldArea);
            AddFieldToCollection(field, index);
            SetSelectedItems(Fields[index].Yield());
        }
        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();
            // Only becoming selected triggers the reload, so the page reflects the pivot grid's
            // current fields each time it is shown.
            if (!IsSelected)
                return;
            this.FieldList = PivotGridHelper.GetData(GetXRPivotGrid()).GetFieldList();
            ConfigureFieldDiagramItems();
        }

        bool IsMeasureFieldName(string fieldName)
        {
            return fieldName.ToUpper().Contains("[MEASURES]");
        }
        int GetFieldsInsertIndex(DragEventArgs args)
        {
            ListBoxEdit source = (ListBoxEdit)args.Source;
            // Hit-tests the drop point and walks up to the enclosing list item. A drop on empty
            // space appends at the end; otherwise the new field is inserted before the item under
            // the pointer.
            ListBoxEditItem listBoxItem = LayoutHelper.FindParentObject<ListBoxEditItem>(VisualTreeHelper.HitTest(source, args.GetPosition(source)).VisualHit);
            if (listBoxItem == null)
                return Fields.Count;
            return Fields.IndexOf(listBoxItem.Content);
        }
        void SetSelectedItems(IEnumerable<object> items)
        {
            // A null sequence stays null rather than becoming an empty list.
            SelectedItems = items.With(x => x.ToList());
        }
        void AddFieldToCollection(XRPivotGridField field, int? index = null)
        {
            // The name comes from the designer host so it is unique among the components. A null
            // index appends.
            field.SetNameCore(GetDesignerHost().CreateValidName(field));
            var item = (XRPivotGridFieldDiagramItem)GetDiagram().ItemFactory(field);
            item.SelectionLayer = EmptySelectionLayer.Instance;
            Fields.Insert(index ?? Fields.Count, item);
        }
        void ClearFields()
        {
            SetSelectedItems(null);
            Fields.Clear();
        }
        void MoveField(int oldIndex, int newIndex)
        {
            Fields.Move(oldIndex, newIndex);
        }
        void ConfigureFieldDiagramItems()
        {
            // Fields are copied before the pivot grid's collection is cleared, then a diagram item
            // is recreated for each one in the same order. Prefilter.Enabled is read before the
            // clear and written back at the end, so the flag stays as it was.
            List<XRPivotGridField> fields = GetXRPivotGrid().Fields.Cast<XRPivotGridField>().ToList();
            bool enabled = GetXRPivotGrid().Prefilter.Enabled;
            GetXRPivotGrid().Fields.Clear();
            ClearFields();
            foreach (XRPivotGridField field in fields)
            {
                var item = (XRPivotGridFieldDiagramItem)GetDiagram().ItemFactory(field);
                Fields.Add(item);
            }
            GetXRPivotGrid().Prefilter.Enabled = enabled;
        }
        DesignerHost GetDesignerHost()
        {
            return (DesignerHost)GetDiagram().RootItem.DesignerHost;
        }
    }
}
