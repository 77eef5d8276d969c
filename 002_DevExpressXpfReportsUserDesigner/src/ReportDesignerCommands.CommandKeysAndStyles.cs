/*
 * Holds the command keys and the style and border handlers of the report designer's command set.
 * Each handler reads the designer's active document, with its report model and diagram selection.
 * CanExecuteCore gates every can-execute check here: it asserts attachment and requires an active
 * document before any other member is touched. Deleting styles goes through DeleteComponentsHelper
 * with styleAddRemoveAction's value. Cloning a style and selecting controls by style pass the
 * style name on to the diagram's own XRCommands. CommandEventRelay forwards can-execute changes
 * from one delegate command to another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Diagram;

// ReSharper disable once CheckNamespace
namespace DevExpress.Xpf.Reports.UserDesigner {
    public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
        /// <summary>
        /// Control types for which fitting bounds to the container is not supported: crossband
        /// controls, bands, report bases, page breaks and tables of contents.
        /// </summary>
        static readonly Type[] fitBoundsNotSupportedTypes = new Type[] { typeof(XRCrossBandControl), typeof(Band), typeof(XtraReportBase), typeof(XRPageBreak), typeof(XRTableOfContents) };

        /// <summary>
        /// Command keys for the designer diagram, one separate DiagramCommand instance per action,
        /// so each field can be told apart from the others by reference.
        /// </summary>
        static class XRDiagramCommands {
            public static readonly DiagramCommand CloseDocumentCommand = new DiagramCommand();
            public static readonly DiagramCommand ExitCommand = new DiagramCommand();
            public static readonly DiagramCommand AlignToGridCommand = new DiagramCommand();
            public static readonly DiagramCommand AlignLeftCommand = new DiagramCommand();
            public static readonly DiagramCommand AlignVerticalCentersCommand = new DiagramCommand();
            public static readonly DiagramCommand AlignRightCommand = new DiagramCommand();
            public static readonly DiagramCommand AlignTopCommand = new DiagramCommand();
            public static readonly DiagramCommand AlignHorizontalCentersCommand = new DiagramCommand();
            public static readonly DiagramCommand AlignBottomCommand = new DiagramCommand();
            public static readonly DiagramCommand SizeToGridCommand = new DiagramCommand();
            public static readonly DiagramCommand SizeToControlWidthCommand = new DiagramCommand();
            public static readonly DiagramCommand SizeToControlHeightCommand = new DiagramCommand();
            public static readonly DiagramCommand SizeToControlCommand = new DiagramCommand();
            public static readonly DiagramCommand VerticalSpaceMakeEqualCommand = new DiagramCommand();
            public static readonly DiagramCommand VerticalSpaceIncreaseCommand = new DiagramCommand();
            public static readonly DiagramCommand VerticalSpaceDecreaseCommand = new DiagramCommand();
            public static readonly DiagramCommand VerticalSpaceConcatenateCommand = new DiagramCommand();
            public static readonly DiagramCommand HorizontalSpaceMakeEqualCommand = new DiagramCommand();
            public static readonly DiagramCommand HorizontalSpaceIncreaseCommand = new DiagramCommand();
            public static readonly DiagramCommand HorizontalSpaceDecreaseCommand = new DiagramCommand();
            public static readonly DiagramCommand HorizontalSpaceConcatenateCommand = new DiagramCommand();
            public static readonly DiagramCommand CenterHorizontallyCommand = new DiagramCommand();
            public static readonly DiagramCommand CenterVerticallyCommand = new DiagramCommand();
            public static readonly DiagramCommand FitBoundsToContainerCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleSkipEmptyRowsCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleSkipHiddenColumnsCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleSkipHiddenRowsCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleUseFirstRowAsHeaderCommand = new DiagramCommand();
            public static readonly DiagramCommand RunDataSourceWizardCommand = new DiagramCommand();
            /// <summary>
            /// Generic keys carry a typed parameter: a Type here, ExpressionData, ViewType, or a
            /// string for the style commands below.
            /// </summary>
            public static readonly DiagramCommand<Type> SetDataSourceCommand = new DiagramCommand<Type>();
            public static readonly DiagramCommand RunEditSourceDialogCommand = new DiagramCommand();
            public static readonly DiagramCommand AddNewCalculatedFieldCommand = new DiagramCommand();
            public static readonly DiagramCommand RunManageQueriesEditorCommand = new DiagramCommand();
            public static readonly DiagramCommand<ExpressionData> RunExpressionEditorCommand = new DiagramCommand<ExpressionData>();
            public static readonly DiagramCommand RunManageRelationsEditorCommand = new DiagramCommand();
            public static readonly DiagramCommand AddNewParameterCommand = new DiagramCommand();
            public static readonly DiagramCommand ExtractStyleCommand = new DiagramCommand();
            public static readonly DiagramCommand RemoveDuplicateStylesCommand = new DiagramCommand();
            public static readonly DiagramCommand ClearFormattingCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleBorderSideCommand = new DiagramCommand();
            /// <summary>
            /// The three string-typed style commands take the style name; the matching handlers
            /// DoRemoveStyle, DoCloneStyle and DoSelectControlsWithStyle accept a string styleName.
            /// </summary>
            public static readonly DiagramCommand<string> RemoveStyleCommand = new DiagramCommand<string>();
            public static readonly DiagramCommand<string> CloneStyleCommand = new DiagramCommand<string>();
            public static readonly DiagramCommand<string> SelectControlsWithStyleCommand = new DiagramCommand<string>();
            public static readonly DiagramCommand PageSetupCommand = new DiagramCommand();
            public static readonly DiagramCommand PageMarginNormalCommand = new DiagramCommand();
            public static readonly DiagramCommand PageMarginNarrowCommand = new DiagramCommand();
            public static readonly DiagramCommand PageMarginModerateCommand = new DiagramCommand();
            public static readonly DiagramCommand PageMarginWideCommand = new DiagramCommand();
            public static readonly DiagramCommand PageOrientationPortraitCommand = new DiagramCommand();
            public static readonly DiagramCommand PageOrientationLandscapeCommand = new DiagramCommand();
            public static readonly DiagramCommand PageSizeCommand = new DiagramCommand();
            public static readonly DiagramCommand WatermarkCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleSnapToLinesCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleSnapToGridCommand = new DiagramCommand();
            public static readonly DiagramCommand EditChartSeriesCommand = new DiagramCommand();
            public static readonly DiagramCommand EditChartAnnotationsCommand = new DiagramCommand();
            public static readonly DiagramCommand<ViewType> AddChartSeriesCommand = new DiagramCommand<ViewType>();
            public static readonly DiagramCommand RemoveChartSeriesCommand = new DiagramCommand();
            public static readonly DiagramCommand AddChartTextAnnotationCommand = new DiagramCommand();
            public static readonly DiagramCommand AddChartImageAnnotationCommand = new DiagramCommand();
            public static readonly DiagramCommand RemoveChartAnnotationCommand = new DiagramCommand();
            public static readonly DiagramCommand SetChartAppearanceCommand = new DiagramCommand();
            public static readonly DiagramCommand SetChartPaletteCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintHorizontalLinesCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintVerticalLinesCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintFilterHeadersCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintDataHeadersCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintColumnHeadersCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintRowHeadersCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintRepeatColumnsCommand = new DiagramCommand();
            public static readonly DiagramCommand TogglePivotGridPrintRepeatRowsCommand = new DiagramCommand();
            public static readonly DiagramCommand AddPivotGridFieldCommand = new DiagramCommand();
            public static readonly DiagramCommand RemovePivotGridFieldCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleCharacterCombAutoWidthCommand = new DiagramCommand();
            public static readonly DiagramCommand ToggleCharacterCombAutoHeightCommand = new DiagramCommand();
            public static readonly DiagramCommand SetGaugeViewStyleCommand = new DiagramCommand();
            public static readonly DiagramCommand SetSparklineViewTypeCommand = new DiagramCommand();
            public static DiagramCommand ToggleShowExportWarningsCommand = new DiagramCommand();
            public static DiagramCommand ToggleShowPrintingWarningsCommand = new DiagramCommand();
            public static DiagramCommand EditFavoritePropertiesCommand = new DiagramCommand();
        }

        /// <summary>
        /// Forwards CanExecuteChanged from a source command to a target command. The constructor
        /// subscribes right away, so forwarding continues until Detach is called.
        /// </summary>
        class CommandEventRelay {
            readonly IDelegateCommand source, target;
            public CommandEventRelay(IDelegateCommand source, IDelegateCommand target) {
                // Null source or target is rejected before any event is hooked.
                Guard.ArgumentNotNull(source, "source");
                Guard.ArgumentNotNull(target, "target");
                this.source = source;
                this.target = target;
                source.CanExecuteChanged += Source_CanExecuteChanged;
            }
            /// <summary>
            /// Unhooks the handler added in the constructor. Without this call the source keeps a
            /// reference to the relay and goes on raising the target.
            /// </summary>
            public void Detach() {
                source.CanExecuteChanged -= Source_CanExecuteChanged;
            }
            /// <summary>
            /// Each change on the source makes the target raise its own CanExecuteChanged, so
            /// anything bound to the target re-queries its state.
            /// </summary>
            void Source_CanExecuteChanged(object sender, EventArgs e) {
                target.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Deletes every style that the report's style sheet reports as a duplicate, using the same
        /// delete path as removing a single style.
        /// </summary>
        void DoRemoveDuplicateStyles() {
            XtraReportDiagramItem reportModel = Designer.ActiveDocument.ReportModel;
            // ToList takes a snapshot of the duplicates before anything is deleted.
            var duplicateStyles = reportModel.XRObject.StyleSheet.GetDuplicateStyles().ToList();
            // With no duplicates, nothing is mapped or deleted.
            if(!duplicateStyles.Any())
                return;
            // Each style object is mapped to its diagram model through the report model's factory,
            // because DeleteComponents works on diagram items.
            IEnumerable<XRDiagramItem> diagramItems = duplicateStyles.Select(x => reportModel.Factory.GetModel(x));
            DeleteComponentsHelper.DeleteComponents(reportModel, diagramItems, styleAddRemoveAction.Value);
        }
        /// <summary>
        /// Enabled once the style sheet holds at least two styles, because a duplicate needs a
        /// second style. It does not check for actual duplicates, so execution may find none and
        /// return early.
        /// </summary>
        protected virtual bool CanRemoveDuplicateStyles() {
            return
                CanExecuteCore() &&
                Designer.ActiveDocument.ReportModel.XRObject.StyleSheet.Skip(1).Any();
        }
        /// <summary>
        /// Toggles border sides on all selected controls. All and None are written as given. Any
        /// other value flips each single side it contains against the selection's current Borders.
        /// </summary>
        void ToggleBorderSide(BorderSide side) {
            // The "as BorderSide?" cast gives null when the returned value is not a BorderSide. In
            // that case the requested side is written unchanged.
            BorderSide? innerSides = Designer.ActiveDocument.Diagram.SelectionModel.GetPropertyValueCore<XRControl, BorderSide>(x => x.Borders) as BorderSide?;
            BorderSide newValue = BorderSide.None;
            if(side == BorderSide.All || side == BorderSide.None || !innerSides.HasValue) {
                newValue = side;
            } else {
                var sides = GetSideFlags(side);
                newValue = innerSides.Value;
                // Each contained side is cleared if already set and added if not. Example: current
                // Left|Top, toggle Top|Right. Top is set and gets cleared, Right is not set and
                // gets added, giving Left|Right.
                sides.ForEach(x => {
                    newValue = newValue.HasFlag(x) ? newValue & ~x : newValue | x;
                });
            }
            // The combined result is written to the Borders property of the selected XRControls in
            // one call.
            Designer.ActiveDocument.Diagram.SelectionModel.SetPropertyValueCore<XRControl, BorderSide>(x => x.Borders, newValue);
        }
        /// <summary>
        /// Lazily yields, in the order Left, Top, Right, Bottom, each single side flag contained in
        /// value. For example, Top|Bottom yields Top then Bottom.
        /// </summary>
        IEnumerable<BorderSide> GetSideFlags(BorderSide value) {
            BorderSide[] sides = new[] { BorderSide.Left, BorderSide.Top, BorderSide.Right, BorderSide.Bottom };
            foreach(BorderSide side in sides) {
                if(value.HasFlag(side))
                    yield return side;
            }
        }
        /// <summary>
        /// The side argument does not affect the result. The command is enabled only when the
        /// current selection exposes a property named "Borders".
        /// </summary>
        bool CanToggleBorderSide(BorderSide side) {
            if(!CanExecuteCore())
                return false;
            // The selection model is cast to CustomTypeDescriptorBase to read its property
            // descriptors. A null entry for "Borders" disables the command.
            return ((CustomTypeDescriptorBase)Designer.ActiveDocument.Diagram.SelectionModel).GetProperties(null)["Borders"] != null;
        }
        void DoClearFormatting() {
            // Every selected item is cast to XRControlDiagramItem before the ClearFormatting
            // extension runs on the whole set.
            Designer.ActiveDocument.ReportModel.Diagram.SelectedItems.Cast<XRControlDiagramItem>().ClearFormatting();
        }
        void DoCloneStyle(string styleName) {
            // Passes the style name to the diagram's CloneStyle command.
            Designer.ActiveDocument.ReportModel.Diagram.XRCommands.CloneStyle.Execute(styleName);
        }
        void DoRemoveStyle(string styleName) {
            // Single needs exactly one component whose ControlName equals styleName. With none or
            // more than one it throws InvalidOperationException. The match is then cast to a style
            // item.
            XRControlStyleDiagramItem style = (XRControlStyleDiagramItem)Designer.ActiveDocument.ReportModel.Components.Single(x => x.ControlName == styleName);
            // Yield wraps the single style as a sequence, so removal uses the same
            // DeleteComponents path as duplicate removal.
            DeleteComponentsHelper.DeleteComponents(Designer.ActiveDocument.ReportModel, style.Yield(), styleAddRemoveAction.Value);
        }
        void DoSelectControlsWithStyle(string styleName) {
            // Passes the style name to the diagram's SelectControlsWithStyle command.
            Designer.ActiveDocument.ReportModel.Diagram.XRCommands.SelectControlsWithStyle.Execute(styleName);
        }

        #region Commands
        /// <summary>
        /// Needs an active document, at least one selected item, and a diagram that supports
        /// styles. The &amp;&amp; chain stops at the first false, so the diagram is only read after
        /// CanExecuteCore has confirmed a document exists.
        /// </summary>
        protected virtual bool CanClearFormatting() {
            return
                CanExecuteCore() &&
                Designer.ActiveDocument.Diagram.SelectedItems.Any() &&
                Designer.ActiveDocument.Diagram.IsStylesSupported();
        }
        #endregion
        /// <summary>
        /// A null or empty style name disables gallery items. Whether a style with that name exists
        /// is not checked here.
        /// </summary>
        protected virtual bool CanExecuteStyleGalleryItemCommand(string styleName) {
            return
                CanExecuteCore() &&
                !string.IsNullOrEmpty(styleName);
        }
        /// <summary>
        /// Shared first check for the can-execute methods. AssertAttached runs before
        /// ActiveDocument is read, and the result is false whenever no document is active.
        /// </summary>
        bool CanExecuteCore() {
            AssertAttached();
            return Designer.ActiveDocument != null;
        }
        /// <summary>
        /// Signature for a step that runs before a layout command, given the primary control and
        /// the read-only list of selected controls.
        /// </summary>
        delegate void BeforeExecuteLayoutCommandDelegate(XRControl primaryControl, ReadOnlyCollection<XRControl> selectedControls);
        /// <summary>
        /// Computes a new size for one selected control, from the primary control, the full
        /// selection and primaryControlIndex.
        /// </summary>
        delegate System.Drawing.SizeF CalculateSizeDelegate(XRControl primaryControl, XRControl selectedControl, ReadOnlyCollection<XRControl> selectedControls, int primaryControlIndex);
        /// <summary>
        /// Same inputs as CalculateSizeDelegate, but returns a new location as a PointFloat.
        /// </summary>
        delegate PointFloat CalculateLocationDelegate(XRControl primaryControl, XRControl selectedControl, ReadOnlyCollection<XRControl> selectedControls, int primaryControlIndex);
    }
}
