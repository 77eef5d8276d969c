/*
 * Draws a labelled straight arrow as a WPF Shape, and rebuilds its geometry each time
 * DefiningGeometry is read, using the arranged size and the dependency properties. A nested fluent
 * builder takes a rectangular body part and an acute head part, places each inside the owner
 * rectangle for the chosen direction, and cuts from the body the part of each head's box that lies
 * outside the triangle. When Text is set, the body also cuts a gap out of its line and places the
 * text geometry there. ArrangeOverride has to run first, because the owner rectangle and the text
 * wrap limit both come from the stored arranged size.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using System;
using System.Windows.Media;
using System.Windows.Documents;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class Arrow : Shape
    {
        /// <summary>
        /// The calls must go in this order: SetDirection, BuildBody, BuildRightHead, optionally
        /// BuildLeftHead, then BuildArrow. Each head is placed against the current body bounds and
        /// trims the body as it finds it.
        /// </summary>
        class ArrowShapeBuilder
        {
            /// <summary>
            /// Each time a head reports an excess part, body is replaced by a CombinedGeometry, so
            /// the cuts from both heads build up on it.
            /// </summary>
            Geometry body, leftHead, rightHead;
            ArrowDirection direction;
            public ArrowShapeBuilder()
            {                
            }
            public ArrowShapeBuilder SetDirection(ArrowDirection direction) {
                this.direction = direction;
                return this;
            }
            /// <summary>
            /// Gives the opposite direction for the left head; any value other than the four named
            /// ones comes back unchanged.
            /// </summary>
            ArrowDirection Invert(ArrowDirection direction)
            {
                switch (direction)
                {
                    case ArrowDirection.Bottom:
                        return ArrowDirection.Top;
                    case ArrowDirection.Top:
                        return ArrowDirection.Bottom;
                    case ArrowDirection.Left:
                        return ArrowDirection.Right;
                    case ArrowDirection.Right:
                        return ArrowDirection.Left;
                    default:
                        return direction;
                }
            }
            public ArrowShapeBuilder BuildBody(ArrowBody arrowBody)
            {
                arrowBody.SetArrowDirection(direction);
                body = arrowBody.GetGeometry();
                // Drops any left head from an earlier build, so turning IsTwoSideArrow off removes
                // it. rightHead needs no reset here because DefiningGeometry always calls
                // BuildRightHead next.
                leftHead = null;
                return this;
            }
            /// <summary>
            /// Places the head against the current body bounds. GetRedunantPart must be read right
            /// after GetGeometry, because the same head object serves both ends and overwrites that
            /// part on its next GetGeometry call.
            /// </summary>
            Geometry BuildHead(ArrowHead arrowHead, ArrowDirection direction)
            {
                arrowHead.Owner = body.Bounds;
                arrowHead.SetArrowDirection(direction);
                Geometry result = arrowHead.GetGeometry();
                Geometry intersection = arrowHead.GetRedunantPart();
                if (intersection != null)
                {
                    // Removes from the body the corners of the head's box that lie beyond the
                    // triangle, so the line ends inside the head's slanted edges.
                    body = new CombinedGeometry() { Geometry1 = body, Geometry2 = intersection, GeometryCombineMode = GeometryCombineMode.Exclude };
                }
                return result;
            }
            public ArrowShapeBuilder BuildLeftHead(ArrowHead arrowHead)
            {
                // The left head points against the arrow's direction, so it is built with the
                // inverted direction and lands at the opposite edge.
                leftHead = BuildHead(arrowHead, Invert(direction));
                return this;
            }
            public ArrowShapeBuilder BuildRightHead(ArrowHead arrowHead)
            {
                rightHead = BuildHead(arrowHead, direction);
                return this;
            }
            public Geometry BuildArrow()
            {
                GeometryGroup geometry = new GeometryGroup();
                // Nonzero fill makes overlapping children fill as a union, so overlaps do not
                // cancel each other out.
                geometry.FillRule = FillRule.Nonzero;
                geometry.Children.Add(rightHead);
                geometry.Children.Add(body);
                if(leftHead != null)
                    geometry.Children.Add(leftHead);
                return geometry;
            }
        }
        /// <summary>
        /// Shared base for the body and the heads. Owner is the rectangle the part is placed in,
        /// and SetArrowDirection must run before GetGeometry so that the direction, angle and
        /// Bounds are current.
        /// </summary>
        abstract class ArrowComponent : DependencyObject
        {
            public abstract Geometry GetGeometry();
            public Rect Owner { get; set; }
            protected ArrowDirection ArrowDirection { get; set; }
            protected double RotateAngle { get; private set; }
            protected abstract Rect Bounds { get; set; }

            public void SetArrowDirection(ArrowDirection arrowDirection)
            {
                ArrowDirection = arrowDirection;
                // The enum's numeric value is used directly as the rotation angle, in degrees, by
                // the transforms below.
                RotateAngle = (int)arrowDirection;
                CalculateBounds(arrowDirection);
            }
            protected abstract void CalculateBounds(ArrowDirection arrowDirection);
        }

        /// <summary>
        /// Width is the head's size across the arrow and Height its length along it. Each head is
        /// first drawn pointing right in originalBounds, then rotated and moved into Bounds.
        /// </summary>
        abstract class ArrowHead : ArrowComponent
        {
            public int Width { get; set; }
            public int Height { get; set; }

            protected override Rect Bounds { get; set; }

            protected override void CalculateBounds(ArrowDirection arrowDirection)
            {
                ArrowDirection = arrowDirection;
                Rect headRect = new Rect();
                // This is the unrotated right-pointing box: Height wide and Width tall, at Owner's
                // right edge and centred vertically. For Owner (1,1,98,48) with both sizes 5 it is
                // (94,23,5,5), because Width / 2 truncates 5 to 2.
                originalBounds = new Rect(Owner.X + Owner.Width - Height, Owner.Y + Owner.Height / 2 - Width / 2, Height, Width);
                // Bounds is the head's final box. Right and Left place it at that edge, centred
                // vertically; Bottom and Top place it at that edge, centred horizontally, with
                // Width and Height swapped. In the example above, Right gives (94,23,5,5) and Left
                // gives (1,23,5,5). Any other value leaves an empty Rect at the origin.
                switch (arrowDirection)
                {
                    case ArrowDirection.Right:
                        headRect = new Rect(Owner.X + (int)Owner.Width - Height, Owner.Y + (int)(Owner.Height / 2) - Width / 2, Height, Width);
                        break;
                    case ArrowDirection.Left:
                        headRect = new Rect(Owner.X, Owner.Y + (int)(Owner.Height / 2) - Width / 2, Height, Width);
                        break;
                    case ArrowDirection.Bottom:
                        headRect = new Rect(Owner.X + Owner.Width / 2 - Width / 2, Owner.Y + Owner.Height - Height, Width, Height);
                        break;
                    case ArrowDirection.Top:
                        headRect = new Rect(Owner.X + (int)(Owner.Width / 2) - Width / 2, Owner.Y, Width, Height);
                        break;
                }
                Bounds = headRect;
            }

            Rect originalBounds;
            Geometry redunantArrowPart;
            public Geometry GetRedunantPart()
            {
                return redunantArrowPart;
            }
            /// <summary>
            /// Draws the head and its excess part in the right-pointing box, rotates both about the
            /// box centre by RotateAngle, then shifts them so the rotated box's top-left corner
            /// lands on the top-left of Bounds.
            /// </summary>
            public override Geometry GetGeometry() {
                Geometry headGeometry = DrawHead(originalBounds);
                redunantArrowPart = DrawRedunant(new Rect(originalBounds.X, originalBounds.Y, originalBounds.Width, originalBounds.Height));
                TransformGroup transformGroup = new TransformGroup();
                transformGroup.Children.Add(new RotateTransform(RotateAngle, MathHelper.GetCenter(originalBounds).X, MathHelper.GetCenter(originalBounds).Y));

                Rect_Angle rotatedArrowHead = MathHelper.RotateAt(new Rect_Angle(originalBounds, 0), RotateAngle, MathHelper.GetCenter(originalBounds));
                // The extra -0.5 on each axis moves the head half a unit up and to the left of
                // Bounds.
                TranslateTransform transformToTopLeftCorner = new TranslateTransform(Bounds.X - rotatedArrowHead.Rect.X - 0.5, Bounds.Y - rotatedArrowHead.Rect.Y - 0.5);

                transformGroup.Children.Add(transformToTopLeftCorner);

                // Both geometries share one transform group, so the cut-out part stays aligned
                // with the drawn head.
                headGeometry.Transform = transformGroup;
                if(redunantArrowPart != null)
                    redunantArrowPart.Transform = transformGroup;
                return headGeometry;
            }

            protected abstract Geometry DrawHead(Rect drawBounds);
            protected abstract Geometry DrawRedunant(Rect drawBounds);
        }
        /// <summary>
        /// A filled triangle whose base is the box's left edge and whose tip is the midpoint of the
        /// right edge.
        /// </summary>
        class ArrowAcutHead : ArrowHead
        {
            protected override Geometry DrawHead(Rect drawBounds)
            {
                PathGeometry pathGeometry = new PathGeometry();
                PathFigure pathFigure = new PathFigure();
                pathFigure.StartPoint = drawBounds.Location;
                pathFigure.Segments.Add(new LineSegment(new Point(drawBounds.X + drawBounds.Width, drawBounds.Y + drawBounds.Height / 2d), true));
                pathFigure.Segments.Add(new LineSegment(new Point(drawBounds.X, drawBounds.Y + drawBounds.Height), true));
                pathGeometry.Figures.Add(pathFigure);
                return pathGeometry;
            }
            /// <summary>
            /// The outline goes round the whole box and back to the tip, so the filled area is the
            /// two corner triangles above and below the head.
            /// </summary>
            protected override Geometry DrawRedunant(Rect drawBounds) {
                PathGeometry pathGeometry = new PathGeometry();
                PathFigure pathFigure = new PathFigure();
                pathFigure.StartPoint = drawBounds.Location;
                pathFigure.Segments.Add(new LineSegment(new Point(drawBounds.X + drawBounds.Width, drawBounds.Y), true));
                pathFigure.Segments.Add(new LineSegment(new Point(drawBounds.X + drawBounds.Width, drawBounds.Y + drawBounds.Height), true));
                pathFigure.Segments.Add(new LineSegment(new Point(drawBounds.X, drawBounds.Y + drawBounds.Height), true));
                pathFigure.Segments.Add(new LineSegment(new Point(drawBounds.X + drawBounds.Width, drawBounds.Y + drawBounds.Height / 2d), true));
                pathGeometry.Figures.Add(pathFigure);
                return pathGeometry;
            }
        }
        /// <summary>
        /// Width is the line thickness. TextOrientation and the formatted text control the optional
        /// label cut into the line.
        /// </summary>
        abstract class ArrowBody : ArrowComponent
        {
            public int Width { get; set; }

            protected override Rect Bounds { get; set; }
            public Orientation TextOrientation { get; set; }

            protected FormattedText RenderTextInfo { get; private set; }

            /// <summary>
            /// Right and Left give a strip as wide as Owner and Width thick, centred vertically;
            /// Owner (1,1,98,48) with Width 5 gives (1,23,98,5). Bottom and Top give the same strip
            /// standing upright. Any other value keeps the previous Bounds.
            /// </summary>
            protected override void CalculateBounds(ArrowDirection arrowDirection)
            {
                switch (arrowDirection)
                {
                    case ArrowDirection.Left:
                    case ArrowDirection.Right:
                        Bounds = new Rect(Owner.X, MathHelper.GetCenter(Owner).Y - Width / 2, Owner.Width, Width);
                        break;
                    case ArrowDirection.Bottom:
                    case ArrowDirection.Top:
                        Bounds = new Rect(MathHelper.GetCenter(Owner).X - Width / 2, Owner.Y, Width, Owner.Height);
                        break;
                }
            }

            /// <summary>
            /// Passing null removes the label from later geometry.
            /// </summary>
            public void SetTextGeometry(FormattedText text)
            {
                RenderTextInfo = text;
            }
            /// <summary>
            /// Without text the plain body is returned. With text, a box around the label is cut
            /// from the body and the label geometry is added on top.
            /// </summary>
            public override Geometry GetGeometry() {
                Geometry bodyGeometry = DrawBody(Bounds);
                if (RenderTextInfo != null)
                {
                    // An angle of 180 is treated as 0, so that direction's gap is not rotated.
                    // Vertical text is turned a quarter turn.
                    double angle = RotateAngle == 180 ? 0 : RotateAngle;
                    int textOrientation = TextOrientation == Orientation.Horizontal ? 0 : 90;
                    // Centres the text on the owner centre; text 40 wide and 16 high in Owner
                    // (1,1,98,48) starts at (30,17).
                    Point startPoint = new Point(MathHelper.GetCenter(Owner).X - RenderTextInfo.Width / 2, MathHelper.GetCenter(Owner).Y - RenderTextInfo.Height / 2);

                    Geometry textGeometry = RenderTextInfo.BuildGeometry(startPoint);
                    textGeometry.Transform = new RotateTransform(textOrientation, MathHelper.GetCenter(textGeometry.Bounds).X, MathHelper.GetCenter(textGeometry.Bounds).Y);
                    Rect_Angle result = MathHelper.RotateAt(new Rect_Angle(textGeometry.Bounds, 0), textOrientation, MathHelper.GetCenter(textGeometry.Bounds));
                    Rect holderBounds = new Rect();
                    // The gap spans the full owner height and the rotated text size plus 5 on each
                    // side, so 40-wide text at X 30 gives a gap at X 25, 50 wide. Horizontal text
                    // on a rotated body uses the text height instead, because the gap box is then
                    // turned by angle.
                    if (TextOrientation == Orientation.Horizontal && angle != 0)
                    {
                        holderBounds = new Rect(result.Rect.X - 5, Owner.Y, result.Rect.Height + 10, Owner.Height);
                    }
                    else
                    {
                        holderBounds = new Rect(result.Rect.X - 5, Owner.Y, result.Rect.Width + 10, Owner.Height);
                    }
                    RectangleGeometry textAreaClip = new RectangleGeometry(holderBounds);
                    // Rotates the gap box about its own centre by angle, so it follows the body's
                    // direction.
                    textAreaClip.Transform = new RotateTransform(angle, MathHelper.GetCenter(textAreaClip.Rect).X, MathHelper.GetCenter(textAreaClip.Rect).Y);
                    CombinedGeometry result1 = new CombinedGeometry();
                    result1.Geometry1 = bodyGeometry;
                    result1.Geometry2 = textAreaClip;
                    result1.GeometryCombineMode = GeometryCombineMode.Exclude;
                    GeometryGroup geometryGroup = new GeometryGroup();
                    geometryGroup.FillRule = FillRule.Nonzero;
                    geometryGroup.Children.Add(result1);
                    geometryGroup.Children.Add(textGeometry);
                    return geometryGroup;
                }
                return bodyGeometry;
            }

            protected abstract Geometry DrawBody(Rect drawBounds);
        }
        class ArrowBodyRectangle : ArrowBody
        {
            protected override Geometry DrawBody(Rect drawBounds) { return new RectangleGeometry(drawBounds); }
        }
        public static readonly DependencyProperty TextProperty, IsTwoSideArrowProperty, DirectionProperty, TextAlignmentProperty, LineWidthProperty, TextOrientationProperty, HeadWidthProperty, HeadHeightProperty, IsUpperCaseProperty;
        public int HeadWidth
        {
            get { return (int)GetValue(HeadWidthProperty); }
            set { SetValue(HeadWidthProperty, value); }
        }
        public int HeadHeight
        {
            get { return (int)GetValue(HeadHeightProperty); }
            set { SetValue(HeadHeightProperty, value); }
        }
        public int LineWidth
        {
            get { return (int)GetValue(LineWidthProperty); }
            set { SetValue(LineWidthProperty, value); }
        }
        public Orientation TextOrientation
        {
            get { return (Orientation)GetValue(TextOrientationProperty); }
            set { SetValue(TextOrientationProperty, value); }
        }
        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public bool IsTwoSideArrow
        {
            get { return (bool)GetValue(IsTwoSideArrowProperty); }
            set { SetValue(IsTwoSideArrowProperty, value); }
        }
        public bool IsUpperCase
        {
            get { return (bool)GetValue(IsUpperCaseProperty); }
            set { SetValue(IsUpperCaseProperty, value); }
        }
        public ArrowDirection Direction
        {
            get { return (ArrowDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        /// <summary>
        /// Changing Text only triggers a re-render; changing any other property triggers a new
        /// measure. LineWidth, HeadWidth and HeadHeight default to 5, Direction to Right and
        /// TextOrientation to Horizontal.
        /// </summary>
        static Arrow()
        {
            DependencyPropertyRegistrator<Arrow>.New()
                .Register(d => d.Text, out TextProperty, default(string), FrameworkPropertyMetadataOptions.AffectsRender)
                .Register(d => d.LineWidth, out LineWidthProperty, 5, FrameworkPropertyMetadataOptions.AffectsMeasure)
                .Register(d => d.HeadHeight, out HeadHeightProperty, 5, FrameworkPropertyMetadataOptions.AffectsMeasure)
                .Register(d => d.HeadWidth, out HeadWidthProperty, 5, FrameworkPropertyMetadataOptions.AffectsMeasure)
                .Register(d => d.TextAlignment, out TextAlignmentProperty, TextAlignment.Left, FrameworkPropertyMetadataOptions.AffectsMeasure)
                .Register(d => d.IsTwoSideArrow, out IsTwoSideArrowProperty, false, FrameworkPropertyMetadataOptions.AffectsMeasure)
                .Register(d => d.Direction, out DirectionProperty, ArrowDirection.Right, FrameworkPropertyMetadataOptions.AffectsMeasure)
                .Register(d => d.IsUpperCase, out IsUpperCaseProperty, false, FrameworkPropertyMetadataOptions.AffectsMeasure)
                .Register(d => d.TextOrientation, out TextOrientationProperty, Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure);

        }
        /// <summary>
        /// A single head object is created and reused for both ends of a two-sided arrow.
        /// </summary>
        public Arrow()
        {
            arrowHeadRight = new ArrowAcutHead();
            body = new ArrowBodyRectangle();
            arrowShapeBuilder = new ArrowShapeBuilder();
        }

        /// <summary>
        /// Each read copies the current properties into the parts, refreshes the label formatter,
        /// places the body in the arranged rectangle and adds one or two heads.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                // This must run before BuildBody so the body draws the current Text.
                SetText();
                body.Width = LineWidth;
                body.TextOrientation = TextOrientation;
                arrowHeadRight.Height = HeadHeight;
                arrowHeadRight.Width = HeadWidth;
                // The owner rectangle comes from the size stored by ArrangeOverride, so it relies
                // on an arrange pass having run.
                body.Owner = GetOwnerRect();
                arrowShapeBuilder.SetDirection(Direction)
                    .BuildBody(body)
                    .BuildRightHead(arrowHeadRight);
                if(IsTwoSideArrow)
                {
                    arrowShapeBuilder.BuildLeftHead(arrowHeadRight);
                }
                return arrowShapeBuilder.BuildArrow();
            }
        }

        /// <summary>
        /// Insets the arranged size by 1 on every side, so 100x50 gives (1,1,98,48).
        /// </summary>
        private Rect GetOwnerRect()
        {
            return new Rect(1, 1, finalSize.Width - 2, finalSize.Height - 2);
        }

        /// <summary>
        /// The text style comes from the inherited TextElement font and foreground values, and text
        /// that overflows is cut off with an ellipsis.
        /// </summary>
        FormattedText CreateFormatter(string textToFormat)
        {
            Typeface t = new Typeface(TextElement.GetFontFamily(this), TextElement.GetFontStyle(this), TextElement.GetFontWeight(this), TextElement.GetFontStretch(this));
            FormattedText formattedText = new FormattedText(textToFormat, System.Globalization.CultureInfo.CurrentCulture, FlowDirection, t, TextElement.GetFontSize(this), TextElement.GetForeground(this));
            formattedText.TextAlignment = TextAlignment;
            formattedText.Trimming = TextTrimming.CharacterEllipsis;
            return formattedText;
        }
        /// <summary>
        /// Returns null when Text is null. Otherwise the trimmed, optionally upper-cased text wraps
        /// at the width of its widest word plus 2, so every line fits at least one word: words 30
        /// and 50 wide give a limit of 52. If that limit plus two head widths exceeds the arranged
        /// width, the arranged width is used instead; with heads 5 wide, 52 + 10 &gt; 60 gives 60.
        /// </summary>
        private FormattedText CreateLabelFormatter()
        {

            if(Text != null)
            {
                string textToFormat = Text.Trim();
                textToFormat = IsUpperCase ? textToFormat.ToUpper() : textToFormat;
                FormattedText formattedText = CreateFormatter(textToFormat);
                List<double> formatterWidthList = new List<double>();
                double maxFormatterWidth = 0;
                foreach (string item in textToFormat.Split(' '))
                {
                    // Runs of several spaces produce empty items, and those are skipped here.
                    if(!string.IsNullOrWhiteSpace(item) || !string.IsNullOrEmpty(item))
                    {
                        FormattedText itemFormatter = CreateFormatter(item);
                        formatterWidthList.Add(itemFormatter.Width);
                    }               
                }
                // The widest word counts as 0 if Text contains only spaces, since no word is measured then.
                maxFormatterWidth = formatterWidthList.DefaultIfEmpty(0).Max() + 2;
                formattedText.MaxTextWidth = maxFormatterWidth + HeadWidth * 2 > finalSize.Width ? finalSize.Width : maxFormatterWidth;
                return formattedText;
            }
            return null;
        }

        /// <summary>
        /// DefiningGeometry calls this on every build to push the current label into the body.
        /// </summary>
        public void SetText()
        {
            body.SetTextGeometry(CreateLabelFormatter());
        }
        private Size finalSize;
        /// <summary>
        /// Stores the arranged size for GetOwnerRect and for the text wrap limit.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            this.finalSize = base.ArrangeOverride(finalSize);
            return this.finalSize;
        }
        /// <summary>
        /// In an unbounded direction the size is taken from the caption plus 10 and two head sizes;
        /// without Text the formatter is null and only the gap and heads count.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // Both unbounded branches use the head sizes last copied in by DefiningGeometry, not
            // HeadWidth and HeadHeight, and those sizes are 0 before the first build. For example,
            // text 40x16 with 5x5 heads and no limit either way gives (60,36).
            if(double.IsInfinity(constraint.Height))
            {
                FormattedText formattedText = CreateLabelFormatter();
                double textWidth = formattedText != null ? formattedText.Width : 0;
                double textHeight = formattedText != null ? formattedText.Height : 0;
                double width = double.IsInfinity(constraint.Width) ? textWidth + 10 + arrowHeadRight.Width * 2 : constraint.Width;
                return new Size(width, textHeight + 10 + arrowHeadRight.Height*2);
            }
            if(double.IsInfinity(constraint.Width))
            {
                FormattedText formattedText = CreateLabelFormatter();
                return new Size((formattedText != null ? formattedText.Width : 0) + 10 + arrowHeadRight.Width * 2, constraint.Height);
            }
            // When both dimensions are bounded, the arrow takes all the space it is offered.
            return constraint;
        }
        /// <summary>
        /// These parts are kept between builds, and their Owner, Bounds and last excess part are
        /// overwritten on each DefiningGeometry read.
        /// </summary>
        readonly ArrowHead arrowHeadRight;
        readonly ArrowBody body;
        readonly ArrowShapeBuilder arrowShapeBuilder;
    }

}
