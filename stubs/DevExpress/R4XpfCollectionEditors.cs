// Stand-in for DevExpress (the diagram's collection editors and the collection models they edit), written from
// 002's calls. A collection is edited as a list of selection models (one per item); Commit hands the edited
// item list back to whoever opened the edit.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Diagram.Native {
    public static class EditCollectionHelper {
        /// <summary>The items of a collection being edited, each wrapped in a selection model.</summary>
        /// <summary>Adds an item (not yet wrapped) to the edited items.</summary>
        public interface IItemsModel {
            IMultiModel AddItem(object item);
            void InsertItem(int index, object item);
        }
        public class StandaloneCollectionModel<TOwner, TCollection, TItem> : ObservableCollection<IMultiModel>, IItemsModel {
            IMultiModel IItemsModel.AddItem(object item) { Add((TItem)item); return this[Count - 1]; }
            void IItemsModel.InsertItem(int index, object item) { Insert(index, (TItem)item); }
            public StandaloneCollectionModel(IEnumerable<TItem> items) {
                foreach(var item in items ?? Enumerable.Empty<TItem>())
                    Add(item);
            }
            static SelectionModel<TItem> Wrap(TItem item) { return new SelectionModel<TItem>(new[] { item }); }
            public new SelectionModel<TItem> this[int index] { get { return (SelectionModel<TItem>)base[index]; } }
            public void Add(TItem item) { Add(Wrap(item)); }
            public void Insert(int index, TItem item) { Insert(index, Wrap(item)); }
            /// <summary>The items themselves, in the edited order.</summary>
            public IEnumerable<TItem> UnderlyingItems { get { return this.OfType<SelectionModel<TItem>>().SelectMany(x => x.Items); } }
        }
    }

}

namespace DevExpress.Diagram.Core.Native {
    /// <summary>An open collection editor as the surface's actions reach it.</summary>
    public partial interface ICollectionEditorController {
        DevExpress.Utils.ITransaction GetEditorTransaction();
        void RemoveAt(int index);
        void Insert(int index, object item);
    }
}

namespace DevExpress.Xpf.Diagram.Native {
    /// <summary>What a collection editor works on: the owner of the collection, its items and the transaction of the edit.</summary>
    public class CollectionEditorController : ICollectionEditorController {
        readonly IDiagramItem owner;
        readonly DevExpress.Utils.ITransaction transaction;
        readonly CollectionEditorBase editor;
        public CollectionEditorController(CollectionEditorBase editor, IDiagramItem owner, DevExpress.Utils.ITransaction transaction) {
            this.editor = editor;
            this.owner = owner;
            this.transaction = transaction;
        }
        public IDiagramItem GetCollectionOwner() { return owner; }
        /// <summary>Removes the edited item at the index.</summary>
        public void RemoveAt(int index) {
            var list = editor.EditableCollectionModel as System.Collections.IList;
            if(list != null) list.RemoveAt(index);
        }
        /// <summary>Puts the item (not yet wrapped) at the index of the edited items.</summary>
        public void Insert(int index, object item) {
            var list = editor.EditableCollectionModel as EditCollectionHelper.IItemsModel;
            if(list != null) list.InsertItem(index, item);
        }
        public DevExpress.Utils.ITransaction GetEditorTransaction() { return transaction; }
        /// <summary>The items the editor shows (those its IsEditorItem accepts).</summary>
        public IEnumerable<IMultiModel> GetCollectionEditorItems() {
            var items = editor.EditableCollectionModel as IEnumerable<IMultiModel> ?? Enumerable.Empty<IMultiModel>();
            var isEditorItem = editor.IsEditorItem;
            return isEditorItem == null ? items : items.Where(x => isEditorItem(x));
        }
        /// <summary>Runs the action with the index of each selected editor item that has a neighbour in the direction
        /// (the last ones first when moving down); with wrap set the first and last items count as neighbours.</summary>
        public void DoWithEditorItems(Action<int> action, Func<IMultiModel, bool> isSelected, bool moveDown, bool wrap) {
            var items = GetCollectionEditorItems().ToList();
            var indices = Enumerable.Range(0, items.Count).Where(i => isSelected(items[i])).ToList();
            if(moveDown) indices.Reverse();
            foreach(int index in indices)
                if(wrap || GeNextEditorItemIndex(index, moveDown) != index)
                    action(index);
        }
        /// <summary>The index of the neighbour below (moveDown) or above; the same index at either end.</summary>
        public int GeNextEditorItemIndex(int index, bool moveDown) {
            int count = GetCollectionEditorItems().Count();
            int next = moveDown ? index + 1 : index - 1;
            return next < 0 || next >= count ? index : next;
        }
    }

    /// <summary>Edits a collection: add, remove and move items, then commit.</summary>
    public abstract class CollectionEditorBase : Control {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(IMultiModel), typeof(CollectionEditorBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CollectionEditorBase)d).OnEditValueChangedCore()));
        ICollectionEdit edit;
        void OnEditValueChangedCore() {
            var source = EditValue as ICollectionModel;
            edit = source == null ? null : source.BeginEditCore();
            OnEditValueChanged();
        }
        protected internal CollectionEditorController controller;
        protected CollectionEditorBase() {
            AddItemCommand = new DevExpress.Mvvm.DelegateCommand<object>(x => AddItem(x), x => controller != null);
            RemoveItemCommand = new DevExpress.Mvvm.DelegateCommand(RemoveItem, CanExecuteRemoveItemCommand);
            MoveUpCommand = new DevExpress.Mvvm.DelegateCommand(() => MoveItems(false), CanExecuteMoveUpCommand);
            MoveDownCommand = new DevExpress.Mvvm.DelegateCommand(() => MoveItems(true), CanExecuteMoveDownCommand);
            CommitCommand = new DevExpress.Mvvm.DelegateCommand(Commit, () => Validate());
        }
        /// <summary>The collection property being edited (its model).</summary>
        public IMultiModel EditValue { get { return (IMultiModel)GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        /// <summary>The items being edited (a StandaloneCollectionModel), taken from EditValue.</summary>
        public object EditableCollectionModel { get { return edit == null ? null : edit.Model; } }
        public ICommand AddItemCommand { get; private set; }
        public ICommand RemoveItemCommand { get; private set; }
        public ICommand MoveUpCommand { get; private set; }
        public ICommand MoveDownCommand { get; private set; }
        public ICommand CommitCommand { get; private set; }
        public virtual Predicate<IMultiModel> IsEditorItem { get { return null; } }
        public virtual IAddRemoveActions AddRemoveActions { get { return null; } }
        /// <summary>Opens the edit of the owner's collection inside the transaction given.</summary>
        public void BeginEditCollection(IDiagramItem owner, DevExpress.Utils.ITransaction transaction) {
            controller = new CollectionEditorController(this, owner, transaction);
            OnBeginEditCollection();
        }
        public void Commit() {
            if(!Validate()) return;
            BeforeCommitAction();
            if(edit != null) edit.Commit();
            OnEndEditCollection();
            controller = null;
        }
        internal virtual void OnBeginEditCollection() { }
        internal virtual void OnEndEditCollection() { }
        internal virtual void BeforeCommitAction() { }
        protected virtual void OnEditValueChanged() { }
        protected virtual bool Validate() { return true; }
        public virtual object CreateItem() { return null; }
        protected IList<IMultiModel> EditorList { get { return EditableCollectionModel as IList<IMultiModel>; } }
        protected virtual void AddItem(object item) {
            var list = EditableCollectionModel as EditCollectionHelper.IItemsModel;
            var value = item ?? CreateItem();
            if(list == null || value == null) return;
            SetSelected(list.AddItem(value));
        }
        /// <summary>Empties the edited collection.</summary>
        protected void RemoveAllItems() {
            var list = EditableCollectionModel as System.Collections.IList;
            if(list != null) list.Clear();
        }
        protected virtual void RemoveItem() {
            var list = EditorList;
            var selected = list == null ? null : list.FirstOrDefault(ItemIsSelected);
            if(selected != null) list.Remove(selected);
        }
        protected virtual void MoveItems(bool moveDown) {
            var list = EditorList as ObservableCollection<IMultiModel>;
            if(list == null || controller == null) return;
            controller.DoWithEditorItems(index => list.Move(index, controller.GeNextEditorItemIndex(index, moveDown)), ItemIsSelected, moveDown, false);
        }
        protected virtual bool CanExecuteRemoveItemCommand() { return EditorList != null && EditorList.Any(ItemIsSelected); }
        protected virtual bool CanExecuteMoveUpCommand() { return CanMove(false); }
        protected virtual bool CanExecuteMoveDownCommand() { return CanMove(true); }
        bool CanMove(bool moveDown) {
            if(controller == null) return false;
            bool result = false;
            controller.DoWithEditorItems(index => result = true, ItemIsSelected, moveDown, false);
            return result;
        }
        protected abstract void SetSelected(object item);
        protected abstract bool ItemIsSelected(object item);
    }

    /// <summary>A collection editor with one selected item.</summary>
    public abstract class SingleSelectionCollectionEditor : CollectionEditorBase {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(IMultiModel), typeof(SingleSelectionCollectionEditor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((SingleSelectionCollectionEditor)d).OnSelectedItemChanged()));
        public IMultiModel SelectedItem { get { return (IMultiModel)GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        protected virtual void OnSelectedItemChanged() { }
        protected override void SetSelected(object item) { SelectedItem = item as IMultiModel; }
        protected override bool ItemIsSelected(object item) { return item != null && item == SelectedItem; }
    }

    /// <summary>A collection editor where several items may be selected.</summary>
    public abstract class ExtendedSelectionCollectionEditor : CollectionEditorBase {
        public ObservableCollection<IMultiModel> SelectedItems { get; } = new ObservableCollection<IMultiModel>();
        protected override void SetSelected(object item) {
            SelectedItems.Clear();
            var model = item as IMultiModel;
            if(model != null) SelectedItems.Add(model);
        }
        protected override bool ItemIsSelected(object item) { return SelectedItems.Contains(item as IMultiModel); }
    }
}

namespace DevExpress.Diagram.Core {
    using DevExpress.Xpf.Diagram.Native;
    /// <summary>The value of a collection property of a selection; BeginEdit opens an edit whose Commit hands the items back.</summary>
    /// <summary>A collection property that can be edited as a list of items.</summary>
    public interface ICollectionModel {
        ICollectionEdit BeginEditCore();
    }
    public interface ICollectionEdit {
        object Model { get; }
        void Commit();
    }
    public class CollectionModel<TOwner, TCollection, TItem> : IMultiModel, ICollectionModel {
        readonly Func<IEnumerable<TItem>> getItems;
        readonly Action<IList<TItem>> commit;
        public CollectionModel(Func<IEnumerable<TItem>> getItems, Action<IList<TItem>> commit) {
            this.getItems = getItems;
            this.commit = commit;
        }
        public IPropertiesProvider PropertiesProvider { get; set; }
        public CollectionEdit BeginEdit() { return new CollectionEdit(new EditCollectionHelper.StandaloneCollectionModel<TOwner, TCollection, TItem>(getItems()), commit); }
        ICollectionEdit ICollectionModel.BeginEditCore() { return BeginEdit(); }
        public class CollectionEdit : ICollectionEdit {
            object ICollectionEdit.Model { get { return Model; } }
            readonly Action<IList<TItem>> commit;
            public CollectionEdit(EditCollectionHelper.StandaloneCollectionModel<TOwner, TCollection, TItem> model, Action<IList<TItem>> commit) { Model = model; this.commit = commit; }
            public EditCollectionHelper.StandaloneCollectionModel<TOwner, TCollection, TItem> Model { get; private set; }
            public void Commit() { commit(Model.UnderlyingItems.ToList()); }
        }
    }
}
