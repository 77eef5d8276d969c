/*
 * Implements report designer commands that act on the active document's diagram: adding and
 * removing pivot grid fields, opening the favorite properties editor, deciding whether a command
 * belongs to the designer or the diagram, resizing and moving the selected controls in one layout
 * step, and changing font flags or text alignment across the selection. Most members call
 * AssertAttached first and then bail out or report false when there is no active document. Edits
 * go through the diagram's undo manager or Execute transactions, so undo reverses the whole
 * command at once. The Can* methods are the availability checks for the matching actions.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.Utils.Internal;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DiagramDocumentCommandViewModel = DevExpress.Diagram.Core.Native.CommandViewModel;
using DiagramCommandBase = DevExpress.Diagram.Core.DiagramCommandBase;
using DevExpress.XtraPrinting;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI.PivotGrid;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner
{
	public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer
	{
		/// <summary>
		/// Adds a new field with an empty name to the pivot grid found from the primary selection,
		/// then selects the field. The area starts from the pivot's Area and is passed to
		/// Enum.TryParse with the parameter's text, so a parameter such as "DataArea" puts the
		/// field in that area.
		/// </summary>
		protected void AddPivotGridField(object parameter)
		{
			AssertAttached();
			if(Designer.ActiveDocument == null)
				return;
			// CanAddPivotGridField lets the primary selection be either the pivot grid item itself
			// or one of its field items.
			var pivot = XRPivotGridDiagramItem.GetPivotGridItem(Designer.ActiveDocument.Diagram.PrimarySelection);
			var area = pivot.Area;
			// A null parameter becomes an empty string here instead of throwing in ToString.
			var s = parameter.MayBe(x => parameter.ToString(), () => string.Empty);
			Enum.TryParse<PivotArea>(s, out area);
			var modelItem = Designer.ActiveDocument.Diagram.ItemFactory(new XRPivotGridField(string.Empty, area));
			// Adding inside UndoManager.Execute makes one undo step remove the field. Selection is
			// replaced afterwards, so the new field ends up as the only selected item.
			Designer.ActiveDocument.Diagram.UndoManager.Execute(transaction => {
				AddRemoveDiagramItemActions.AddItem(transaction, modelItem, pivot, null);
			}, true);
			Designer.ActiveDocument.Diagram.SelectItem(modelItem, ModifySelectionMode.ReplaceSelection);
		}

		protected virtual bool CanAddPivotGridField(object parameter)
		{
			AssertAttached();
			if(Designer.ActiveDocument == null)
				return false;
			var selectedItems = Designer.ActiveDocument.Diagram.SelectedItems;
			var diagramItem = selectedItems.FirstOrDefault();
			// Exactly one item must be selected, and it must be a pivot grid or a pivot grid
			// field.
			return selectedItems.Count == 1 && (diagramItem is XRPivotGridDiagramItem || diagramItem is XRPivotGridFieldDiagramItem);
		}

		protected void RemovePivotGridField()
		{
			AssertAttached();
			if(Designer.ActiveDocument == null)
				return;
			// Only a pivot grid field as primary selection is removed. Any other selection leaves
			// the document unchanged.
			if(!(Designer.ActiveDocument.Diagram.PrimarySelection is XRPivotGridFieldDiagramItem))
				return;
			Designer.ActiveDocument.Diagram.UndoManager.Execute(transaction => {
				AddRemoveDiagramItemActions.RemoveItem(transaction, Designer.ActiveDocument.Diagram.PrimarySelection);
			}, true);
		}

		protected virtual bool CanRemovePivotGridField()
		{
			AssertAttached();
			if(Designer.ActiveDocument == null)
				return false;
			var selectedItems = Designer.ActiveDocument.Diagram.SelectedItems;
			var diagramItem = selectedItems.FirstOrDefault();
			return selectedItems.Count == 1 && diagramItem is XRPivotGridFieldDiagramItem;
		}

		void EditFavoriteProperties()
		{
			AssertAttached();
			DialogServiceHelper.DoWithDialogService(Designer.ActiveDocument.ReportModel, DesignerUI.ResourceProvider.GetFavoritePropertiesEditorDialogTemplate(Designer), new ReportModelViewModel(Designer.ActiveDocument.ReportModel));
		}

		protected virtual bool CanEditFavoriteProperties()
		{
			return CanExecuteCore();
		}

		/// <summary>
		/// The listed document, exit and undo/redo commands always belong to the designer scope.
		/// Any other command counts as designer scope only when it is not a value in commands. A
		/// command that is not an IDelegateCommand is looked up as null.
		/// </summary>
		bool IsDesignerScopeCommand(ICommand command)
		{
			if(command == OpenDocumentCommand
				|| command == NewDocumentCommand
				|| command == SaveDocumentCommand
				|| command == SaveDocumentAsCommand
				|| command == CloseDocumentCommand
				|| command == ExitCommand
				|| command == UndoCommand
				|| command == RedoCommand
			)
				return true;
			var delegateCommand = command as IDelegateCommand;
			return !commands.ContainsValue(delegateCommand);
		}

		CommandScope ICommandScopeAnalyzer.GetCommandScope(ICommand command)
		{
			if(!IsDesignerScopeCommand(command))
				return CommandScope.Diagram;
			return CommandScope.Designer;
		}

		/// <summary>
		/// Computes a target location and size for every selected control through the callbacks,
		/// which get the primary control, the control, the whole ordered selection and the
		/// primary's index. A null callback keeps the control's current value. The comparer sorts
		/// the selection before primaryIndex is taken, so the index refers to the sorted order.
		/// beforeExecute sees the read-only list before any value is calculated.
		/// </summary>
		void ExecuteLayoutCommand(CalculateLocationDelegate calculateLocation, CalculateSizeDelegate calculateSize, BeforeExecuteLayoutCommandDelegate beforeExecute = null, bool skipCurrentControlIfEqualsPrimaryControl = false, IComparer<XRControl> comparer = null)
		{
			AssertAttached();
			var diagram = Designer.ActiveDocument.Diagram;
			var primaryControl = diagram.PrimarySelection.GetXRObject<XRControl>();
			var selectedControls = diagram.SelectedItems.Cast<XRControlDiagramItem>().Select(x => x.XRObject).ToList();
			comparer.Do(x => selectedControls.Sort(x));
			var primaryIndex = selectedControls.IndexOf(primaryControl);
			var readOnlySelectedControls = selectedControls.AsReadOnly();
			beforeExecute.Do(x => x(primaryControl, readOnlySelectedControls));
			var locations = new List<Tuple<PointFloat, SizeF>>();
			var items = new List<XRDiagramItem>();
			foreach(var control in selectedControls) {
				// With this flag the primary control is left out of the move, so it keeps its
				// bounds while the others are placed relative to it.
				if(skipCurrentControlIfEqualsPrimaryControl && control == primaryControl)
					continue;
				var item = diagram.RootItem.Factory.GetModel(control);
				items.Add(item);
				var location = calculateLocation != null ? calculateLocation(primaryControl, control, readOnlySelectedControls, primaryIndex) : control.LocationFloat;
				var size = calculateSize != null ? calculateSize(primaryControl, control, readOnlySelectedControls, primaryIndex) : control.SizeF;
				locations.Add(new Tuple<PointFloat, SizeF>(location, size));
			}
			// Zip pairs items and values in the same order they were added, converting report
			// units to diagram units with each item's DPI.
			var values = items.Cast<DiagramItem>()
				.Zip(locations.Cast<Tuple<PointFloat, SizeF>>(), (item, value) => new { item, location = value.Item1.ToPoint(item.GetDpi()), size = value.Item2.ToSize(item.GetDpi()) });
			// The new location is turned into an offset from the item's current Position and added
			// to its rotated bounds. For example, an item at (10,10) with target (30,10) gets
			// offset (20,0), so its rectangle moves to (30,10) and keeps its rotation angle.
			var moveInfos = values
				.GetParentsOnly(x => x.item)
				.Select(x => new { x.item, location = x.location.OffsetPoint(x.item.Position.InvertPoint()), size = x.size, bounds = x.item.RotatedDiagramBounds() })
				.Select(x => {
					var itemBounds = x.bounds.Rect;
					var rect = new Rect(itemBounds.Location.OffsetPoint(x.location), x.size);
					rect = rect.RemoveBias(rect.Round(), 0.00001);
					return ItemMoveInfo.Resize(x.item, x.item.ParentItem(), new Rect_Angle(rect, x.bounds.Angle));
				})
				.ToArray();
			// All resize infos run in one call on the undo manager transaction, so a single undo
			// restores every control.
			diagram.ExecuteDoMoveItems(moveInfos, true, null, false, diagram.UndoManagerTransaction(), null, false, null);
		}

		/// <summary>
		/// At least one selected item is required, and each must be a non-band XRControl whose type
		/// is not in excludeTypes.
		/// </summary>
		bool CanExecuteLayoutCommandWithSingleSelection(params Type[] excludeTypes)
		{
			Predicate<XRControl> additionalCondition = x => !IsAssignableFrom(excludeTypes, x);
			return CanExecuteLayoutCommandCore(additionalCondition, 1);
		}

		bool CanExecuteLayoutCommandWithMultiSelection(params Type[] excludeTypes)
		{
			// At least two items are required, and each must share the primary control's parent,
			// so controls are arranged only within the same container.
			Predicate<XRControl> additionalCondition = x => !IsAssignableFrom(excludeTypes, x) && Designer.ActiveDocument.Diagram.PrimarySelection.GetXRObject<XRControl>().Parent == x.Parent;
			return CanExecuteLayoutCommandCore(additionalCondition, 2);
		}

		bool CanExecuteLayoutCommandCore(Predicate<XRControl> predicate, int canExecuteSelectedControlsCount)
		{
			if(!CanExecuteCore())
				return false;
			var diagram = Designer.ActiveDocument.Diagram;
			var selectedControls = diagram.SelectedItems;
			return selectedControls.Count >= canExecuteSelectedControlsCount && OnlyXRControlsInSelection(selectedControls, predicate);
		}

		static bool IsAssignableFrom(Type[] baseTypes, object obj)
		{
			// A null object counts as not assignable.
			return obj.MayBe(x => NativeMethods.IsAssignableTypes(baseTypes, x.GetType()), () => false);
		}

		/// <summary>
		/// True only when every item wraps an XRControl that is not a Band and passes the
		/// condition. An empty selection returns true, but the count checks in
		/// CanExecuteLayoutCommandCore reject that case.
		/// </summary>
		static bool OnlyXRControlsInSelection(IEnumerable<IDiagramItem> selection, Predicate<XRControl> additionalCondition = null)
		{
			Guard.ArgumentNotNull(selection, "selection");
			additionalCondition = additionalCondition ?? (_ => true);
			Func<IDiagramItem, bool> func = x => {
				var xrDiagramItem = x as IXRDiagramItem;
				return xrDiagramItem != null && (xrDiagramItem.XRObject as XRControl).MayBe(control => !(control is Band) && additionalCondition(control), () => false);
			};
			return selection.All(func);
		}

		/// <summary>
		/// Reads each font-capable item's current value through a proxy descriptor over its font
		/// traits. getNewValue returns null to leave an item unchanged. ApplyValues is called only
		/// if at least one item gets a new value.
		/// </summary>
		static void ChangeSelectionFontProperty<T>(IDiagramControl diagram, Func<T, T?> getNewValue, PropertyDescriptor finalProperty) where T : struct
		{
			var property = ProxyPropertyDescriptor.Create<IDiagramItem>(finalProperty, item => item.Controller.GetFontTraits());
			var pairs = diagram.SelectedItems.Where(x => x.Controller.GetFontTraits() != null).Select(x => new { Item = x, NewValue = getNewValue((T)property.GetValue(x)) }).Where(x => x.NewValue.HasValue).Select(x => Tuple.Create(x.Item, x.NewValue.Value)).ToArray();
			if(pairs.Any())
				ApplyValues(diagram, property, pairs);
		}

		/// <summary>
		/// Runs all changes in one diagram transaction and skips pivot grid field items. For each
		/// item, the effective font is copied into a surrogate, the one flag is changed, and the
		/// rebuilt font is recorded together with the new value in a SetFontState.
		/// </summary>
		static void ApplyValues<T>(IDiagramControl diagram, PropertyDescriptor property, Tuple<IDiagramItem, T>[] pairs) where T : struct
		{
			diagram.Execute(transaction => {
				foreach(var pair in pairs) {
					var xrDiagramItem = (IXRDiagramItem)pair.Item1;
					if(xrDiagramItem is XRPivotGridFieldDiagramItem)
						continue;
					var font = ((XRControl)xrDiagramItem.XRObject).GetEffectiveFont();
					var surrogate = FontSurrogate.FromFont(font);
					ModifyFont(surrogate, property.Name, pair.Item2);
					var resultingFont = FontSurrogate.ToFont(surrogate);
					var input = new SetFontState(pair.Item2, false, pair.Item1.GetFinder(), property, resultingFont, true);
					transaction.Execute(input, FontCustomActionsHelper.GetFontState, FontCustomActionsHelper.GetFontState);
				}
			});
		}

		/// <summary>
		/// Maps the four font flag property names to surrogate flags. The value must be a bool, and
		/// any other name throws ArgumentException.
		/// </summary>
		static void ModifyFont(FontSurrogate font, string propertyName, object value)
		{
			switch(propertyName) {
				case "IsFontBold":
					font.Bold = (bool)value;
					break;
				case "IsFontItalic":
					font.Italic = (bool)value;
					break;
				case "IsFontUnderline":
					font.Underline = (bool)value;
					break;
				case "IsFontStrikethrough":
					font.Strikeout = (bool)value;
					break;
				default:
					throw new ArgumentException("propertyName");
			}
		}

		/// <summary>
		/// Like ApplyValues, this works in one transaction, skips pivot grid fields and maps each
		/// item's effective alignment through getXRTextAlignmentFunc. The given textAlignment and
		/// the mapped value both go into the state.
		/// </summary>
		static void SetTextAlignmentForSelectedItems(object textAlignment, XRDiagramControl diagram, PropertyDescriptor property, Func<TextAlignment, TextAlignment> getXRTextAlignmentFunc)
		{
			diagram.Execute(transaction => {
				// The foreach cast throws if a selected item is not an IXRDiagramItem.
				foreach(IXRDiagramItem xrDiagramItem in diagram.SelectedItems) {
					if(xrDiagramItem is XRPivotGridFieldDiagramItem)
						continue;
					var textAlignmentValue = ((XRControl)xrDiagramItem.XRObject).GetEffectiveTextAlignment();
					var value = getXRTextAlignmentFunc(textAlignmentValue);
					var input = new SetTextAlignmentState(textAlignment, false, ((DiagramItem)xrDiagramItem).GetFinder(), property, value, true);
					transaction.Execute(input, TextAlignmentCustomActionsHelper.GetTextAlignmentState, TextAlignmentCustomActionsHelper.GetTextAlignmentState);
				}
			});
		}

		/// <summary>
		/// Returns true when there is no active document or some selected item wraps a
		/// non-XRControl. An empty selection leaves the command enabled.
		/// </summary>
		bool ShouldDisableChangeFontCommand()
		{
			if(Designer.ActiveDocument != null)
				return !Designer.ActiveDocument.Diagram.SelectedItems.All(x => ((IXRDiagramItem)x).XRObject is XRControl);
			return true;
		}
	}
}
