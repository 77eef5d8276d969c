/*
 * Routes the editing, file, font, alignment and layout commands of a report designer to whichever
 * document is active. Attach stores the designer and listens for active-document changes. For each
 * document that becomes active, Subscribe pairs every key of `commands` with that document's
 * matching diagram command through a CommandEventRelay, and Unsubscribe drops those relays again.
 * Most Execute/CanExecute pairs forward to the active diagram's command set. Delete, the font
 * toggles, text alignment and the layout commands build their changes here. Nearly every command
 * body calls AssertAttached first, so Attach must come before any command runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Office;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner {
    using System.Windows;
    public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
        /// <summary>
        /// Guard rejects a null designer before any state changes. An already open document is
        /// subscribed here because OnActiveDocumentChanged fires only on later switches.
        /// RefreshCommands runs last so bound UI re-queries can-execute against the new designer.
        /// </summary>
        public void Attach(ReportDesigner designer) {
            Guard.ArgumentNotNull(designer, "designer");
            Designer = designer;
            Designer.ActiveDocumentChanged += OnActiveDocumentChanged;
            if (Designer.ActiveDocument != null)
                Subscribe(Designer.ActiveDocument);
            RefreshCommands();
        }
        /// <summary>
        /// A second Detach, or one without Attach, returns early. The active document is
        /// unsubscribed before Designer is cleared, because Unsubscribe reaches the document
        /// through it.
        /// </summary>
        public void Detach() {
            if (Designer == null)
                return;
            Designer.ActiveDocumentChanged -= OnActiveDocumentChanged;
            if (Designer.ActiveDocument != null)
                Unsubscribe(Designer.ActiveDocument);
            Designer = null;
            RefreshCommands();
        }
        /// <summary>
        /// Nearly every command body opens with this guard. It throws InvalidOperationException
        /// before Attach or after Detach, while Designer is null.
        /// </summary>
        protected void AssertAttached() {
            if (Designer == null)
                throw new InvalidOperationException();
        }
        /// <summary>
        /// The old document is unsubscribed before the new one is subscribed. The single
        /// commandEventRelays list holds relays for one document at a time, and clearing it after
        /// adding the new relays would drop them. Either value may be null when a document opens or
        /// the last one closes.
        /// </summary>
        void OnActiveDocumentChanged(object sender, DependencyPropertyChangedEventArgs e) {
            var oldValue = (ReportDesignerDocument)e.OldValue;
            if (oldValue != null)
                Unsubscribe(oldValue);
            var newValue = (ReportDesignerDocument)e.NewValue;
            if (newValue != null)
                Subscribe(newValue);
            RefreshCommands();
        }
        /// <summary>
        /// Only keys whose counterpart FindCommand locates on this document's diagram get a relay;
        /// the rest are skipped. CanSaveChanged is hooked so that only the save command is
        /// re-evaluated when the document's save state changes.
        /// </summary>
        protected internal virtual void Subscribe(ReportDesignerDocument document) {
            document.CanSaveChanged += OnDocumentCanSaveChanged;
            foreach (DiagramCommandBase command in commands.Keys) {
                var viewCommand = document.Diagram.Commands.FindCommand(command);
                if (viewCommand != null)
                    commandEventRelays.Add(new CommandEventRelay(viewCommand, commands[command]));
            }
        }
        /// <summary>
        /// Every relay is detached and the list emptied, whichever document created them. Subscribe
        /// and Unsubscribe must therefore alternate, one document at a time.
        /// </summary>
        protected internal virtual void Unsubscribe(ReportDesignerDocument document) {
            document.CanSaveChanged -= OnDocumentCanSaveChanged;
            commandEventRelays.ForEach(x => x.Detach());
            commandEventRelays.Clear();
        }
        /// <summary>
        /// CanExecuteChanged is raised on every command value. The three text and colour flags are
        /// announced separately because they are properties, not entries in `commands`.
        /// </summary>
        internal virtual void RefreshCommands() {
            foreach (var command in commands.Values)
                command.RaiseCanExecuteChanged();
            RaisePropertyChanged(() => CanSetTextProperties);
            RaisePropertyChanged(() => CanSetForegroundColor);
            RaisePropertyChanged(() => CanSetBackgroundColor);
        }
        /// <summary>
        /// Only the save command's state depends on CanSave, so only that entry is refreshed. The
        /// indexer requires SaveFileCommand to be a key of `commands`.
        /// </summary>
        protected virtual void OnDocumentCanSaveChanged(object sender, EventArgs e) {
            commands[DiagramCommandsBase.SaveFileCommand].RaiseCanExecuteChanged();
        }
        /// <summary>
        /// ActiveDocument is not checked here, so callers must have one open. The paired
        /// CanExecuteDiagramCommand returns false when none is.
        /// </summary>
        protected void ExecuteDiagramCommand(DiagramCommand command) {
            Designer.ActiveDocument.Diagram.Commands.Execute(command);
        }
        /// <summary>
        /// The short-circuit on ActiveDocument makes can-execute checks return false, rather than
        /// throw, when no document is open. Designer itself must still be set.
        /// </summary>
        protected bool CanExecuteDiagramCommand(DiagramCommand command) {
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.Commands.CanExecute(command);
        }
        protected virtual void Cancel() {
            AssertAttached();
            Designer.ActiveDocument.Diagram.Commands.Cancel.Execute(null);
        }
        protected virtual bool CanCancel() {
            return CanExecuteCore() && Designer.ActiveDocument.Diagram.Commands.Cancel.CanExecute(null);
        }
        /// <summary>
        /// The delete set starts as the selected items reduced by GetParentsOnly and is extended
        /// with the other cells of any row-spanning groups among them. The next selection is found
        /// before anything is removed. DeletingItems handlers can cancel the operation, and the
        /// removal then runs as one transaction. At least one item must be selected, since Last()
        /// is taken.
        /// </summary>
        protected virtual void Delete() {
            AssertAttached();
            var diagram = Designer.ActiveDocument.Diagram;
            var rootItem = diagram.RootItem;
            var report = rootItem.XRObject;
            var designerHost = rootItem.DesignerHost;
            var itemsToDelete = diagram.SelectedItems.GetParentsOnly().ToList();
            var deletingCells = itemsToDelete.OfType<XRTableCellDiagramItem>().Where(x => x.IsRowSpanningCell);
            // deletingCells is a lazy query over itemsToDelete. ToList materialises it before
            // AddRange, so the list is not modified while it is being enumerated.
            itemsToDelete.AddRange(deletingCells.GetAllSpanningCellsInGroups(false).ToList());
            // The neighbour is taken from the last item's component while that component still
            // belongs to the report, because after deletion it can no longer be located.
            var nextSelectionComponent = XRSelectionHelper.GetNextSelectionComponent(report, designerHost, (IComponent)((IXRDiagramItem)itemsToDelete.Last()).XRObject);
            // Only a Passed result proceeds; any handler cancelling leaves the report untouched.
            var canDelete = ((IDiagramControl)diagram).RaiseDeletingItems(itemsToDelete) == CancelEventResult.Passed;
            if (canDelete) {
                // When the next component is the report itself, the root item is selected directly
                // instead of being looked up through the factory.
                DiagramItem nextSelectionModel = nextSelectionComponent != rootItem.XRObject ? rootItem.Factory.GetModel(nextSelectionComponent) : (DiagramItem)rootItem;
                var selectionInfo = RestoreSelectionInfo.RestoreSpecificItems(nextSelectionModel.YieldToArray());
                // Each item becomes a delete move. The moves run inside one transaction, and
                // selectionInfo makes that transaction select nextSelectionModel.
                SelectionActions.Execute(diagram, (ITransaction transaction) => {
                    MoveHelper.DoMoveItems(diagram, transaction, itemsToDelete.Select(x => ItemMoveInfo.Delete(x)).ToArray(), false);
                }, TransactionContext.ToolUsage | TransactionContext.ItemsLayoutChangeUsage, null, true, selectionInfo);
            }
        }
        /// <summary>
        /// Delete runs its own logic, but its availability is taken from the diagram's built-in
        /// delete command.
        /// </summary>
        protected virtual bool CanDelete() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.DeleteCommand);
        }
        /// <summary>
        /// Copy, Paste, Cut, SelectAll, Edit, FitToPage, Undo, Redo, the z-order commands and
        /// SelectPrev/NextItem share one shape. Execute forwards the matching DiagramCommandsBase
        /// command, and the can-check asks the diagram whether that same command can run.
        /// </summary>
        protected virtual void Copy() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.CopyCommand);
        }
        protected virtual bool CanCopy() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.CopyCommand);
        }
        protected virtual void Paste() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.PasteCommand);
        }
        protected virtual bool CanPaste() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.PasteCommand);
        }
        protected virtual void Cut() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.CutCommand);
        }
        protected virtual bool CanCut() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.CutCommand);
        }
        protected virtual void SelectAll() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SelectAllCommand);
        }
        protected virtual bool CanSelectAll() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SelectAllCommand);
        }
        /// <summary>
        /// Delegates straight to the designer and needs no open document.
        /// </summary>
        protected virtual void Exit() {
            AssertAttached();
            Designer.Exit();
        }
        protected virtual void Edit() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.EditCommand);
        }
        protected virtual bool CanEdit() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.EditCommand);
        }
        protected virtual void FitToPage() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.FitToPageCommand);
        }
        protected virtual bool CanFitToPage() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.FitToPageCommand);
        }
        protected virtual void Undo() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.UndoCommand);
        }
        protected virtual bool CanUndo() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.UndoCommand);
        }
        protected virtual void Redo() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.RedoCommand);
        }
        protected virtual bool CanRedo() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.RedoCommand);
        }
        /// <summary>
        /// The direction is passed through unchanged to the diagram's snapping move command.
        /// MoveSelectionNoSnap below is its counterpart without snapping.
        /// </summary>
        protected virtual void MoveSelection(Direction param) {
            AssertAttached();
            Designer.ActiveDocument.Diagram.Commands.MoveSelection.Execute(param);
        }
        /// <summary>
        /// The parameterised command is queried directly, since CanExecuteDiagramCommand passes no
        /// argument. The ActiveDocument check is repeated here for that reason.
        /// </summary>
        protected virtual bool CanMoveSelection(Direction param) {
            AssertAttached();
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.Commands.MoveSelection.CanExecute(param);
        }
        protected virtual void MoveSelectionNoSnap(Direction param) {
            AssertAttached();
            Designer.ActiveDocument.Diagram.Commands.MoveSelectionNoSnap.Execute(param);
        }
        protected virtual bool CanMoveSelectionNoSnap(Direction param) {
            AssertAttached();
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.Commands.MoveSelectionNoSnap.CanExecute(param);
        }
        protected virtual void OpenDocument() {
            AssertAttached();
            Designer.OpenDocument();
        }
        /// <summary>
        /// Return uses the fallback when ReportStorage is null, so without a storage opening is
        /// disabled.
        /// </summary>
        protected virtual bool CanOpenDocument() {
            AssertAttached();
            return Designer.ReportStorage.Return(x => x.CanOpen(), () => false);
        }
        protected virtual void CloseDocument() {
            AssertAttached();
            Designer.ActiveDocument.Close();
        }
        protected virtual bool CanCloseDocument() {
            return CanExecuteCore();
        }
        /// <summary>
        /// The converter keeps the horizontal part of each item's current alignment and replaces
        /// only the vertical part. For example, a top-right alignment with param Bottom becomes
        /// bottom-right.
        /// </summary>
        protected virtual void SetVerticalAlignment(VerticalAlignment param) {
            AssertAttached();
            Func<DevExpress.XtraPrinting.TextAlignment, DevExpress.XtraPrinting.TextAlignment> currentTextAlignmentFunc = x => WinFontHelper.ConvertToXtraTextAlignment(WinFontHelper.ConvertToTextAlignment(x), param);
            SetTextAlignmentForSelectedItems(param, Designer.ActiveDocument.Diagram, XRDiagramItemProperties.VerticalContentAlignmentProperty, currentTextAlignmentFunc);
        }
        /// <summary>
        /// The font-disable check wins first. Otherwise the command is enabled whenever a document
        /// exists with a selection tools model; no diagram command is consulted.
        /// </summary>
        protected virtual bool CanSetVerticalAlignment(VerticalAlignment param) {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.SelectionToolsModel != null;
        }
        /// <summary>
        /// This mirrors SetVerticalAlignment: param supplies the horizontal part and the current
        /// vertical part is kept. For example, bottom-left with param Right becomes bottom-right.
        /// </summary>
        protected virtual void SetHorizontalAlignment(TextAlignment param) {
            AssertAttached();
            Func<DevExpress.XtraPrinting.TextAlignment, DevExpress.XtraPrinting.TextAlignment> currentTextAlignmentFunc = x => WinFontHelper.ConvertToXtraTextAlignment(param, WinFontHelper.ConvertToVerticalAlignment(x));
            SetTextAlignmentForSelectedItems(param, Designer.ActiveDocument.Diagram, XRDiagramItemProperties.TextHorizontalAlignmentProperty, currentTextAlignmentFunc);
        }
        protected virtual bool CanSetHorizontalAlignment(TextAlignment param) {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.SelectionToolsModel != null;
        }
        protected virtual void IncreaseFontSize() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.IncreaseFontSizeCommand);
        }
        /// <summary>
        /// Font size commands are gated twice: first by ShouldDisableChangeFontCommand, then by the
        /// diagram's own command.
        /// </summary>
        protected virtual bool CanIncreaseFontSize() {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.IncreaseFontSizeCommand);
        }
        protected virtual void DecreaseFontSize() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.DecreaseFontSizeCommand);
        }
        protected virtual bool CanDecreaseFontSize() {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.DecreaseFontSizeCommand);
        }
        /// <summary>
        /// The expression yields the IsFontBold member for ChangeSelectionFontProperty. The setter
        /// maps each current value to its negation, true to false and false to true.
        /// </summary>
        protected virtual void ToggleFontBold() {
            AssertAttached();
            Expression<Func<FontTraits, bool>> isFontBoldExpression = x => x.IsFontBold;
            var isFontBoldProperty = ExpressionHelper.GetProperty(isFontBoldExpression);
            Func<bool, bool?> setter = (value) => !value;
            ChangeSelectionFontProperty(Designer.ActiveDocument.Diagram, setter, isFontBoldProperty);
        }
        /// <summary>
        /// Execution goes through ChangeSelectionFontProperty, but availability comes from the
        /// diagram's toggle-bold command behind the font-disable gate. The italic, underline and
        /// strikethrough pairs follow the same split.
        /// </summary>
        protected virtual bool CanToggleFontBold() {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontBoldCommand);
        }
        protected virtual void ToggleFontUnderline() {
            AssertAttached();
            Expression<Func<FontTraits, bool>> isFontUnderlineExpression = x => x.IsFontUnderline;
            var isFontUnderlineProperty = ExpressionHelper.GetProperty(isFontUnderlineExpression);
            Func<bool, bool?> setter = (value) => !value;
            ChangeSelectionFontProperty(Designer.ActiveDocument.Diagram, setter, isFontUnderlineProperty);
        }
        protected virtual bool CanToggleFontUnderline() {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontUnderlineCommand);
        }
        protected virtual void ToggleFontItalic() {
            AssertAttached();
            Expression<Func<FontTraits, bool>> isFontItalicExpression = x => x.IsFontItalic;
            var isFontItalicProperty = ExpressionHelper.GetProperty(isFontItalicExpression);
            Func<bool, bool?> setter = (value) => !value;
            ChangeSelectionFontProperty(Designer.ActiveDocument.Diagram, setter, isFontItalicProperty);
        }
        protected virtual bool CanToggleFontItalic() {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontItalicCommand);
        }
        protected virtual void ToggleFontStrikethrough() {
            AssertAttached();
            Expression<Func<FontTraits, bool>> isFontStrikethroughExpression = x => x.IsFontStrikethrough;
            var isFontStrikethroughProperty = ExpressionHelper.GetProperty(isFontStrikethroughExpression);
            Func<bool, bool?> setter = (value) => !value;
            ChangeSelectionFontProperty(Designer.ActiveDocument.Diagram, setter, isFontStrikethroughProperty);
        }
        protected virtual bool CanToggleFontStrikethrough() {
            AssertAttached();
            if (ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontStrikethroughCommand);
        }
        protected virtual void BringToFront() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.BringToFrontCommand);
        }
        protected virtual bool CanBringToFront() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.BringToFrontCommand);
        }
        protected virtual void BringForward() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.BringForwardCommand);
        }
        protected virtual bool CanBringForward() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.BringForwardCommand);
        }
        protected virtual void SendToBack() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SendToBackCommand);
        }
        protected virtual bool CanSendToBack() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SendToBackCommand);
        }
        protected virtual void SendBackward() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SendBackwardCommand);
        }
        protected virtual bool CanSendBackward() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SendBackwardCommand);
        }
        protected virtual void SelectPrevItem() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SelectPrevItemCommand);
        }
        protected virtual bool CanSelectPrevItem() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SelectPrevItemCommand);
        }
        protected virtual void SelectNextItem() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SelectNextItemCommand);
        }
        protected virtual bool CanSelectNextItem() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SelectNextItemCommand);
        }
        /// <summary>
        /// With a storage, its CreateNew supplies the report; without one, the default report is
        /// used. A null result from the storage ends the command silently. Otherwise the new-report
        /// UI service runs with the wizard dialog service, and the finished report is handed to
        /// Designer.OpenDocument.
        /// </summary>
        protected virtual void NewDocument() {
            AssertAttached();
            var newReport = Designer.ReportStorage.Return(x => x.CreateNew(),
                    () => XtraReport.GetDefaultReport());
            if (newReport == null)
                return;
            ((INativeReportDesignerUI)Designer).DoWithWizardDialogService((wizardDialogService) => {
                ReportDesignerUICommandExecutors.CreateReportUsingNewReportUIService(newReport, Designer.NewReportUIService, wizardDialogService, Designer.ReportStorage, Designer.OpenDocument);
            });
        }
        /// <summary>
        /// Unlike CanOpenDocument, the fallback here is true, so creating a report stays enabled
        /// without a storage.
        /// </summary>
        protected virtual bool CanNewDocument() {
            AssertAttached();
            return Designer.ReportStorage.Return(x => x.CanCreateNew(), () => true);
        }
        protected virtual void SaveDocument() {
            AssertAttached();

            Designer.ActiveDocument.Save();
        }
        /// <summary>
        /// CanSave changes are relayed through OnDocumentCanSaveChanged, which keeps this check
        /// current while the document is edited.
        /// </summary>
        protected virtual bool CanSaveDocument() {
            return CanExecuteCore() && Designer.ActiveDocument.CanSave;
        }
        protected virtual void SaveDocumentAs() {
            AssertAttached();

            Designer.ActiveDocument.SaveAs();
        }
        protected virtual bool CanSaveDocumentAs() {
            return CanExecuteCore();
        }
        /// <summary>
        /// The lambda is called for a selected control and returns its new location, here its
        /// current location snapped to its parent's grid. Unlike the Align commands, the flag
        /// passed is false and the can-check requires a single selection.
        /// </summary>
        protected virtual void AlignToGrid() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var result = selectedControl.LocationParent.SnapPointToGrid(selectedControl.LocationF);
                return new PointFloat(result);
            }, null, null, false, null);
        }
        protected virtual bool CanAlignToGrid() {
            return CanExecuteLayoutCommandWithSingleSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// The primary control's rectangle is converted to band coordinates, then into the selected
        /// control's parent coordinates, so controls in different containers line up. For example,
        /// a primary left of 50 in the band and a parent at band X 20 give location.X 30.
        /// </summary>
        protected virtual void AlignLeft() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var primaryRect = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryRect = selectedControl.Parent.RectangleFFromBand(primaryRect);
                var location = selectedControl.LocationF;
                location.X = primaryRect.Left;
                return new PointFloat(location);
            }, null, null, true, null);
        }
        protected virtual bool CanAlignLeft() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Only X changes, so the centres line up on one vertical line. For example, a primary left
        /// of 10 and width 100 with a selected width of 40 gives X = 10 + (100 − 40) / 2 = 40, and
        /// both centres sit at 60.
        /// </summary>
        protected virtual void AlignVerticalCenters() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var primaryRect = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryRect = selectedControl.Parent.RectangleFFromBand(primaryRect);
                var location = selectedControl.LocationF;
                location.X = primaryRect.Left + (primaryControl.WidthF - selectedControl.WidthF) / 2;
                return new PointFloat(location);
            }, null, null, true, null);
        }
        protected virtual bool CanAlignVerticalCenters() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// The right edges meet. For example, a primary right of 110 and a selected width of 40
        /// give X = 70.
        /// </summary>
        protected virtual void AlignRight() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var primaryRect = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryRect = selectedControl.Parent.RectangleFFromBand(primaryRect);
                var location = selectedControl.LocationF;
                location.X = primaryRect.Right - selectedControl.WidthF;
                return new PointFloat(location);
            }, null, null, true, null);
        }
        protected virtual bool CanAlignRight() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Only Y changes; the top edge is set to the primary control's top in the selected
        /// control's parent coordinates.
        /// </summary>
        protected virtual void AlignTop() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var primaryRect = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryRect = selectedControl.Parent.RectangleFFromBand(primaryRect);
                var location = selectedControl.LocationF;
                location.Y = primaryRect.Top;
                return new PointFloat(location);
            }, null, null, true, null);
        }
        protected virtual bool CanAlignTop() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Only Y changes, so the centres line up on one horizontal line. For example, a primary
        /// top of 0 and height 30 with a selected height of 10 gives Y = (30 − 10) / 2 = 10, and
        /// both centres sit at 15.
        /// </summary>
        protected virtual void AlignHorizontalCenters() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var primaryRect = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryRect = selectedControl.Parent.RectangleFFromBand(primaryRect);
                var location = selectedControl.LocationF;
                location.Y = primaryRect.Top + (primaryControl.HeightF - selectedControl.HeightF) / 2;
                return new PointFloat(location);
            }, null, null, true, null);
        }
        protected virtual bool CanAlignHorizontalCenters() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
    }
}
