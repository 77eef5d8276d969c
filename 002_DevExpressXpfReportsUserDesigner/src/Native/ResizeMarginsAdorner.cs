/*
 * Draws the draggable margin overlay above the report diagram and applies the margin changes made
 * on it. The constructor stores the diagram, exposes SetPageMarginCommand and attaches the adorner
 * to the diagram's render layer. When the command runs, SetPageMargin converts the size to an
 * integer, writes new page margins to the root item inside a diagram transaction, and rebinds the
 * matching template column. OnApplyTemplate must have run before the command is executed, because
 * that is where the two columns are found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Printing.PreviewControl.Native;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ResizeMarginsAdorner : Control {
        public static readonly DependencyProperty AdornerLeftMarginProperty;
        public static readonly DependencyProperty AdornerRightMarginProperty;
        public static readonly DependencyProperty DiagramControlProperty;
        /// <summary>
        /// The first and last columns of PART_MarginsGrid; both are null until OnApplyTemplate has
        /// run.
        /// </summary>
        ColumnDefinition leftColumn;
        ColumnDefinition rightColumn;

        static ResizeMarginsAdorner() {
            DependencyPropertyRegistrator<ResizeMarginsAdorner>.New()
                .Register(d => d.AdornerLeftMargin, out AdornerLeftMarginProperty, 0.0)
                .Register(d => d.AdornerRightMargin, out AdornerRightMarginProperty, 0.0)
                .Register(d => d.DiagramControl, out DiagramControlProperty, (XRDiagramControl)null)
                .OverrideDefaultStyleKey();
        }

        public ICommand SetPageMarginCommand { get; private set; }

        public ResizeMarginsAdorner(XRDiagramControl diagram) {
            // The command takes a PageMarginSettings that names the side and its new size.
            SetPageMarginCommand = DelegateCommandFactory.Create<PageMarginSettings>(SetPageMargin);
            this.SetCurrentValue(DiagramControlProperty, diagram);
            diagram.BindRenderLayerRootAdornerElement(this);
            AdornerLayer.SetForceBoundsRounding(this, true);
        }

        public double AdornerLeftMargin {
            get { return (double)GetValue(AdornerLeftMarginProperty); }
            set { SetValue(AdornerLeftMarginProperty, value); }
        }

        public double AdornerRightMargin {
            get { return (double)GetValue(AdornerRightMarginProperty); }
            set { SetValue(AdornerRightMarginProperty, value); }
        }

        public XRDiagramControl DiagramControl {
            get { return (XRDiagramControl)GetValue(DiagramControlProperty); }
            set { SetValue(DiagramControlProperty, value); }
        }

        /// <summary>
        /// Handles SetPageMarginCommand. After the margin is stored, the column for the edited side
        /// is bound anew to AdornerLeftMargin or AdornerRightMargin on this adorner, so its width
        /// tracks that property again.
        /// </summary>
        void SetPageMargin(PageMarginSettings marginSettings) {
            // The margins are read fresh from the root item, so every side that is not being
            // edited keeps its current value.
            Margins oldMargins = (Margins)XRDiagramItemProperties.PageMarginsFProperty.GetValue(DiagramControl.RootItem);
            // The size is converted to an integer at the root item's dpi, so the same size gives
            // different numbers at different report dpi.
            int newMargin = BoundsConverter.ToInt(marginSettings.Size, XRDiagramItemBase.GetDpi(DiagramControl.RootItem));
            bool setLeft = marginSettings.Side == MarginSide.Left;
            // Only one side changes. A left edit keeps the old right, top and bottom; a right edit
            // keeps the old left, top and bottom.
            SelectionActions.Execute(DiagramControl, transaction => {
                DiagramPropertyActions.SetItemProperty(transaction, DiagramControl.RootItem, new Margins(setLeft ? newMargin : oldMargins.Left, setLeft ? oldMargins.Right : newMargin, oldMargins.Top, oldMargins.Bottom), XRDiagramItemProperties.PageMarginsFProperty);
            });
            (setLeft ? leftColumn : rightColumn).SetBinding(ColumnDefinition.WidthProperty, new Binding((setLeft ? AdornerLeftMarginProperty : AdornerRightMarginProperty).Name) { Source = this });
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The template must contain a Grid named PART_MarginsGrid with at least one column; a
            // missing part or an empty column collection throws here.
            var grid = (System.Windows.Controls.Grid)GetTemplateChild("PART_MarginsGrid");
            var columnDefinitions = grid.ColumnDefinitions;
            // With a single column, both fields refer to the same definition.
            leftColumn = columnDefinitions.First();
            rightColumn = columnDefinitions.Last();
        }
    }
}
