/*
 * Implements the designer's layout commands: aligning, resizing, spacing and centering selected
 * report controls, fitting a control to its container, and opening page setup or applying margin
 * presets. Most commands pass ExecuteLayoutCommand up to three delegates. One returns each
 * control's new location, one returns its new size, and one runs once against the primary control
 * and the whole selection to precompute shared values. Those shared values live in captured
 * locals, so the per-control delegates depend on the precompute delegate running first. The fit
 * and margin commands write properties directly through the diagram's undo manager.
 */
using System;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using System.Linq;
using System.Drawing;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.Native;
using System.Collections;
using System.Drawing.Printing;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public partial class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
        //Layout
        protected virtual void AlignBottom() {
            // Converts the primary control's client rectangle to band coordinates, then into the
            // selected control's parent coordinates, so controls in different containers still
            // line up on the same visual bottom edge.
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlBoundsF = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                selectedControlBoundsF = selectedControl.Parent.RectangleFFromBand(selectedControlBoundsF);
                var locationF = selectedControl.LocationF;
                // Keeps X and moves the top so the bottom edges match; e.g. a converted bottom of
                // 120 and a height of 20 give Y = 100.
                locationF.Y = selectedControlBoundsF.Bottom - selectedControl.HeightF;
                return new PointFloat(locationF);
            }, null, null, true, null);
        }
        /// <summary>
        /// Passes table cells, rows and cross-band controls to the shared multi-selection check;
        /// the same three types go to every layout check in this file.
        /// </summary>
        protected virtual bool CanAlignBottom() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }

        /// <summary>
        /// Snaps the top-left corner in the location delegate, then snaps the far corner in the
        /// size delegate, so both edges land on grid lines.
        /// </summary>
        protected virtual void SizeToGrid() {
            // bottomRightF and topLeftF are written by the location delegate and read by the size
            // delegate, so each control's location must be computed before its size.
            var bottomRightF = default(PointF);
            var topLeftF = default(PointF);
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var controlLocation = selectedControl.LocationParent.SnapPointToGrid(selectedControl.LocationF);
                topLeftF = controlLocation;
                // The far corner is the unsnapped size added to the snapped location, so any shift
                // from snapping carries into the corner before the corner is snapped itself.
                bottomRightF = new PointF(controlLocation.X + selectedControl.SizeF.Width, controlLocation.Y + selectedControl.SizeF.Height);
                return new PointFloat(controlLocation);
            }, (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                // Example: if the location snaps to (10, 30) and the size is 45 x 18, the corner
                // (55, 48) is snapped here; a result of (60, 50) yields a size of 50 x 20.
                var sizeToFitGrid = selectedControl.RightBottomParent.SnapPointToGrid(bottomRightF);
                // Width is the validated right edge minus the snapped left edge; ValidateRight
                // also receives the grid width.
                float resultWidthF = selectedControl.ValidateRight(sizeToFitGrid.X, selectedControl.RootReport.GridSizeF.Width) - topLeftF.X;
                float resultHeightF = selectedControl.ValidateBottom(sizeToFitGrid.Y, selectedControl.RootReport.GridSizeF.Height);
                var band = selectedControl.Parent as Band;
                // At this point resultHeightF is still a bottom coordinate, so clamping it to the
                // band height keeps the bottom inside a band that cannot grow.
                if (!XRControlLayoutHelper.CanChangeBandHeight(band, resultHeightF))
                    resultHeightF = Math.Min(resultHeightF, band.HeightF);
                resultHeightF -= topLeftF.Y;
                return new SizeF(resultWidthF, resultHeightF);
            }, null, false, null);
        }
        /// <summary>
        /// Uses the single-selection check, unlike the spacing and size-to-control commands.
        /// </summary>
        protected virtual bool CanSizeToGrid() {
            return CanExecuteLayoutCommandWithSingleSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Only a size delegate is supplied: every selected control takes the primary's width and
        /// keeps its own height.
        /// </summary>
        protected virtual void SizeToControlWidth() {
            ExecuteLayoutCommand(null, (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                return new SizeF(primaryControl.WidthF, selectedControl.HeightF);
            }, null, false, null);
        }
        protected virtual bool CanSizeToControlWidth() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Mirror of SizeToControlWidth: each control takes the primary's height and keeps its own
        /// width.
        /// </summary>
        protected virtual void SizeToControlHeight() {
            ExecuteLayoutCommand(null, (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                return new SizeF(selectedControl.WidthF, primaryControl.HeightF);
            }, null, false, null);
        }
        protected virtual bool CanSizeToControlHeight() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Copies both dimensions of the primary control to each selected control.
        /// </summary>
        protected virtual void SizeToControl() {
            ExecuteLayoutCommand(null, (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                return primaryControl.SizeF;
            }, null, false, null);
        }
        protected virtual bool CanSizeToControl() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Distributes the selection so each gap between consecutive controls equals the average of
        /// the existing gaps, with the first control left in place.
        /// </summary>
        protected virtual void VerticalSpaceMakeEqual() {
            // lastBottonF carries the previous control's new bottom edge from one location call to
            // the next, so controls must be visited in list order.
            float lastBottonF = 0;
            float averageSpace = 0;
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                var locationF = selectedControl.LocationF;
                // The first control (index 0) keeps its Y; each later one starts one average gap
                // below the previous control's new bottom.
                if (selectedControlIndex > 0)
                    locationF.Y = lastBottonF + averageSpace;
                lastBottonF = locationF.Y + selectedControl.SizeF.Height;
                return new PointFloat(locationF);
            }, null, (primaryControl, selectedControls) => {
                // Builds Count - 1 gaps from consecutive bottom-to-top distances, which relies on
                // the list being ordered by VerticalControlComparer; overlapping controls give
                // negative gaps.
                var margins = new float[selectedControls.Count - 1];
                for(int i = 0; i < selectedControls.Count - 1; i++)
                    margins[i] = selectedControls[i + 1].TopF - selectedControls[i].BottomF;
                // Example: tops 0, 50 and 120 with height 20 give gaps 30 and 50; with an average
                // of 40 the controls end at 0, 60 and 120.
                averageSpace = XRControlLayoutHelper.CalculateAverageValue(margins);
            }, false, VerticalControlComparer.Instance);
        }
        protected virtual bool CanVerticalSpaceMakeEqual() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Moves every control away from the primary by one vertical grid step per position of
        /// distance in the ordered list; the primary's own delta is 0, so it stays put.
        /// </summary>
        protected virtual void VerticalSpaceIncrease() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                // Example: with a grid height of 10 and the primary at index 1, the control at
                // index 3 moves down 20 and the one at index 0 moves up 10.
                var delta = Math.Abs(selectedControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Height;
                var locationF = selectedControl.LocationF;
                locationF.Y += selectedControlIndex < primaryControlIndex ? -delta : delta;
                return new PointFloat(locationF);
            }, null, null, true, VerticalControlComparer.Instance);
        }
        protected virtual bool CanVerticalSpaceIncrease() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Pulls controls toward the primary by the same per-position amount, clamped so none comes
        /// within one grid step of its neighbour on the primary's side.
        /// </summary>
        protected virtual void VerticalSpaceDecrease() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                var delta = Math.Abs(selectedControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Height;
                var locationF = selectedControl.LocationF;
                // Controls before the primary move down, but their top stays at least one grid
                // step above the next control's top; the limit compares top edges, not this
                // control's bottom.
                if(selectedControlIndex < primaryControlIndex) {
                    locationF.Y += delta;
                    var nextControl = selectedControls[selectedControlIndex + 1];
                    locationF.Y = Math.Min(locationF.Y, nextControl.TopF - selectedControl.RootReport.GridSizeF.Height);
                } else {
                    // Controls after the primary, and the primary itself with delta 0, move up but
                    // stay at least one grid step below the previous control's top.
                    locationF.Y -= delta;
                    var previousControl = selectedControls[selectedControlIndex - 1];
                    locationF.Y = Math.Max(locationF.Y, previousControl.TopF + selectedControl.RootReport.GridSizeF.Height);
                }
                return new PointFloat(locationF);
            }, null, null, true, VerticalControlComparer.Instance);
        }
        protected virtual bool CanVerticalSpaceDecrease() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Stacks the ordered controls end to end with no gaps, starting at the first control's
        /// current Y.
        /// </summary>
        protected virtual void VerticalSpaceConcatenate() {
            float lastBottomF = 0f;
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                var locationF = selectedControl.LocationF;
                if(selectedControlIndex > 0)
                    locationF.Y = lastBottomF;
                // Records the new bottom so the next control in order starts exactly there.
                lastBottomF = locationF.Y + selectedControl.SizeF.Height;
                return new PointFloat(locationF);
            }, null, null, false, VerticalControlComparer.Instance);
        }
        protected virtual bool CanVerticalSpaceConcatenate() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Horizontal counterpart of VerticalSpaceMakeEqual, with gaps measured from each right
        /// edge to the next left edge in HorizontalControlComparer order.
        /// </summary>
        protected virtual void HorizontalSpaceMakeEqual() {
            var averageSpace = default(float);
            var lastRightF = 0f;
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                var locationF = selectedControl.LocationF;
                if(selectedControlIndex > 0)
                    locationF.X = lastRightF + averageSpace;
                lastRightF = locationF.X + selectedControl.WidthF;
                return new PointFloat(locationF);
            }, null, (primaryControl, selectedControls) => {
                var margins = new float[selectedControls.Count - 1];
                for(int i = 0; i < selectedControls.Count - 1; i++)
                    margins[i] = selectedControls[i + 1].LeftF - selectedControls[i].RightF;
                averageSpace = XRControlLayoutHelper.CalculateAverageValue(margins);
            }, false, HorizontalControlComparer.Instance);
        }
        protected virtual bool CanHorizontalSpaceMakeEqual() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Spreads controls left and right of the primary by one grid width per position of
        /// distance; the primary's own delta is 0.
        /// </summary>
        protected virtual void HorizontalSpaceIncrease() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                var delta = Math.Abs(selectedControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Width;
                var locationF = selectedControl.LocationF;
                locationF.X += selectedControlIndex < primaryControlIndex ? -delta : delta;
                return new PointFloat(locationF);
            }, null, null, true, HorizontalControlComparer.Instance);
        }
        protected virtual bool CanHorizontalSpaceIncrease() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Horizontal form of VerticalSpaceDecrease, clamped on left edges with one grid width of
        /// separation.
        /// </summary>
        protected virtual void HorizontalSpaceDecrease() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                var delta = Math.Abs(selectedControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Width;
                var locationF = selectedControl.LocationF;
                if(selectedControlIndex < primaryControlIndex) {
                    locationF.X += delta;
                    var nextControl = selectedControls[selectedControlIndex + 1];
                    locationF.X = Math.Min(locationF.X, nextControl.LeftF - selectedControl.RootReport.GridSizeF.Width);
                } else {
                    locationF.X -= delta;
                    var previousControl = selectedControls[selectedControlIndex - 1];
                    locationF.X = Math.Max(locationF.X, previousControl.LeftF + selectedControl.RootReport.GridSizeF.Width);
                }
                return new PointFloat(locationF);
            }, null, null, true, HorizontalControlComparer.Instance);
        }
        protected virtual bool CanHorizontalSpaceDecrease() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Places each control at the previous control's new right edge; the first control keeps
        /// its X.
        /// </summary>
        protected virtual void HorizontalSpaceConcatenate() {
            float lastRightF = 0f;
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var selectedControlIndex = selectedControls.IndexOf(selectedControl);
                var locationF = selectedControl.LocationF;
                if(selectedControlIndex > 0)
                    locationF.X = lastRightF;
                lastRightF = locationF.X + selectedControl.SizeF.Width;
                return new PointFloat(locationF);
            }, null, (primaryControl, selectedControls) => { }, false, HorizontalControlComparer.Instance);
        }
        protected virtual bool CanHorizontalSpaceConcatenate() {
            return CanExecuteLayoutCommandWithMultiSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Shifts every selected control by one shared horizontal offset, computed once from the
        /// primary control and the selection, so the group keeps its internal spacing.
        /// </summary>
        protected virtual void CenterHorizontally() {
            PointF offset = default(PointF);
            bool snapToGrid = false;
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var locationF = selectedControl.LocationF;
                locationF.X += offset.X;
                // Snapping may alter Y too, but Y is taken from TopF below, so only X changes.
                if(snapToGrid)
                    locationF = selectedControl.LocationParent.SnapPointToGrid(locationF);
                var y = selectedControl.TopF;
                var x = locationF.X;
                return new PointFloat(x, y);
            }, null, (primaryControl, selectedControls) => {
                offset = XRControlLayoutHelper.GetCenterOffset(primaryControl, selectedControls);
                // Whether to snap follows the report's SnappingMode flag and is read once for the
                // whole selection.
                snapToGrid = primaryControl.RootReport.SnappingMode.HasFlag(SnappingMode.SnapToGrid);
            }, false, null);
        }
        protected virtual bool CanCenterHorizontally() {
            return CanExecuteLayoutCommandWithSingleSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Vertical counterpart of CenterHorizontally; X stays at LeftF.
        /// </summary>
        protected virtual void CenterVertically() {
            PointF offset = default(PointF);
            bool snapToGrid = false;
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                var locationF = selectedControl.LocationF;
                locationF.Y += offset.Y;
                if(snapToGrid)
                    locationF = selectedControl.LocationParent.SnapPointToGrid(locationF);
                var y = locationF.Y;
                var band = selectedControl.Parent as Band;
                // When the band cannot grow to fit the moved control, Y is capped so its bottom
                // stays in the band; e.g. a band height of 100 and a control height of 30 cap Y at
                // 70.
                if (!XRControlLayoutHelper.CanChangeBandHeight(band, locationF.Y + selectedControl.HeightF))
                    y = Math.Min(locationF.Y, band.HeightF - selectedControl.HeightF);
                var x = selectedControl.LeftF;
                return new PointFloat(x, y);
            }, null, (primaryControl, selectedControls) => {
                offset = XRControlLayoutHelper.GetCenterOffset(primaryControl, selectedControls);
                snapToGrid = primaryControl.RootReport.SnappingMode.HasFlag(SnappingMode.SnapToGrid);
            }, false, null);
        }
        protected virtual bool CanCenterVertically() {
            return CanExecuteLayoutCommandWithSingleSelection(
                typeof(XRTableCell),
                typeof(XRTableRow),
                typeof(XRCrossBandControl)
            );
        }
        /// <summary>
        /// Applies the container-fitting bounds from BestSizeEstimator to each selected control,
        /// writing location and size within one undo transaction.
        /// </summary>
        private void FitBoundsToContainer() {
            AssertAttached();
            // The query is lazy and is enumerated inside the transaction; only
            // XRControlDiagramItem selections are touched.
            IEnumerable<XRControlDiagramItem> selectedControls = Designer.ActiveDocument.Diagram.SelectedItems.OfType<XRControlDiagramItem>();
            Designer.ActiveDocument.Diagram.UndoManager.Execute((transaction) => {
                selectedControls.ForEach(x => {
                    var bounds = BestSizeEstimator.GetBoundsToFitContainer(x.XRObject);
                    var location = new PointFloat(bounds.Location);
                    DiagramPropertyActions.SetItemProperty(transaction, x, location, XRDiagramItemProperties.ControlLocationFProperty);
                    DiagramPropertyActions.SetItemProperty(transaction, x, bounds.Size, XRDiagramItemProperties.ControlSizeFProperty);
                });
            }, true);
        }
        /// <summary>
        /// True only when a document is open, every selected item is a report control, no control's
        /// type is in fitBoundsNotSupportedTypes, and each control is the sole child of an XRPanel
        /// or XRTableCell.
        /// </summary>
        protected virtual bool CanFitBoundsToContainer() {
            AssertAttached();
            if(Designer.ActiveDocument == null)
                return false;
            var selectedItems = Designer.ActiveDocument.Diagram.SelectedItems;
            // A single selected item that is not a report control disables the command.
            if(selectedItems.Any(x => !(x is XRControlDiagramItem)))
                return false;
            var selectedControls = selectedItems.Cast<XRControlDiagramItem>().Select(x => x.XRObject);
            return selectedControls.All(control => {
                // IsAssignableFrom also matches subclasses of the listed types.
                if(fitBoundsNotSupportedTypes.Any(x => x.IsAssignableFrom(control.GetType())))
                    return false;
                var parent = control.With(x => x.Parent);
                // A parent of any other type, or no parent, makes the check fail.
                if(parent != null && (parent is XRPanel || parent is XRTableCell))
                    return parent.Controls.Count == 1;
                return false;
            });
        }
        /// <summary>
        /// Shows the page setup dialog for the active report model, using the template from the
        /// resource provider.
        /// </summary>
        protected virtual void RunPageSetup() {
            AssertAttached();
            DialogServiceHelper.DoWithDialogService(Designer.ActiveDocument.ReportModel, DesignerUI.ResourceProvider.GetPageSetupDialogTemplate(Designer),
                        Designer.ActiveDocument.ReportModel, true, null);
        }
        protected virtual bool CanRunPageSetup() {
            AssertAttached();
            // The command is available only when there is an active document and the resource
            // provider returns a template.
            var dataTemplate = DesignerUI.ResourceProvider.GetPageSetupDialogTemplate(Designer);
            return Designer.ActiveDocument != null && dataTemplate != null;
        }
        /// <summary>
        /// Margins are given as left, right, top, bottom; Normal sets all four to 100 as one
        /// undoable property change on the report model.
        /// </summary>
        protected virtual void SetPageMarginNormal() {
            AssertAttached();
            var reportModel = Designer.ActiveDocument.ReportModel;
            reportModel.Diagram.UndoManager.Execute((transaction) => {
                DiagramPropertyActions.SetItemProperty(transaction, reportModel, new Margins(100, 100, 100, 100), XRDiagramItemProperties.PageMarginsFProperty);
            }, true);
        }
        /// <summary>
        /// Narrow halves Normal on every side.
        /// </summary>
        protected virtual void SetPageMarginNarrow() {
            AssertAttached();
            var reportModel = Designer.ActiveDocument.ReportModel;
            reportModel.Diagram.UndoManager.Execute((transaction) => {
                DiagramPropertyActions.SetItemProperty(transaction, reportModel, new Margins(50, 50, 50, 50), XRDiagramItemProperties.PageMarginsFProperty);
            }, true);
        }
        /// <summary>
        /// Moderate narrows only the left and right to 75; top and bottom stay at 100.
        /// </summary>
        protected virtual void SetPageMarginModerate() {
            AssertAttached();
            var reportModel = Designer.ActiveDocument.ReportModel;
            reportModel.Diagram.UndoManager.Execute((transaction) => {
                DiagramPropertyActions.SetItemProperty(transaction, reportModel, new Margins(75, 75, 100, 100), XRDiagramItemProperties.PageMarginsFProperty);
            }, true);
        }
        /// <summary>
        /// Wider sides than Normal, 200 left and right, with top and bottom kept at 100.
        /// </summary>
        protected virtual void SetPageMarginWide() {
            AssertAttached();
            var reportModel = Designer.ActiveDocument.ReportModel;
            reportModel.Diagram.UndoManager.Execute((transaction) => {
                DiagramPropertyActions.SetItemProperty(transaction, reportModel, new Margins(200, 200, 100, 100), XRDiagramItemProperties.PageMarginsFProperty);
            }, true);
        }
    }
}
