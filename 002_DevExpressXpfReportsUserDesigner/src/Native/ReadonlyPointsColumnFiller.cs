/*
 * Builds read-only grid columns for a chart series' points: a bound Argument column, then one
 * unbound string column for each value dimension of the series view. Attaching turns off editing,
 * hooks the unbound-data event and fills the columns, and each later Series change refills them.
 * For each column, the fill step stores the dimension index in Tag, and the event handler reads it
 * back to format that value of the row's point.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Linq.Expressions;
	using System.Windows;
	using DevExpress.Data;
	using DevExpress.Xpf.Grid;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Localization;
	using DevExpress.XtraCharts.Native;

	public class ReadonlyPointsColumnFiller : Behavior<GridControl > {
		public static readonly DependencyProperty SeriesProperty;

		static ReadonlyPointsColumnFiller() {
			DependencyPropertyRegistrator<ReadonlyPointsColumnFiller>.New()
				.Register(
					d => d.Series, out SeriesProperty, (Series)null,
					d => d.OnSeriesChanged()
				);
		}

		public Series Series {
			get { return (Series)GetValue(SeriesProperty); }
			set { SetValue(SeriesProperty, value); }
		}

		void OnSeriesChanged() {
			FillColumns();
		}

		protected override void OnAttached() {
			base.OnAttached();
			// SetCurrentValue turns editing off without replacing any binding or local value that
			// is set on AllowEditing.
			AssociatedObject.View.SetCurrentValue(DataViewBase.AllowEditingProperty, false);
			AssociatedObject.CustomUnboundColumnData += OnCustomUnboundColumnData;
			FillColumns();
		}

		protected override void OnDetaching() {
			base.OnDetaching();
			AssociatedObject.CustomUnboundColumnData -= OnCustomUnboundColumnData;
		}

		static void OnCustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
			var gridControl = (GridControl)sender;
			// The grid's rows are expected to be SeriesPoint objects, since the cast throws for
			// any other row type.
			var point = (SeriesPoint)gridControl.GetRowByListIndex(e.ListSourceRowIndex);
			if(e.IsGetData) {
				// Tag holds the int dimension index that FillColumns assigned, so columns without
				// an int Tag must not be unbound here.
				var dimensionIndex = (int)e.Column.Tag;
				e.Value = point.GetValueString(dimensionIndex);
			}
		}

		void FillColumns() {
			if(!IsAttached) return;

			// Clearing comes before the null check, so setting Series to null leaves an empty grid
			// rather than stale columns.
			AssociatedObject.Columns.Clear();
			if(Series == null) return;

			var columns = AssociatedObject.Columns;

			columns.Add(new GridColumn {
				FieldName = ExpressionHelper.GetPropertyName((SeriesPoint x) => x.Argument),
				Header = ChartLocalizer.GetString(ChartStringId.Argument)
			});

			// With PointDimension 2 the grid gets Argument, then two unbound columns captioned by
			// GetValueCaption(0) and (1) with Tag 0 and 1.
			for(int i = 0; i < ((IViewArgumentValueOptions)Series.View).PointDimension; i++) {
				columns.Add(new GridColumn {
					FieldName = Series.View.GetValueCaption(i),
					UnboundType = UnboundColumnType.String,
					Tag = i
				});
			}
		}
	}
}
