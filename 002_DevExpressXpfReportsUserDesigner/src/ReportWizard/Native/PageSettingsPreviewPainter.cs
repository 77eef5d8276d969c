/*
 * Draws a scaled preview of a page and its margins inside a Grid whose first three children are
 * Borders: the page, a horizontal-margin frame and a vertical-margin frame. The preview is
 * recomputed when the Grid loads and whenever the bound view model raises a margin, orientation or
 * paper-size change. Replacing the view model moves those subscriptions from the old instance to
 * the new one. Each update scales the paper size and all four margins by one factor, so the page
 * fits the Grid's rendered area.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	class PageSettingsPreviewPainter : Behavior<System.Windows.Controls.Grid> {
		public static readonly DependencyProperty ViewModelProperty;

		public IConfigureReportPageSettingsPageView ViewModel {
			get { return (IConfigureReportPageSettingsPageView)GetValue(PageSettingsPreviewPainter.ViewModelProperty); }
			set { SetValue(PageSettingsPreviewPainter.ViewModelProperty, value); }
		}

		/// <summary>
		/// Children are taken by position: index 0 is the page, and 1 and 2 are the margin frames.
		/// A child that is not a Border gives null.
		/// </summary>
		Border Page {
			get { return AssociatedObject.Children[0] as Border; }
		}

		Border HorizontalMargin {
			get { return AssociatedObject.Children[1] as Border; }
		}

		Border VerticalMargin {
			get { return AssociatedObject.Children[2] as Border; }
		}

		static PageSettingsPreviewPainter() {
			DependencyPropertyRegistrator<PageSettingsPreviewPainter>.New().Register<IConfigureReportPageSettingsPageView>((Expression<Func<PageSettingsPreviewPainter, IConfigureReportPageSettingsPageView>>)(d => d.ViewModel), out ViewModelProperty, (IConfigureReportPageSettingsPageView)null, (Action<PageSettingsPreviewPainter, IConfigureReportPageSettingsPageView, IConfigureReportPageSettingsPageView>)((d, o, n) => d.OnViewModelChanged(o, n)), new FrameworkPropertyMetadataOptions?());
		}

		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.Loaded += OnLoaded;
		}

		protected override void OnDetaching() {
			AssociatedObject.Loaded -= OnLoaded;
			base.OnDetaching();
		}

		void OnLoaded(object sender, RoutedEventArgs e) {
			UpdatePreview();
		}

		void UpdatePreview() {
			// Before the Grid loads, RenderSize does not yet reflect layout, so the first update
			// comes from OnLoaded. A null view model has nothing to draw.
			if(!AssociatedObject.IsLoaded || ViewModel == null)
				return;

			var areaSize = AssociatedObject.RenderSize;
			var scale = CalculatePreviewScale(areaSize, new Size(ViewModel.PaperWidth, ViewModel.PaperHeight));

			var pageSize = new Size(ViewModel.PaperWidth * scale, ViewModel.PaperHeight * scale);
			var margin = new Thickness(ViewModel.LeftMargin * scale, ViewModel.TopMargin * scale, ViewModel.RightMargin * scale, ViewModel.BottomMargin * scale);

			// All three Borders get the same size, so the margin frames lie exactly over the page;
			// the margins appear only through the padding set below.
			Page.Width = HorizontalMargin.Width = VerticalMargin.Width = pageSize.Width;
			Page.Height = HorizontalMargin.Height = VerticalMargin.Height = pageSize.Height;

			// The horizontal frame gets only left and right padding and the vertical frame only
			// top and bottom, so together they outline the printable area.
			HorizontalMargin.Padding = new Thickness(margin.Left, 0.0, margin.Right, 0.0);
			VerticalMargin.Padding = new Thickness(0.0, margin.Top, 0.0, margin.Bottom);
		}

		void OnViewModelChanged(IConfigureReportPageSettingsPageView o, IConfigureReportPageSettingsPageView n) {
			// Do runs its lambda only for a non-null instance, so both the first assignment (old
			// value null) and clearing the property (new value null) work.
			o.Do(x => x.MarginChanged -= OnPageSettingsChanged);
			o.Do(x => x.OrientationChanged -= OnPageSettingsChanged);
			o.Do(x => x.PaperSizeChanged -= OnPageSettingsChanged);

			n.Do(x => x.MarginChanged += OnPageSettingsChanged);
			n.Do(x => x.OrientationChanged += OnPageSettingsChanged);
			n.Do(x => x.PaperSizeChanged += OnPageSettingsChanged);
		}

		void OnPageSettingsChanged(object sender, EventArgs e) {
			UpdatePreview();
		}

		/// <summary>
		/// Uses the smaller ratio so the whole page fits. For example, an area of 200×300 and a
		/// page of 850×1100 give ratios of 0.235 and 0.273; the scale is 0.235 and the page is
		/// drawn at about 200×259.
		/// </summary>
		static double CalculatePreviewScale(Size areaSize, Size pageSize) {
			var verticalScale = areaSize.Height / pageSize.Height;
			var horizontalScale = areaSize.Width / pageSize.Width;

			return Math.Min(verticalScale, horizontalScale);
		}
	}
}
