// Stand-in for DevExpress (Diagram.Core and Xpf.Diagram: editing steps that stay open until committed, and collection
// edits of the design surface), written from 002's calls.
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.Native {
    /// <summary>An open editing step: changes go into its transaction; Commit makes them one undoable step of the surface, Rollback undoes them.</summary>
    public sealed class WrappedExecuteHelper {
        readonly IDiagramControl diagram;
        readonly Transaction transaction = new Transaction();
        bool closed;
        internal WrappedExecuteHelper(IDiagramControl diagram) { this.diagram = diagram; }
        public ITransaction Transaction { get { return transaction; } }
        public void Commit() {
            if(closed) return;
            closed = true;
            diagram.UndoManager.Push(transaction);
        }
        public void Rollback() {
            if(closed) return;
            closed = true;
            transaction.Undo();
        }
    }
    public static class ExecuteWithSelectionRestoreHelper {
        /// <summary>Opens an editing step on the surface (the selection stays as it is).</summary>
        public static WrappedExecuteHelper Create(IDiagramControl diagram, bool restoreSelection = true, object context = null, object rootTransaction = null) { return new WrappedExecuteHelper(diagram); }
    }
}

namespace DevExpress.Diagram.Core {
    public sealed partial class UndoManager {
        /// <summary>Records a transaction whose changes are made already as one undoable step.</summary>
        internal void Push(Transaction transaction) {
            if(transaction.IsEmpty) return;
            undoStack.Push(transaction);
            redoStack.Clear();
        }
    }
}

namespace DevExpress.Xpf.Diagram.Native {
    /// <summary>An edit of a collection of the surface's items: the edited models, written back on Commit.</summary>
    public class DiagramCollectionEditor<TCollection, TItem> {
        readonly CollectionModel<IDiagramItem, TCollection, TItem>.CollectionEdit edit;
        internal DiagramCollectionEditor(CollectionModel<IDiagramItem, TCollection, TItem>.CollectionEdit edit) { this.edit = edit; }
        public EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, TCollection, TItem> Model { get { return edit.Model; } }
        public void Commit() { edit.Commit(); }
    }
    public static class DiagramCollectionEditorHelper {
        public static DiagramCollectionEditor<TCollection, TItem> BeginEdit<TCollection, TItem>(CollectionModel<IDiagramItem, TCollection, TItem> model, object context = null) {
            return new DiagramCollectionEditor<TCollection, TItem>(model.BeginEdit());
        }
    }
}
