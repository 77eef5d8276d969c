/*
 * Shows the points of the series behind the selected chart-designer node in a grid, and sends grid
 * edits back into that series through the diagram's undo manager. Selecting a node resolves its
 * series, which refills the bindable Points collection from the series points. Each edit runs in
 * an undo transaction whose apply function takes a state object and returns the inverse state,
 * finding the series and point again through finders. Each apply step refreshes Points from the
 * series afterward. Value columns other than the color column are unbound and use an index kept in
 * the column's Tag.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class SeriesPointsEditor : Control {
		public static readonly DependencyProperty SelectedNodeProperty;

		public static readonly DependencyProperty PointsProperty;
		static readonly DependencyPropertyKey PointsPropertyKey;

		public static readonly DependencyProperty SeriesProperty;
		static readonly DependencyPropertyKey SeriesPropertyKey;

		/// <summary>
		/// Points and Series are registered read-only, so only this control assigns them. A
		/// SelectedNode change calls OnSelectedNodeChanged, and a Series change calls
		/// OnSeriesChanged.
		/// </summary>
		static SeriesPointsEditor() {
			DependencyPropertyRegistrator<SeriesPointsEditor>.New()
				.Register(d => d.SelectedNode, out SelectedNodeProperty, (ChartElementNodeBase)null,
					 d => d.OnSelectedNodeChanged())
				.RegisterReadOnly(d => d.Points, out PointsPropertyKey, out PointsProperty, (ObservableCollection<SeriesPoint>)null)
				.RegisterReadOnly(d => d.Series, out SeriesPropertyKey, out SeriesProperty, (Series)null, d => d.OnSeriesChanged())
				.OverrideDefaultStyleKey();
		}

		public SeriesPointsEditor() {
			// The collection is created once per instance. Later updates clear and refill this
			// same instance rather than replacing it.
			Points = new ObservableCollection<SeriesPoint>();
		}

		public ChartElementNodeBase SelectedNode {
			get { return (ChartElementNodeBase)GetValue(SelectedNodeProperty); }
			set { SetValue(SelectedNodeProperty, value); }
		}
		void OnSelectedNodeChanged() {
			// Points is cleared first because a non-series node sets Series to null, and
			// OnSeriesChanged then returns without refilling, so the grid must not keep the
			// previous series' points.
			Points.Clear();
			// For any node that is not a SeriesPointsNode the cast yields null, With passes that
			// null on, and Series becomes null.
			Series = (SelectedNode as SeriesPointsNode).With(x => x.Component.Owner);
		}

		public ObservableCollection<SeriesPoint> Points {
			get { return (ObservableCollection<SeriesPoint>)GetValue(PointsProperty); }
			private set { SetValue(PointsPropertyKey, value); }
		}


		public Series Series {
			get { return (Series)GetValue(SeriesProperty); }
			private set { SetValue(SeriesPropertyKey, value); }
		}

		void OnSeriesChanged() {
			if(Series == null)
				return;
			UpdatePoints(Series.Points);
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// The template must supply a GridControl named PART_GridControl whose view is a
			// TableView, or these casts throw.
			var pointsGrid = (GridControl)GetTemplateChild("PART_GridControl");
			var tableView = (TableView)pointsGrid.View;
			tableView.RowUpdated += OnRowUpdated;
			tableView.CellValueChanged += OnCellValueChanged;
			pointsGrid.CustomUnboundColumnData += OnCustomUnboundColumnData;
		}


		/// <summary>
		/// A DateTime value scale gets the date accessor; every other scale type is treated as
		/// numeric.
		/// </summary>
		IPointValuesAccessor CreatePointValuesAccessor(SeriesPoint point, ScaleType scaleType) {
			if(scaleType == ScaleType.DateTime)
				return new DateTimePointValuesAccessor(point);
			return new NumericPointValuesAccessor(point);
		}
		/// <summary>
		/// Adds the series' own point objects in series order, so grid rows and chart points are
		/// the same instances.
		/// </summary>
		void UpdatePoints(SeriesPointCollection points) {
			Points.Clear();
			foreach(SeriesPoint point in points) {
				Points.Add(point);
			}
		}

		/// <summary>
		/// Holds what is needed to insert a point: a factory for the point, a finder for the series
		/// diagram item and the insert position in the series' Points.
		/// </summary>
		class AddItemState<T> {
			public AddItemState(Func<T> item, DiagramItemFinder owner, int index) {
				Item = item;
				Owner = owner;
				Index = index;
			}
			readonly internal Func<T> Item;
			readonly internal DiagramItemFinder Owner;
			readonly internal int Index;
		}
		class RemoveItemState<T> {
			public RemoveItemState(DiagramItemFinder owner, int index) {
				Owner = owner;
				Index = index;
			}
			readonly internal DiagramItemFinder Owner;
			readonly internal int Index;
		}
		/// <summary>
		/// The apply functions below return a state with OldValue and NewValue swapped, so one
		/// function serves as both do and undo.
		/// </summary>
		class SetPointValueStateCore {
			readonly DiagramItemFinder seriesFinder;
			readonly IItemFinder<SeriesPoint> seriesPointFinder;
			readonly object oldValue;
			readonly object newValue;

			public SetPointValueStateCore(DiagramItemFinder seriesFinder, IItemFinder<SeriesPoint> seriesPointFinder, object oldValue, object newValue) {
				this.seriesFinder = seriesFinder;
				this.seriesPointFinder = seriesPointFinder;
				this.oldValue = oldValue;
				this.newValue = newValue;
			}
			public DiagramItemFinder SeriesFinder { get { return seriesFinder; } }
			public IItemFinder<SeriesPoint> SeriesPointFinder { get { return seriesPointFinder; } }
			public object OldValue { get { return oldValue; } }
			public object NewValue { get { return newValue; } }
		}

		class SetPointValueState : SetPointValueStateCore {
			readonly string propertyName;

			public SetPointValueState(DiagramItemFinder seriesFinder, IItemFinder<SeriesPoint> seriesPointFinder, string propertyName, object oldValue, object newValue)
				: base(seriesFinder, seriesPointFinder, oldValue, newValue) {
				this.propertyName = propertyName;
			}
			public string PropertyName { get { return propertyName; } }
		}

		class SetPointDynamicValueState : SetPointValueStateCore {
			readonly int valueIndex;
			public SetPointDynamicValueState(DiagramItemFinder seriesFinder, IItemFinder<SeriesPoint> seriesPointFinder, int valueIndex, object oldValue, object newValue)
				: base(seriesFinder, seriesPointFinder, oldValue, newValue) {
				this.valueIndex = valueIndex;
			}
			public int ValueIndex { get { return valueIndex; } }
		}

		/// <summary>
		/// Finds the point by its stored index in the series' Points, and re-reads the series from
		/// its diagram item on every call.
		/// </summary>
		sealed class SeriesPointFinder : IItemFinder<SeriesPoint> {
			readonly DiagramItemFinder seriesFinder;
			readonly int seriesPointIndex;

			public SeriesPointFinder(DiagramItemFinder seriesFinder, int seriesPointIndex) {
				this.seriesFinder = seriesFinder;
				this.seriesPointIndex = seriesPointIndex;
			}

			SeriesPoint IItemFinder<SeriesPoint>.FindItem() {
				var item = (XRChartElementDiagramItem)seriesFinder.FindItem();
				var series = (Series)item.XRObject;
				return series.Points[seriesPointIndex];
			}
		}

		/// <summary>
		/// The inverse state uses the same index, so inserting at position 3 is undone by removing
		/// position 3.
		/// </summary>
		RemoveItemState<SeriesPoint> AddItem(AddItemState<SeriesPoint> state) {
			SeriesPoint point = state.Item();
			var seriesDiagramItem = (ChartDesignerSeriesDiagramItem)state.Owner.FindItem();
			seriesDiagramItem.XRObject.Points.Insert(state.Index, point);
			UpdatePoints(seriesDiagramItem.XRObject.Points);
			return new RemoveItemState<SeriesPoint>(state.Owner, state.Index);
		}
		AddItemState<SeriesPoint> RemoveItem(RemoveItemState<SeriesPoint> state) {
			var seriesDiagramItem = (ChartDesignerSeriesDiagramItem)state.Owner.FindItem();
			// The point is cloned before removal so the returned state can re-insert an equal
			// point at the same index through its closure.
			var point = (SeriesPoint)seriesDiagramItem.XRObject.Points[state.Index].Clone();
			seriesDiagramItem.XRObject.Points.RemoveAt(state.Index);
			UpdatePoints(seriesDiagramItem.XRObject.Points);
			return new AddItemState<SeriesPoint>(() => point, state.Owner, state.Index);
		}
		SetPointDynamicValueState SetPointDynamicValue(SetPointDynamicValueState state) {
			var point = state.SeriesPointFinder.FindItem();
			var series = (Series)((XRChartElementDiagramItem)state.SeriesFinder.FindItem()).XRObject;
			// A null or empty-string value marks the point empty instead of being written, so the
			// accessor is not used in that case.
			if(state.NewValue == null || state.NewValue.Equals(string.Empty)) {
				point.IsEmpty = true;
			}
			else {
				point.IsEmpty = false;
				var valuesAccessor = CreatePointValuesAccessor(point, series.ValueScaleType);
				valuesAccessor[state.ValueIndex] = state.NewValue;
			}
			UpdatePoints(series.Points);
			// Old and new values are swapped, so applying the returned state restores the previous
			// value.
			return new SetPointDynamicValueState(state.SeriesFinder, state.SeriesPointFinder, state.ValueIndex, state.NewValue, state.OldValue);
		}
		SetPointValueState SetPointValue(SetPointValueState state) {
			// Looks up the SeriesPoint property by the stored name through TypeDescriptor and
			// wraps it in a proxy descriptor, which then sets the new value on the point.
			var descriptor = XRProxyPropertyDescriptor.Create<SeriesPoint>(null,
				TypeDescriptor.GetProperties(typeof(SeriesPoint))[state.PropertyName], x => x);
			descriptor.SetValue(state.SeriesPointFinder.FindItem(), state.NewValue);
			var series = (Series)((XRChartElementDiagramItem)state.SeriesFinder.FindItem()).XRObject;
			UpdatePoints(series.Points);
			return new SetPointValueState(state.SeriesFinder, state.SeriesPointFinder, state.PropertyName, state.NewValue, state.OldValue);
		}
		void OnRowUpdated(object sender, RowEventArgs e) {
			// Only the grid's new-item row is handled here. Edits to existing rows go through
			// OnCellValueChanged.
			if(e.RowHandle == GridControl.NewItemRowHandle) {
				// The series diagram item is the diagram item of the selected node's parent.
				var seriesDiagramItem = (ChartDesignerSeriesDiagramItem)this.SelectedNode.Parent.GetDiagramItem(null);
				var diagram = seriesDiagramItem.GetDiagram();
				diagram.UndoManager.Execute(transaction => {
					// The committed new row is read as the last item of Points and cloned. An
					// empty argument defaults to "0" before the point is appended at index equal
					// to the series' current point count.
					SeriesPoint point = (SeriesPoint)Points[Points.Count - 1].Clone();
					if(string.IsNullOrEmpty(point.Argument))
						point.Argument = "0";
					transaction.Execute(new AddItemState<SeriesPoint>(() => point, seriesDiagramItem.GetFinder(), seriesDiagramItem.XRObject.Points.Count), AddItem, RemoveItem);
					// Tells the selected node its properties changed after the point is added.
					this.SelectedNode.RaisePropertiesChanged();
				}, true);
			}
		}
		void OnCellValueChanged(object sender, CellValueChangedEventArgs e) {
			// Cells of the new-item row are skipped, because that row is committed as a whole in
			// OnRowUpdated.
			if(e.RowHandle != GridControl.NewItemRowHandle) {
				var seriesDiagramItem = (ChartDesignerSeriesDiagramItem)this.SelectedNode.Parent.GetDiagramItem(null);
				var seriesPoint = (SeriesPoint)e.Row;
				var diagram = seriesDiagramItem.GetDiagram();
				diagram.UndoManager.Execute(transaction => {
					// The finder takes the point's index in the series at the moment it is built.
					Func<SeriesPoint, SeriesPointFinder> finder = (x) => new SeriesPointFinder(seriesDiagramItem.GetFinder(), seriesDiagramItem.XRObject.Points.IndexOf(x));
					string propertyName = e.Column.FieldName;
					// Unbound columns other than the color column hold point values. Their Tag
					// gives the value index and goes through SetPointDynamicValue.
					if(e.Column.IsUnbound && propertyName != "UnboundColor") {
						var valueIndex = (int)e.Column.Tag;
						var state = new SetPointDynamicValueState(seriesDiagramItem.GetFinder(), finder(seriesPoint), valueIndex, e.OldValue, e.Value);
						transaction.Execute(state, SetPointDynamicValue, SetPointDynamicValue);
						return;
					}
					if(propertyName == "UnboundColor")
						propertyName = "Color";
					transaction.Execute(new SetPointValueState(seriesDiagramItem.GetFinder(), finder(seriesPoint), propertyName, e.OldValue, e.Value), SetPointValue, SetPointValue);
				}, true);
			}
		}
		/// <summary>
		/// Supplies and stores unbound cell values for the grid row at the given list index.
		/// </summary>
		void OnCustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
			var gridControl = (GridControl)sender;
			var point = (SeriesPoint)gridControl.GetRowByListIndex(e.ListSourceRowIndex);
			if(e.Column.FieldName == "UnboundColor") {
				if(e.IsGetData) {
					var color = point.Color;
					// Converts the System.Drawing color to a WPF color channel by channel; the set
					// branch converts back the same way.
					e.Value = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
				}
				else if(e.IsSetData) {
					var color = (System.Windows.Media.Color)e.Value;
					point.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
				}
				return;
			}

			var valuesAccessor = CreatePointValuesAccessor(point, Series.ValueScaleType);
			var valueIndex = (int)e.Column.Tag;
			if(e.IsGetData) {
				// An empty point shows an empty string in every value column instead of its stored
				// values.
				e.Value = point.IsEmpty ? string.Empty : valuesAccessor[valueIndex];
			}
			else if(e.IsSetData) {
				// As in SetPointDynamicValue, a null or empty-string entry marks the point empty
				// and leaves its values unwritten.
				if(e.Value == null || e.Value.Equals(string.Empty)) {
					point.IsEmpty = true;
				}
				else
					valuesAccessor[valueIndex] = e.Value;
			}
		}
	}
}
