// Stand-in for DevExpress (Editors part: DevExpress.Xpf.Editors, Xpf.Grid/TreeList, Xpf.PropertyGrid, Xpf.Bars),
// written from 002's calls. Plain WPF controls with the members the designer's editors, wizard pages and
// behaviours use; editing state (edit value, popups, tree nodes, grid rows) is kept, nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors {
    /// <summary>
    /// Plain WPF controls and event-argument classes give the editor, grid, tree-list, bar, ribbon
    /// and property-grid types their public members, keeping all state in dependency and CLR
    /// properties. A change to a BaseEdit's EditValue runs through one callback in a fixed order:
    /// validation first, then the lazily created edit strategy's EditValueChanged and
    /// RaiseValueChangedEvents hooks, then the public EditValueChanged event. The strategy's
    /// SyncWithValue converts a property value through PropertyUpdater (or passes it unchanged when
    /// no converter is registered) and writes it into EditValue while its locker is held, so a
    /// subclass can check ShouldLockUpdate to skip the echo. Several methods that would lay out,
    /// measure or refresh have empty bodies. A few do real work, such as the depth-first tree-node
    /// lookup, the row-by-index read and the walk up to a root row.
    /// </summary>
    public enum MaskType { None, RegEx, Numeric, DateTimeAdvancingCaret }
    public enum AutoCompleteType { Default, Optimistic }
    public enum PopupFooterButtons { None, OkCancel }
    public enum UpdateEditorSource { ValueChanging }

    public class EditValueChangedEventArgs : RoutedEventArgs {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public interface IBaseEdit {
        object EditValue { get; set; }
        System.Windows.Data.BindingExpressionBase SetBinding(DependencyProperty dp, System.Windows.Data.BindingBase binding);
    }

    public partial class BaseEdit : Control, IBaseEdit {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(BaseEdit));
        public static readonly DependencyProperty OwnerEditProperty = DependencyProperty.RegisterAttached("OwnerEdit", typeof(BaseEdit), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static BaseEdit GetOwnerEdit(DependencyObject d) { return (BaseEdit)d.GetValue(OwnerEditProperty); }
        public static void SetOwnerEdit(DependencyObject d, BaseEdit value) { d.SetValue(OwnerEditProperty, value); }

        EditStrategyBase editStrategy;
        public BaseEdit() { SetOwnerEdit(this, this); }
        internal EditStrategyBase EditStrategyCore { get { return editStrategy ?? (editStrategy = CreateEditStrategy()); } }
        protected virtual EditStrategyBase CreateEditStrategy() { return new EditStrategyBase(this); }
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }
        public Type EditValueType { get; set; }
        // The inner control that does the editing (a text box, a list box...).
        public FrameworkElement EditCore {
            get { return editCore; }
            protected set { editCore = value; OnEditCoreAssigned(); }
        }
        FrameworkElement editCore;
        protected virtual void OnEditCoreAssigned() { }
        public event EditValueChangedEventHandler EditValueChanged;
        void OnEditValueChanged(object oldValue, object newValue) {
            DoValidate();
            EditStrategyCore.EditValueChanged(oldValue, newValue);
            EditStrategyCore.RaiseValueChangedEvents(oldValue, newValue);
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }
    }

    public class TextEdit : BaseEdit {
        public MaskType MaskType { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public bool MaskShowPlaceHolders { get; set; } = true;
        public AutoCompleteType MaskAutoComplete { get; set; }
        public string Mask { get; set; }
        /// <summary>
        /// Text is a plain CLR property here and is not kept in step with EditValue. In DevExpress
        /// TextEdit the editor's Text and EditValue are synchronized, so in this stub code that
        /// sets one and then reads the other sees a different result.
        /// </summary>
        public string Text { get; set; }
    }

    public class ButtonEdit : TextEdit {
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register("IsTextEditable", typeof(bool), typeof(ButtonEdit), new PropertyMetadata(true));
        public bool IsTextEditable { get { return (bool)GetValue(IsTextEditableProperty); } set { SetValue(IsTextEditableProperty, value); } }
    }

    public partial class PopupBaseEdit : ButtonEdit {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(PopupBaseEdit));
        public static readonly DependencyProperty ShowSizeGripProperty = DependencyProperty.Register("ShowSizeGrip", typeof(bool), typeof(PopupBaseEdit));
        public static readonly DependencyProperty PopupFooterButtonsProperty = DependencyProperty.Register("PopupFooterButtons", typeof(PopupFooterButtons), typeof(PopupBaseEdit));
        public static readonly DependencyProperty PopupMinHeightProperty = DependencyProperty.Register("PopupMinHeight", typeof(double), typeof(PopupBaseEdit));
        public static readonly DependencyProperty PopupMinWidthProperty = DependencyProperty.Register("PopupMinWidth", typeof(double), typeof(PopupBaseEdit));
        public bool IsPopupOpen { get { return (bool)GetValue(IsPopupOpenProperty); } set { SetValue(IsPopupOpenProperty, value); } }
        public void ShowPopup() { IsPopupOpen = true; }
        public void ClosePopup() { IsPopupOpen = false; }
        /// <summary>
        /// CancelPopup only closes the popup here, exactly as ClosePopup does. DevExpress
        /// CancelPopup closes the popup and discards the changes made in it, so no value is rolled
        /// back in this stub.
        /// </summary>
        public void CancelPopup() { IsPopupOpen = false; }
        protected virtual FrameworkElement PopupElement { get { return null; } }
    }

    public class PopupBaseEditStyleSettings {
        protected virtual bool ShouldFocusPopup { get { return false; } }
        public virtual PopupFooterButtons GetPopupFooterButtons(PopupBaseEdit editor) { return PopupFooterButtons.OkCancel; }
        protected virtual bool GetShowSizeGrip(PopupBaseEdit editor) { return false; }
        public virtual bool GetIsTextEditable(ButtonEdit editor) { return editor.IsTextEditable; }
    }

    public class ListBoxEditItem : ListBoxItem { }

    public class ListBoxEdit : BaseEdit {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(ListBoxEdit),
            new PropertyMetadata(null, (d, e) => ((ListBoxEdit)d).ListBoxCore.ItemsSource = e.NewValue as IEnumerable));
        /// <summary>
        /// SelectedItem is not wired to the inner ListBox's selection. A pick made in ListBoxCore
        /// never reaches SelectedItem, and setting SelectedItem selects nothing in the list.
        /// DevExpress ListBoxEdit keeps SelectedItem in step with the shown selection.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(ListBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        readonly ListBox listBox = new ListBox();
        public ListBoxEdit() { EditCore = listBox; }
        protected ListBox ListBoxCore { get { return listBox; } }
        public void ScrollIntoView(object item) { listBox.ScrollIntoView(item); }
        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
    }

    public class EditableDataObject {
        public object Value { get; set; }
    }

    // Hue (0-360), saturation and brightness (0-100) and alpha (0-255) of a colour.
    public class HSBColor {
        public HSBColor(int h, int s, int b, int a) { H = h; S = s; B = b; A = a; }
        public int H { get; private set; }
        public int S { get; private set; }
        public int B { get; private set; }
        public int A { get; private set; }
    }

    public class ColorPicker : Control {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ColorPicker)d).OnColorChanged((Color)e.OldValue, (Color)e.NewValue)));
        Canvas colorArea;
        Canvas zColorArea;
        public Color Color { get { return (Color)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }
        public HSBColor HSBColor { get; private set; }
        public double ActualXYThumbXOffset { get; protected set; }
        public double ActualXYThumbYOffset { get; protected set; }
        public double ActualZThumbOffset { get; protected set; }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            colorArea = GetTemplateChild("PART_ColorArea") as Canvas;
            zColorArea = GetTemplateChild("PART_ZColorArea") as Canvas;
        }
        protected virtual void OnColorChanged(Color oldValue, Color newValue) { }
        protected virtual void SubscribeEvents() { }
        protected virtual void UnsubscribeEvents() { }
        protected virtual void UpdateColorFromThumbs() { }
    }

    // ICustomDialogService (a dialog that edits UITypeEditorValue.Value) stands in DevExpress.Xpf.Core: R4XpfCore.cs.
    public class UITypeEditorValue {
        public UITypeEditorValue(object content, object value) { Content = content; Value = value; OriginalValue = value; }
        public object Content { get; private set; }
        public object Value { get; set; }
        public object OriginalValue { get; private set; }
    }

    // Queues actions and runs them together, in order, when asked.
    public class ImmediateActionsManager {
        readonly Queue<Action> actions = new Queue<Action>();
        readonly FrameworkElement owner;
        public ImmediateActionsManager(FrameworkElement owner) { this.owner = owner; }
        public int Count { get { return actions.Count; } }
        public void EnqueueAction(Action action) { actions.Enqueue(action); }
        public void ExecuteActions() {
            while(actions.Count > 0) actions.Dequeue()();
        }
    }

    // The edit strategy holds the editor's value flow: value changes from the editor's own properties go
    // through the value container into EditValue; a lock stops the echo back.
    public class EditStrategyBase {
        readonly DevExpress.Xpf.Core.Locker updateLocker = new DevExpress.Xpf.Core.Locker();
        public EditStrategyBase(BaseEdit editor) {
            Editor = editor;
            ValueContainer = new EditorValueContainer(this);
            PropertyUpdater = new PropertyUpdater();
            RegisterUpdateCallbacks();
        }
        protected BaseEdit Editor { get; private set; }
        protected EditorValueContainer ValueContainer { get; private set; }
        protected PropertyUpdater PropertyUpdater { get; private set; }
        protected bool ShouldLockUpdate { get { return updateLocker.IsLocked; } }
        protected bool ShouldLockRaiseEvents { get { return updateLocker.IsLocked; } }
        protected virtual void RegisterUpdateCallbacks() { }
        protected virtual void SyncWithValueInternal() { }
        protected void SyncWithValue(DependencyProperty property, object oldValue, object newValue) {
            updateLocker.DoLockedAction(() => {
                object value = PropertyUpdater.GetEditValue(property, newValue);
                Editor.EditValue = value;
                SyncWithValueInternal();
            });
        }
        internal void SetEditValue(object value) { Editor.EditValue = value; }
        public virtual void EditValueChanged(object oldValue, object newValue) { }
        public virtual void RaiseValueChangedEvents(object oldValue, object newValue) { }
        public virtual void OnLoaded() { }
        public virtual void UpdateDisplayText() { }
    }
    public class EditorValueContainer {
        readonly EditStrategyBase owner;
        public EditorValueContainer(EditStrategyBase owner) { this.owner = owner; }
        public void SetEditValue(object value, UpdateEditorSource source) { owner.SetEditValue(value); }
    }
    public class PropertyUpdater {
        readonly Dictionary<DependencyProperty, Func<object, object>> toEditValue = new Dictionary<DependencyProperty, Func<object, object>>();
        readonly Dictionary<DependencyProperty, Func<object, object>> fromEditValue = new Dictionary<DependencyProperty, Func<object, object>>();
        public void Register(DependencyProperty property, Func<object, object> getEditValue, Func<object, object> getPropertyValue) {
            toEditValue[property] = getEditValue;
            fromEditValue[property] = getPropertyValue;
        }
        internal object GetEditValue(DependencyProperty property, object value) {
            Func<object, object> convert;
            return toEditValue.TryGetValue(property, out convert) ? convert(value) : value;
        }
    }
}

namespace DevExpress.Xpf.Editors {
    // A search box whose text filters a list.
    public class SearchControl : Control {
        /// <summary>
        /// SearchText and FilterCriteria are independent here, so typing text builds no filter.
        /// DevExpress SearchControl, by contrast, derives FilterCriteria from the search text.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register("SearchText", typeof(string), typeof(SearchControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register("FilterCriteria", typeof(object), typeof(SearchControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public string SearchText { get { return (string)GetValue(SearchTextProperty); } set { SetValue(SearchTextProperty, value); } }
        public object FilterCriteria { get { return GetValue(FilterCriteriaProperty); } set { SetValue(FilterCriteriaProperty, value); } }
    }
}
namespace DevExpress.Xpf.Editors.Settings {
    // The editor a grid column uses for its cells.
    public partial class BaseEditSettings : DependencyObject { }
    public class DateEditSettings : BaseEditSettings { }
    public class PopupColorEditSettings : BaseEditSettings { }
}
namespace DevExpress.Xpf.Editors.Internal { static class EditorsNamespaceHolder { } }
namespace DevExpress.Xpf.Editors.Validation.Native { static class EditorsNamespaceHolder { } }
namespace DevExpress.Xpf.Editors.Helpers { static class EditorsNamespaceHolder { } }

namespace DevExpress.Xpf.Editors.Flyout {
    public class FlyoutControl : ContentControl {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(FlyoutControl));
        public bool IsOpen { get { return (bool)GetValue(IsOpenProperty); } set { SetValue(IsOpenProperty, value); } }
    }
}
namespace DevExpress.Xpf.Editors.Flyout.Native {
    public class FlyoutContainerControl : ContentControl {
        public DevExpress.Xpf.Editors.Flyout.FlyoutControl Flyout { get; set; }
    }
}

namespace DevExpress.Xpf.Grid {
    public enum NodeChangeType { Add, Remove }
    public enum ExceptionMode { DisplayError, NoAction }

    // Chooses the child items of a tree node.
    public interface IChildNodesSelector {
        IEnumerable SelectChildren(object item);
    }

    public class RowHandle {
        public RowHandle(int value) { Value = value; }
        public int Value { get; private set; }
    }
    public class RowData {
        public object Row { get; set; }
        public RowHandle RowHandle { get; set; }
        public int Level { get; set; }
        public DataViewBase View { get; set; }
    }
    public class EditGridCellData {
        public RowData RowData { get; set; }
        public DataViewBase View { get { return RowData == null ? null : RowData.View; } }
        public object Value { get; set; }
    }

    public class ColumnBase : FrameworkContentElement {
        public string FieldName { get; set; }
        public object Header { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }
        /// <summary>True for a column whose values the grid asks for (not read from the rows).</summary>
        public bool IsUnbound { get { return UnboundType != DevExpress.Data.UnboundColumnType.Bound; } }
    }
    public class GridColumn : ColumnBase { }
    // Asks for (IsGetData) or hands over the value of an unbound column in one data row.
    public class GridColumnDataEventArgs : EventArgs {
        public GridColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetData) {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGetData;
        }
        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
        public object Value { get; set; }
    }
    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);
    public class GridColumnCollection : ObservableCollection<GridColumn> {
        public GridColumn GetColumnByName(string name) { return this.FirstOrDefault(x => x.Name == name); }
    }

    public class SelectedItemChangedEventArgs : RoutedEventArgs {
        public SelectedItemChangedEventArgs(object oldItem, object newItem) { OldItem = oldItem; NewItem = newItem; }
        public object OldItem { get; private set; }
        public object NewItem { get; private set; }
    }
    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);

    public abstract partial class DataControlBase : Control {
        public const int NewItemRowHandle = int.MinValue;
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataControlBase)d).SelectedItemChanged?.Invoke(d, new SelectedItemChangedEventArgs(e.OldValue, e.NewValue))));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase));
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public event SelectedItemChangedEventHandler SelectedItemChanged;
        public DataViewBase View { get; set; }
        public IList SelectedItems { get; } = new List<object>();
    }

    // The visual row of a grid or tree list.
    public class RowControl : ContentControl { }

    public class CustomColumnDisplayTextEventArgs : EventArgs {
        public object Row { get; set; }
        public object Value { get; set; }
        public ColumnBase Column { get; set; }
        public string DisplayText { get; set; }
    }
    public class GridSelectionChangedEventArgs : RoutedEventArgs {
        public GridSelectionChangedEventArgs(object addedItem, object removedItem) { AddedItem = addedItem; RemovedItem = removedItem; }
        public object AddedItem { get; private set; }
        public object RemovedItem { get; private set; }
    }
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
    public class GridControl : DataControlBase {
        public event GridColumnDataEventHandler CustomUnboundColumnData;
        // The data row at a position of the items source.
        public object GetRowByListIndex(int listSourceRowIndex) {
            var list = ItemsSource as IList;
            if(list != null) return listSourceRowIndex >= 0 && listSourceRowIndex < list.Count ? list[listSourceRowIndex] : null;
            var items = ItemsSource as IEnumerable;
            return items == null ? null : items.Cast<object>().ElementAtOrDefault(listSourceRowIndex);
        }
        public GridControl() {
            SelectedItemChanged += (s, e) => SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs(e.NewItem, e.OldItem));
        }
        public event GridSelectionChangedEventHandler SelectionChanged;
        public event EventHandler<CustomColumnDisplayTextEventArgs> CustomColumnDisplayText;
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        /// <summary>The controller of the grid's data (focus, updates).</summary>
        public DevExpress.Data.BaseGridController DataController { get; } = new DevExpress.Data.BaseGridController();
    }

    // The cells of a grid row, and the expand button of a tree-list node.
    public class CellsControl : Panel { }
    public class TreeListNodeExpandButton : ToggleButton { }
    public abstract partial class DataViewBase : Control {
        // The handle of the row an element belongs to (set on row elements, inherited by their parts).
        public static readonly DependencyProperty RowHandleProperty = DependencyProperty.RegisterAttached("RowHandle", typeof(RowHandle), typeof(DataViewBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static RowHandle GetRowHandle(DependencyObject element) { return (RowHandle)element.GetValue(RowHandleProperty); }
        public static void SetRowHandle(DependencyObject element, RowHandle value) { element.SetValue(RowHandleProperty, value); }
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register("AllowEditing", typeof(bool), typeof(DataViewBase), new PropertyMetadata(true));
        public bool AllowEditing { get { return (bool)GetValue(AllowEditingProperty); } set { SetValue(AllowEditingProperty, value); } }
        public DataControlBase DataControl { get; set; }
    }

    public class RowEventArgs : RoutedEventArgs {
        public RowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }
    public class GridRowValidationEventArgs : RowEventArgs {
        public GridRowValidationEventArgs(int rowHandle, object row) : base(rowHandle, row) { IsValid = true; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; private set; }
        public void SetError(object errorContent) { ErrorContent = errorContent; }
    }
    public class InvalidRowExceptionEventArgs : RowEventArgs {
        public InvalidRowExceptionEventArgs(int rowHandle, object row, string errorText) : base(rowHandle, row) { ErrorText = errorText; ExceptionMode = ExceptionMode.DisplayError; }
        public string ErrorText { get; private set; }
        public ExceptionMode ExceptionMode { get; set; }
    }
    public class CellValueChangedEventArgs : RowEventArgs {
        public CellValueChangedEventArgs(int rowHandle, object row, ColumnBase column, object value, object oldValue) : base(rowHandle, row) {
            Column = column; Value = value; OldValue = oldValue;
        }
        public ColumnBase Column { get; private set; }
        public object Value { get; private set; }
        public object OldValue { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public partial class TableView : DataViewBase {
        public GridColumnCollection Columns { get { return (DataControl as GridControl)?.Columns ?? columns; } }
        readonly GridColumnCollection columns = new GridColumnCollection();
        public event GridRowValidationEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowEventHandler RowUpdated;
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// The body is empty, so no column width changes. DevExpress BestFitColumn resizes the
        /// column to fit its contents.
        /// </summary>
        public void BestFitColumn(ColumnBase column) { }
    }

    public class TreeListNode {
        readonly List<TreeListNode> nodes = new List<TreeListNode>();
        public TreeListNode() { }
        public TreeListNode(object content) { Content = content; }
        public object Content { get; set; }
        public TreeListNode ParentNode { get; set; }
        public IList<TreeListNode> Nodes { get { return nodes; } }
        public bool IsExpanded { get; set; }
        public bool? IsChecked { get; set; }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        public void ExpandAll() { IsExpanded = true; nodes.ForEach(x => x.ExpandAll()); }
    }
    public class TreeListNodeEventArgs : RoutedEventArgs {
        public TreeListNodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
        public object Row { get { return Node == null ? null : Node.Content; } }
    }
    public class TreeListNodeChangedEventArgs : TreeListNodeEventArgs {
        public TreeListNodeChangedEventArgs(TreeListNode node, NodeChangeType changeType) : base(node) { ChangeType = changeType; }
        public NodeChangeType ChangeType { get; private set; }
    }
    public delegate void TreeListNodeEventHandler(object sender, TreeListNodeEventArgs e);
    public delegate void TreeListNodeChangedEventHandler(object sender, TreeListNodeChangedEventArgs e);

    public partial class TreeListView : DataViewBase {
        public ObservableCollection<TreeListNode> Nodes { get; } = new ObservableCollection<TreeListNode>();
        public event TreeListNodeChangedEventHandler NodeChanged;
        public event TreeListNodeEventHandler NodeCheckStateChanged;
        public IChildNodesSelector ChildNodesSelector { get; set; }
        public void UpdateRows() { }
        public TreeListNode GetNodeByContent(object content) { return Find(Nodes, content); }
        static TreeListNode Find(IEnumerable<TreeListNode> nodes, object content) {
            foreach(var node in nodes) {
                if(Equals(node.Content, content)) return node;
                var child = Find(node.Nodes, content);
                if(child != null) return child;
            }
            return null;
        }
    }
}
namespace DevExpress.Xpf.Grid {
    public class TreeListControl : DataControlBase { }
}
namespace DevExpress.Xpf.Grid {
    // Gives the data row of the grid row an event (a click) happened in.
    public class EventArgsToDataRowConverter : DevExpress.Mvvm.UI.IEventArgsConverter {
        public object Convert(object sender, object args) {
            for(var element = (args as RoutedEventArgs)?.OriginalSource as DependencyObject; element != null; element = DevExpress.Xpf.Core.Native.LayoutHelper.GetParent(element)) {
                var rowData = (element as FrameworkElement)?.DataContext as RowData;
                if(rowData != null) return rowData.Row;
                if(element == sender) break;
            }
            return null;
        }
    }
}
namespace DevExpress.Xpf.Grid.TreeList { static class EditorsNamespaceHolder { } }
namespace DevExpress.Xpf.Grid.Native { static class EditorsNamespaceHolder { } }

namespace DevExpress.Xpf.Bars {
    // Picks one of several bar items; SelectedItem is the value of the picked item.
    public class BarItemSelector : FrameworkContentElement {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(BarItemSelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BarItemSelector)d).OnSelectedItemChanged(e.OldValue)));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(BarItemSelector));
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        protected virtual void OnSelectedItemChanged(object oldValue) { }
    }
    public class BarPopupBase : Popup { }
    // A popup menu whose submenus open inside it.
    public class BarPopupExpandable : BarPopupBase { }
    // The bar items (and links) of a menu.
    public class CommonBarItemCollection : ObservableCollection<object> { }
    public class PopupMenu : BarPopupBase, ILinksHolder {
        public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();
        public ObservableCollection<BarItemLink> ItemLinks { get; } = new ObservableCollection<BarItemLink>();
        public void ShowPopup(UIElement placementTarget) { PlacementTarget = placementTarget; IsOpen = true; }
    }
    public class GalleryItemControl : Control { }
    public class GalleryDropDownPopupMenu : PopupMenu {
        public Gallery Gallery { get; set; }
    }
    // A button with a drop-down part that shows PopupControl.
    public class BarSplitButtonItem : BarButtonItem {
        public object PopupControl { get; set; }
    }
    public enum GalleryItemCheckMode { None, Single, Multiple }
    public enum GallerySizeMode { None, Vertical }
    // An item of a gallery: a caption and glyph the user can check or click.
    public class GalleryItem : FrameworkContentElement {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(GalleryItem));
        public object CommandParameter { get; set; }
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(GalleryItem));
        public System.Windows.Input.ICommand Command { get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public bool IsChecked { get { return (bool)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
        public object Caption { get; set; }
        public object Glyph { get; set; }
    }
    public class GalleryItemGroup : FrameworkContentElement {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(GalleryItemGroup));
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(GalleryItemGroup));
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }
        public ObservableCollection<GalleryItem> Items { get; } = new ObservableCollection<GalleryItem>();
        public string Caption { get; set; }
    }
    // Items shown in groups and columns; clicking an item runs ItemClickCommand with the item's caption.
    public class Gallery : FrameworkContentElement {
        public static readonly DependencyProperty ItemCaptionTemplateProperty = DependencyProperty.Register("ItemCaptionTemplate", typeof(DataTemplate), typeof(Gallery));
        public static readonly DependencyProperty ItemGlyphBorderTemplateProperty = DependencyProperty.Register("ItemGlyphBorderTemplate", typeof(ControlTemplate), typeof(Gallery));
        public DataTemplate ItemCaptionTemplate { get { return (DataTemplate)GetValue(ItemCaptionTemplateProperty); } set { SetValue(ItemCaptionTemplateProperty, value); } }
        public ControlTemplate ItemGlyphBorderTemplate { get { return (ControlTemplate)GetValue(ItemGlyphBorderTemplateProperty); } set { SetValue(ItemGlyphBorderTemplateProperty, value); } }
        public ObservableCollection<GalleryItemGroup> Groups { get; } = new ObservableCollection<GalleryItemGroup>();
        public System.Windows.Input.ICommand ItemClickCommand { get; set; }
        public GalleryItemCheckMode ItemCheckMode { get; set; }
        public GallerySizeMode SizeMode { get; set; }
        public bool AllowToolTips { get; set; }
        public bool AllowFilter { get; set; }
        public bool IsItemDescriptionVisible { get; set; }
        public bool IsItemCaptionVisible { get; set; }
        public DevExpress.Utils.DefaultBoolean IsGroupCaptionVisible { get; set; }
        public int ColCount { get; set; }
        public bool ItemAutoWidth { get; set; }
        public HorizontalAlignment ItemContentHorizontalAlignment { get; set; }
        public HorizontalAlignment ItemCaptionHorizontalAlignment { get; set; }
    }
    public static class BarManager {
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(BarPopupBase), typeof(BarManager));
        public static BarPopupBase GetDXContextMenu(UIElement element) { return (BarPopupBase)element.GetValue(DXContextMenuProperty); }
        public static void SetDXContextMenu(UIElement element, BarPopupBase value) { element.SetValue(DXContextMenuProperty, value); }
    }
    // A popup that hosts any content in a bar item.
    public class PopupControlContainer : ContentControl {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(PopupControlContainer));
        public bool IsOpen { get { return (bool)GetValue(IsOpenProperty); } set { SetValue(IsOpenProperty, value); } }
        public void ClosePopup() { IsOpen = false; }
    }
    public class BarItem : FrameworkContentElement, IBarManagerControllerAction {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem),
            new PropertyMetadata(true, (d, e) => ((BarItem)d).OnIsVisibleChanged((bool)e.OldValue, (bool)e.NewValue)));
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarItem));
        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public System.Windows.Input.ICommand Command { get; set; }
        public System.Windows.Media.ImageSource Glyph { get; set; }
        public System.Windows.Media.ImageSource LargeGlyph { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }
        protected virtual void OnIsVisibleChanged(bool oldValue, bool newValue) { }
    }
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = Large | SmallWithText | SmallWithoutText }
    public class BarEditItem : BarItem {
        /// <summary>The settings the item's editor is made from.</summary>
        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BarEditItem));
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
    }

    // A link places a bar item in a bar or ribbon group; link controls show links.
    public class BarItemLink : FrameworkContentElement {
        public BarItem Item { get; set; }
    }
    public class BarButtonItemLink : BarItemLink { }
    public class BarCheckItemLink : BarButtonItemLink { }
    public class BarEditItemLink : BarItemLink { }
    public interface IBarItemLinkControl {
        BarItemLink Link { get; }
    }
    public class BarItemLinkControl : ContentControl, IBarItemLinkControl {
        public BarItemLink Link { get; set; }
    }
    public class BarButtonItemLinkControl : BarItemLinkControl { }
    public class BarCheckItemLinkControl : BarButtonItemLinkControl { }

    // How a link control lays out its item; in a ribbon button group the item's style is worked out here.
    public abstract class BarItemLinkControlStrategy {
        protected BarItemLinkControlStrategy(IBarItemLinkControl instance) { Instance = instance; }
        protected IBarItemLinkControl Instance { get; private set; }
        protected BarItem Item { get { return Instance == null || Instance.Link == null ? null : Instance.Link.Item; } }
        public RibbonItemStyles ActualRibbonStyleInButtonGroup { get { return CalcRibbonStyleInButtonGroup(); } }
        protected virtual RibbonItemStyles CalcRibbonStyleInButtonGroup() { return RibbonItemStyles.SmallWithoutText; }
    }
    public class BarButtonItemLinkControlStrategy : BarItemLinkControlStrategy {
        public BarButtonItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }
    public class BarCheckItemLinkControlStrategy : BarButtonItemLinkControlStrategy {
        public BarCheckItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }
    public class BarEditItemLinkControlStrategy : BarItemLinkControlStrategy {
        public BarEditItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    // Which link class an item type gets, registered per item type; a type without its own
    // registration takes its base type's.
    public class BarItemLinkCreator {
        static readonly BarItemLinkCreator defaultCreator = new BarItemLinkCreator();
        public static BarItemLinkCreator Default { get { return defaultCreator; } }
        readonly Dictionary<Type, Func<object, object>> creators = new Dictionary<Type, Func<object, object>>();
        readonly Dictionary<Type, Type> linkTypes = new Dictionary<Type, Type>();
        public void RegisterObject(Type itemType, Type linkType, Func<object, object> create) {
            creators[itemType] = create;
            linkTypes[itemType] = linkType;
        }
    }
    // Which strategy a link control gets, registered per link type.
    public class BarItemLinkControlStrategyCreator {
        static readonly BarItemLinkControlStrategyCreator defaultCreator = new BarItemLinkControlStrategyCreator();
        public static BarItemLinkControlStrategyCreator Default { get { return defaultCreator; } }
        readonly Dictionary<Type, Func<IBarItemLinkControl, BarItemLinkControlStrategy>> creators = new Dictionary<Type, Func<IBarItemLinkControl, BarItemLinkControlStrategy>>();
        public void RegisterObject<TLink, TControl, TStrategy>(Func<IBarItemLinkControl, TStrategy> create)
            where TLink : BarItemLink where TControl : IBarItemLinkControl where TStrategy : BarItemLinkControlStrategy {
            creators[typeof(TLink)] = x => create(x);
        }
    }
    public class BarButtonItem : BarItem { }
    public class BarCheckItem : BarButtonItem {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItem), new FrameworkPropertyMetadata(false));
        public bool? IsChecked { get { return (bool?)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
    }
    public static class PopupMenuManager {
        public static void ClosePopupBranch(BarPopupBase popup) { popup.IsOpen = false; }
    }
}

namespace DevExpress.Xpf.PropertyGrid {
    public enum CategoriesShowMode { Hidden, Visible }
    public enum PropertyGridSortMode { Ascending, Custom }
    // A row of a property grid: a property (or a category) with its value and child rows.
    public class RowData : DevExpress.Xpf.Editors.EditableDataObject {
        public Type Type { get; set; }
        public string Header { get; set; }
        public bool IsCategory { get; set; }
        public IList<RowData> Children { get; } = new List<RowData>();
        /// <summary>The row this row is a child of; null for a top row.</summary>
        public RowData Parent { get; set; }
        /// <summary>The top row of this row's branch.</summary>
        public RowData Root { get { var row = this; while(row.Parent != null) row = row.Parent; return row; } }
    }
    public class PropertyGridSortingEventArgs : EventArgs {
        public PropertyGridSortingEventArgs(IEnumerable<RowData> sourceCollection) { SourceCollection = sourceCollection; ResultCollection = sourceCollection; }
        public IEnumerable<RowData> SourceCollection { get; private set; }
        public IEnumerable<RowData> ResultCollection { get; set; }
    }
    public class CustomExpandEventArgs : EventArgs {
        public CustomExpandEventArgs(RowData row, bool isExpanded) { Row = row; IsExpanded = isExpanded; }
        public RowData Row { get; private set; }
        public bool IsExpanded { get; set; }
        /// <summary>True while the grid builds its rows for the first time.</summary>
        public bool IsInitializing { get; set; }
    }
    public class PropertyGridView : Control {
        public ScrollViewer ScrollViewer { get; protected set; }
    }
    public class PropertyGridControl : Control {
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGridControl),
            new PropertyMetadata(null, (d, e) => ((PropertyGridControl)d).OnSelectedObjectChanged(e.OldValue, e.NewValue)));
        public object SelectedObject { get { return GetValue(SelectedObjectProperty); } set { SetValue(SelectedObjectProperty, value); } }
        public DevExpress.Xpf.PropertyGrid.Internal.DataViewBase DataView { get; protected set; }
        public static readonly DependencyProperty ShowCategoriesProperty = DependencyProperty.Register("ShowCategories", typeof(CategoriesShowMode), typeof(PropertyGridControl),
            new PropertyMetadata(CategoriesShowMode.Visible, (d, e) => ((PropertyGridControl)d).UpdateDataViewByShowCategories()));
        public CategoriesShowMode ShowCategories { get { return (CategoriesShowMode)GetValue(ShowCategoriesProperty); } set { SetValue(ShowCategoriesProperty, value); } }
        public PropertyGridSortMode SortMode { get; set; }
        public event EventHandler<PropertyGridSortingEventArgs> Sort;
        public event EventHandler<CustomExpandEventArgs> CustomExpand;
        protected virtual void OnSelectedObjectChanged(object oldValue, object newValue) { }
        protected virtual void UpdateDataViewByShowCategories() { }
        protected virtual PropertyGridView CreatePropertyGridView() { return new PropertyGridView(); }
        public void InvalidateData() { }
        public void UpdateData() { }
    }
}
namespace DevExpress.Xpf.PropertyGrid.Internal {
    using System.ComponentModel;
    // The rows of a property grid: the current row is a property path of the selected object.
    public abstract class DataViewBase {
        public object CurrentRow { get; set; }
        internal object DataController { get; set; }
        public virtual PropertyDescriptor GetDescriptor(object row) { return null; }
    }
}

namespace DevExpress.Xpf.Ribbon {
    // A gallery shown in a ribbon group, with a larger one in its drop-down.
    public class RibbonGalleryBarItem : DevExpress.Xpf.Bars.BarItem {
        public DevExpress.Xpf.Bars.Gallery Gallery { get; set; }
        public DevExpress.Xpf.Bars.Gallery DropDownGallery { get; set; }
    }
    public class RibbonControl : Control {
        public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();
        public RibbonPage SelectedPage { get; set; }
    }
    public class RibbonPageGroup : ContentControl {
        public string Caption { get; set; }
    }
    public class RibbonPage : ContentControl {
        public string Caption { get; set; }
        public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();
    }
}

namespace DevExpress.Xpf.ExpressionEditor { static class EditorsNamespaceHolder { } }
namespace DevExpress.Xpf.ExpressionEditor.Native {
    // Chooses the documentation layout for an item of the expression editor's field presenter.
    public class FieldsPresenterTemplateSelector : DataTemplateSelector {
        protected DataTemplate GetTemplateByKey(DependencyObject container, object resourceKey) {
            return (container as FrameworkElement)?.TryFindResource(resourceKey) as DataTemplate;
        }
    }
}
namespace DevExpress.Xpf.ExpressionEditor.Themes {
    public enum DocumentationControlThemeKeys { FullDescriptionLayout, ShortDescriptionLayout }
    public class DocumentationControlThemeKeyExtension : DevExpress.Xpf.Utils.Themes.ThemeKeyExtensionBase<DocumentationControlThemeKeys> { }
    public static class DocumentationControlTemplateKeys {
        public static readonly DocumentationControlThemeKeyExtension FullDescriptionLayout = new DocumentationControlThemeKeyExtension { ResourceKey = DocumentationControlThemeKeys.FullDescriptionLayout };
        public static readonly DocumentationControlThemeKeyExtension ShortDescriptionLayout = new DocumentationControlThemeKeyExtension { ResourceKey = DocumentationControlThemeKeys.ShortDescriptionLayout };
    }
}
namespace DevExpress.DataAccess.Native.ExpressionEditor {
    // A category of the expression editor's item list (functions, fields, parameters...).
    public class CategoryNode {
        public CategoryNode(string category) { Category = category; }
        public string Category { get; private set; }
    }
}

namespace DevExpress.Data {
    // The value type of a grid column that is not bound to a data field.
    public enum UnboundColumnType { Bound, String, Decimal, DateTime, Object }
}

namespace DevExpress.Xpf.CodeView { static class EditorsNamespaceHolder { } }
namespace DevExpress.Xpf.CodeView.Selection {
    // The caret and selection of a code view.
    public interface ISelectionViewModel {
        int CursorPosition { get; set; }
    }
}
namespace DevExpress.Xpf.CodeView.ViewModel {
    // The command bindings (cut, copy, paste...) a code view offers to its host.
    public class CommandBindingProvider {
        public System.Windows.Input.CommandBindingCollection CommandBindings { get; } = new System.Windows.Input.CommandBindingCollection();
    }
    public interface ICodeViewModel {
        object CommandBindingProvider { get; }
    }
}
namespace DevExpress.Xpf.CodeView.View {
    // The scrolling text view of a code editor; Content is the text.
    public class ScrollableView : ContentControl {
        public DevExpress.Xpf.CodeView.ViewModel.ICodeViewModel Model { get; set; }
    }
}
namespace DevExpress.Xpf.CodeView.Editing {
    // The editing behaviour of a code view; it owns the view's selection.
    public class EditingBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<DevExpress.Xpf.CodeView.View.ScrollableView> {
        public DevExpress.Xpf.CodeView.Selection.ISelectionViewModel SelectionModel { get; set; }
    }
}
