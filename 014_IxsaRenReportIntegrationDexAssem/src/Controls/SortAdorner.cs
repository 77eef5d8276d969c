/*
 * Draws a small black triangle at the right edge of an adorned column header, pointing up for
 * Ascending and down for Descending. ListView2 adds one per active sort description and removes
 * them all whenever sorting changes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace IxsaRen.ReportIntegration.DexAssembly.Controls
{
    public class SortAdorner : Adorner
    {
        #region Private Fields

        /// <summary>
        /// Each shape is 7 units wide and 4 high; it is parsed once and shared by every instance.
        /// </summary>
        static readonly Geometry Ascending = Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");
        static readonly Geometry Descending = Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

        #endregion Private Fields

        #region Public Constructors

        public SortAdorner(UIElement adornedElement, ListSortDirection sortDirection) :
            base(adornedElement)
        {
            SortDirection = sortDirection;
        }

        #endregion Public Constructors

        #region Public Properties

        public ListSortDirection SortDirection { get; private set; }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // The arrow is drawn only when the header is at least 27 units wider than its content
            // needs, so it does not cover the text; for example, rendered at 120 with 90 needed
            // gives 30 and the arrow is drawn.
            if (AdornedElement.RenderSize.Width - AdornedElement.DesiredSize.Width >= 27)
            {
                // The arrow's left edge sits 12 from the right edge, and the 4-high shape is
                // roughly centred vertically.
                var transform = new TranslateTransform(AdornedElement.RenderSize.Width - 12, (AdornedElement.RenderSize.Height - 5) / 2);

                drawingContext.PushTransform(transform);
                drawingContext.DrawGeometry(Brushes.Black, null, SortDirection == ListSortDirection.Descending ? Descending : Ascending);
                drawingContext.Pop();
            }
        }

        #endregion Protected Methods
    }
}
