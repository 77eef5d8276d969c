/*
 * Lays out the wizard's template items as a carousel that fits three items across the visible
 * area. Each measure pass reads the width of the first rendered item, gives every item equal side
 * margins, and publishes one column width per item through Columns before raising ColumnsChanged.
 * Item widths are known only after loading, so the constructor arranges one extra measure on the
 * first Loaded event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class Carousel : ListBoxEdit {
		public static readonly DependencyProperty ItemsCountProperty;

		protected override Size MeasureOverride(Size constraint) {
			double width = 0d;
			double margin = 0d;
			// Before loading, or with no items, width stays 0, so every entry in Columns is 0.
			if(IsLoaded && ListBoxCore.Items.Count > 0) {
				var stackPanel = LayoutHelper.FindElementByType<StackPanel>(this);
				if(stackPanel != null) {
					var sample = stackPanel.Children.OfType<ListBoxEditItem>().First();
					margin = CalcMargins(sample.ActualWidth);
					// Uses the newly computed margins that are applied to every item below.
					width = sample.ActualWidth + margin + margin;
					stackPanel.Children.OfType<ListBoxEditItem>().ForEach(x => { x.Margin = new Thickness(margin, 0d, margin, 0d); });
				}
			}
			if(ItemsSource != null && ItemsSource is IEnumerable) {
				// One entry per item in ItemsSource, each with the same width.
				Columns = (from _ in Enumerable.Range(0, ((IEnumerable)ItemsSource).Cast<object>().Count())
						  select width).ToList();
			} else {
				Columns = new double[0];
			}
			columnsChanged.Do(x => x());
			return base.MeasureOverride(constraint);
		}
		private double CalcMargins(double itemWidth) {
			// Splits the room left after three items into six side margins. Example: a 600-wide
			// area and 150-wide items give floor(150 / 6) = 25, so each column is 200 wide.
			return Math.Floor((this.VisibleArea.Width - itemWidth * 3) / 6);
		}

		public event Action ColumnsChanged {
			add { columnsChanged += value; }
			remove { columnsChanged -= value; }
		}
		event Action columnsChanged;

		public Carousel() {
			Loaded += OnLoaded;
		}

		void OnLoaded(object sender, RoutedEventArgs e) {
			// Unsubscribing means only the first load forces a new measure.
			Loaded -= OnLoaded;
			InvalidateMeasure();
		}

		static Carousel() {
			DependencyPropertyRegistrator<Carousel>.New().OverrideDefaultStyleKey();
		}
		public IEnumerable<double> Columns { get; private set; }
		public Rect VisibleArea { get; set; }
		public void OnAnimationStarted() {

		}
	}

}
