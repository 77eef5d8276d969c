/*
 * A panel that lays all its children over the same rectangle and switches between a caption and an
 * icon depending on the space it gets. During measure it reads its length along the Orientation
 * axis and compares it with a fixed threshold. From that comparison it sets its own vertical
 * alignment and the CaptionVisibility and IconVisibility properties it exposes. Arrange then gives
 * every child the full final size.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Ribbon;
using DevExpress.XtraPrinting;
using System;


namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BandCaptionPanel : Panel {
		public static readonly DependencyProperty CaptionVisibilityProperty;
		public static readonly DependencyProperty IconVisibilityProperty;
		public static readonly DependencyProperty OrientationProperty;
		/// <summary>
		/// Threshold in device-independent units along the orientation axis. For example, a
		/// vertical panel measured at height 30 shows the icon, while at height 40 it shows the
		/// caption.
		/// </summary>
		const double MinTextLength = 38.0;

		static BandCaptionPanel() {
			// Orientation affects both measure and arrange, so changing it reruns MeasureOverride
			// and recomputes both visibilities. The overrides make the panel invisible to hit
			// testing and left-aligned by default.
			DependencyPropertyRegistrator<BandCaptionPanel>.New()
				.Register(d => d.CaptionVisibility, out CaptionVisibilityProperty, Visibility.Visible)
				.Register(d => d.IconVisibility, out IconVisibilityProperty, Visibility.Hidden)
				.Register(d => d.Orientation, out OrientationProperty, Orientation.Vertical,
					  FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange)
					  .OverrideMetadata(IsHitTestVisibleProperty, false)
					  .OverrideMetadata(HorizontalAlignmentProperty, HorizontalAlignment.Left);

		}

		public Visibility CaptionVisibility {
			get { return (Visibility)GetValue(CaptionVisibilityProperty); }
			set { SetValue(CaptionVisibilityProperty, value); }
		}

		public Visibility IconVisibility {
			get { return (Visibility)GetValue(IconVisibilityProperty); }
			set { SetValue(IconVisibilityProperty, value); }
		}

		public Orientation Orientation {
			get { return (Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		protected override Size MeasureOverride(Size constraint) {
			// An unbounded constraint is positive infinity, which is never below the threshold, so
			// the caption is shown.
			var length = (Orientation == Orientation.Vertical ? constraint.Height : constraint.Width);
			if (length < MinTextLength) {
				VerticalAlignment = VerticalAlignment.Center;
				CaptionVisibility = Visibility.Collapsed;
				IconVisibility = Visibility.Visible;
			} else {
				VerticalAlignment = VerticalAlignment.Stretch;
				CaptionVisibility = Visibility.Visible;
				IconVisibility = Visibility.Collapsed;
			}
			double width = 0, height = 0;
			// Only non-collapsed children are measured. The desired size is the largest width and
			// the largest height among them, because children overlap instead of stacking.
			foreach (var item in Children.Cast<UIElement>().Where(x => x.Visibility != Visibility.Collapsed)) {
				item.Measure(constraint);
				width = Math.Max(width, item.DesiredSize.Width);
				height = Math.Max(height, item.DesiredSize.Height);
			}
			return new Size(width, height);
		}
		protected override Size ArrangeOverride(Size finalSize) {
			// Every child, collapsed ones included, is placed at the origin with the whole final
			// size.
			foreach (UIElement item in Children)
				item.Arrange(new Rect(new Point(), finalSize));
			return finalSize;
		}
	}
}
