/*
 * Extends the DataGrid with three additions: a PreKeyDown event raised before the grid's own key
 * handling, twenty Visibility dependency properties that each drive one column by position, and a
 * RowDoubleClickCommand run when a row is double clicked. Each ColumnNVisibility property writes,
 * through its change callback, to Columns[N-1] if that column exists at that moment, so the grid's
 * columns must already be in place for a setting to take effect. A left-button handler registered
 * in the constructor catches double clicks, finds the row from the clicked element, and runs the
 * command only when CanExecute allows it.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// A dervied form of the DataGrid with column toggled visibility
    /// and a double click event for a row.
    /// </summary>
    public class DataGrid2 : DataGrid
    {
        /// <summary>
        /// Raised from OnKeyDown with the same KeyEventArgs instance that the grid then processes,
        /// so subscribers see every key that reaches this override.
        /// </summary>
        public event KeyEventHandler PreKeyDown;
        /// <summary>
        /// OnKeyDown is overridden rather than KeyDown being subscribed, so that PreKeyDown fires
        /// ahead of the grid's built-in key handling, which happens in the base method.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With no subscribers the null-conditional skips the call. Moving this after
            // base.OnKeyDown would let the grid act on keys such as arrows or Enter before
            // subscribers see them.
            PreKeyDown?.Invoke(this, e);
            base.OnKeyDown(e);
        }

        #region Column Visibility Control Dependency Properties and Callbacks

        // Column1Visibility is a dependency property that controls the visibility
        // of a column of the DataGrid. If the caller updates this property, then
        // the column is updated to the new property value.

        public static readonly DependencyProperty Column1VisibilityProperty = DependencyProperty.Register("Column1Visibility", typeof(Visibility), typeof(DataGrid2),
          new PropertyMetadata(Visibility.Visible, OnColumn1VisibilityChanged));
        /// <summary>
        /// Column1 through Column20 follow the same pattern: property N is registered with a
        /// Visible default, and its callback writes the new value to Columns[N-1].
        /// </summary>
        public Visibility Column1Visibility
        {
            // The value comes from the dependency property store, so it reports what was last set
            // even when the callback could not apply it to a column.
            get { return (Visibility)GetValue(Column1VisibilityProperty); }
            set { SetValue(Column1VisibilityProperty, value); }
        }
        /// <summary>
        /// Runs only when the value actually changes, so leaving the default Visible never touches
        /// the column. The property maps one-based to the zero-based column index (Column1 is
        /// Columns[0]). A value set before the grid holds the column is skipped and not re-applied
        /// later.
        /// </summary>
        private static void OnColumn1VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            // The null-conditional covers an instance that is not a DataGrid2; the count check
            // skips a column the grid does not hold.
            if (dataGrid2?.Columns.Count > 0 && dataGrid2.Columns[0] != null)
            {
                // e.NewValue holds a Visibility here because the property is registered with that
                // type.
                dataGrid2.Columns[0].Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// Example: setting Column2Visibility to Collapsed on a grid with three columns hides
        /// Columns[1], the second column, and leaves the first and third visible.
        /// </summary>
        public static readonly DependencyProperty Column2VisibilityProperty = DependencyProperty.Register("Column2Visibility", typeof(Visibility), typeof(DataGrid2),
         new PropertyMetadata(Visibility.Visible, OnColumn2VisibilityChanged));
        public Visibility Column2Visibility
        {
            get { return (Visibility)GetValue(Column2VisibilityProperty); }
            set { SetValue(Column2VisibilityProperty, value); }
        }
        /// <summary>
        /// Callback for Columns[1]; it acts only when at least two columns exist.
        /// </summary>
        private static void OnColumn2VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            // Count > 1 is tested first. With one column, Columns[1] would be out of range, and &&
            // stops before the indexer is read.
            if (dataGrid2?.Columns.Count > 1 && dataGrid2.Columns[1] != null)
            {
                dataGrid2.Columns[1].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column3VisibilityProperty = DependencyProperty.Register("Column3Visibility", typeof(Visibility), typeof(DataGrid2),
         new PropertyMetadata(Visibility.Visible, OnColumn3VisibilityChanged));
        public Visibility Column3Visibility
        {
            get { return (Visibility)GetValue(Column3VisibilityProperty); }
            set { SetValue(Column3VisibilityProperty, value); }
        }
        /// <summary>
        /// Example: a grid with two columns gets Column3Visibility = Collapsed. Count is 2, and 2
        /// &gt; 2 is false, so nothing changes. Setting Collapsed again later is a non-change and
        /// does not retry.
        /// </summary>
        private static void OnColumn3VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            // Each callback compares Count against the zero-based index itself, here 2, which is
            // the same as requiring at least three columns.
            if (dataGrid2?.Columns.Count > 2 && dataGrid2.Columns[2] != null)
            {
                dataGrid2.Columns[2].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column4VisibilityProperty = DependencyProperty.Register("Column4Visibility", typeof(Visibility), typeof(DataGrid2),
          new PropertyMetadata(Visibility.Visible, OnColumn4VisibilityChanged));
        public Visibility Column4Visibility
        {
            get { return (Visibility)GetValue(Column4VisibilityProperty); }
            set { SetValue(Column4VisibilityProperty, value); }
        }
        private static void OnColumn4VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 3 && dataGrid2.Columns[3] != null)
            {
                // The index is into the Columns collection, not DisplayIndex, so a column the user
                // has dragged elsewhere is still found by its position in the collection.
                dataGrid2.Columns[3].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column5VisibilityProperty = DependencyProperty.Register("Column5Visibility", typeof(Visibility), typeof(DataGrid2),
         new PropertyMetadata(Visibility.Visible, OnColumn5VisibilityChanged));
        public Visibility Column5Visibility
        {
            get { return (Visibility)GetValue(Column5VisibilityProperty); }
            set { SetValue(Column5VisibilityProperty, value); }
        }
        private static void OnColumn5VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 4 && dataGrid2.Columns[4] != null)
            {
                // Only the column object is changed. The bound data and the grid's items are
                // untouched, so hiding a column does not remove its values from the rows.
                dataGrid2.Columns[4].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column6VisibilityProperty = DependencyProperty.Register("Column6Visibility", typeof(Visibility), typeof(DataGrid2),
         new PropertyMetadata(Visibility.Visible, OnColumn6VisibilityChanged));
        public Visibility Column6Visibility
        {
            get { return (Visibility)GetValue(Column6VisibilityProperty); }
            set { SetValue(Column6VisibilityProperty, value); }
        }
        private static void OnColumn6VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // When d is not a DataGrid2, the as-cast yields null and dataGrid2?.Columns.Count is
            // null. Because null > 5 evaluates to false, the block is skipped without an
            // exception.
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 5 && dataGrid2.Columns[5] != null)
            {
                dataGrid2.Columns[5].Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// Column7 to Column20 differ from the properties above only in the column index, which is
        /// one less than the number in the property name.
        /// </summary>
        public static readonly DependencyProperty Column7VisibilityProperty = DependencyProperty.Register("Column7Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn7VisibilityChanged));
        public Visibility Column7Visibility
        {
            get { return (Visibility)GetValue(Column7VisibilityProperty); }
            set { SetValue(Column7VisibilityProperty, value); }
        }
        private static void OnColumn7VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 6 && dataGrid2.Columns[6] != null)
            {
                dataGrid2.Columns[6].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column8VisibilityProperty = DependencyProperty.Register("Column8Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn8VisibilityChanged));
        public Visibility Column8Visibility
        {
            get { return (Visibility)GetValue(Column8VisibilityProperty); }
            set { SetValue(Column8VisibilityProperty, value); }
        }
        /// <summary>
        /// If the grid's columns are cleared and rebuilt, the new columns start with their own
        /// Visibility, and this callback does not run again unless the property value changes.
        /// </summary>
        private static void OnColumn8VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 7 && dataGrid2.Columns[7] != null)
            {
                dataGrid2.Columns[7].Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// The registered name string must match the CLR property name for XAML and bindings to
        /// find the property.
        /// </summary>
        public static readonly DependencyProperty Column9VisibilityProperty = DependencyProperty.Register("Column9Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn9VisibilityChanged));
        public Visibility Column9Visibility
        {
            get { return (Visibility)GetValue(Column9VisibilityProperty); }
            set { SetValue(Column9VisibilityProperty, value); }
        }
        private static void OnColumn9VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 8 && dataGrid2.Columns[8] != null)
            {
                dataGrid2.Columns[8].Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// Example: Column10Visibility maps to Columns[9], so a grid with nine columns (indexes 0
        /// to 8) ignores it, since 9 &gt; 9 is false.
        /// </summary>
        public static readonly DependencyProperty Column10VisibilityProperty = DependencyProperty.Register("Column10Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn10VisibilityChanged));
        public Visibility Column10Visibility
        {
            get { return (Visibility)GetValue(Column10VisibilityProperty); }
            set { SetValue(Column10VisibilityProperty, value); }
        }
        private static void OnColumn10VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 9 && dataGrid2.Columns[9] != null)
            {
                dataGrid2.Columns[9].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column11VisibilityProperty = DependencyProperty.Register("Column11Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn11VisibilityChanged));
        public Visibility Column11Visibility
        {
            get { return (Visibility)GetValue(Column11VisibilityProperty); }
            set { SetValue(Column11VisibilityProperty, value); }
        }
        /// <summary>
        /// Each callback is static, as dependency property callbacks must be. The instance arrives
        /// as d, so one registration serves every DataGrid2.
        /// </summary>
        private static void OnColumn11VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 10 && dataGrid2.Columns[10] != null)
            {
                dataGrid2.Columns[10].Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// Because the default is Visible, a DataGrid2 that never sets this property leaves
        /// Columns[11] with whatever visibility the column itself declares.
        /// </summary>
        public static readonly DependencyProperty Column12VisibilityProperty = DependencyProperty.Register("Column12Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn12VisibilityChanged));
        public Visibility Column12Visibility
        {
            get { return (Visibility)GetValue(Column12VisibilityProperty); }
            set { SetValue(Column12VisibilityProperty, value); }
        }
        private static void OnColumn12VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 11 && dataGrid2.Columns[11] != null)
            {
                dataGrid2.Columns[11].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column13VisibilityProperty = DependencyProperty.Register("Column13Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn13VisibilityChanged));
        public Visibility Column13Visibility
        {
            get { return (Visibility)GetValue(Column13VisibilityProperty); }
            set { SetValue(Column13VisibilityProperty, value); }
        }
        private static void OnColumn13VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 12 && dataGrid2.Columns[12] != null)
            {
                // Writing Visible to a column declared hidden in XAML shows it, because the
                // callback does not compare against the column's own current value.
                dataGrid2.Columns[12].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column14VisibilityProperty = DependencyProperty.Register("Column14Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn14VisibilityChanged));
        public Visibility Column14Visibility
        {
            get { return (Visibility)GetValue(Column14VisibilityProperty); }
            set { SetValue(Column14VisibilityProperty, value); }
        }
        private static void OnColumn14VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 13 && dataGrid2.Columns[13] != null)
            {
                dataGrid2.Columns[13].Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// As dependency properties, these can be the target of a binding or a style setter, and
        /// every change made that way passes through the callback below.
        /// </summary>
        public static readonly DependencyProperty Column15VisibilityProperty = DependencyProperty.Register("Column15Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn15VisibilityChanged));
        public Visibility Column15Visibility
        {
            get { return (Visibility)GetValue(Column15VisibilityProperty); }
            set { SetValue(Column15VisibilityProperty, value); }
        }
        private static void OnColumn15VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 14 && dataGrid2.Columns[14] != null)
            {
                dataGrid2.Columns[14].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column16VisibilityProperty = DependencyProperty.Register("Column16Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn16VisibilityChanged));
        public Visibility Column16Visibility
        {
            get { return (Visibility)GetValue(Column16VisibilityProperty); }
            set { SetValue(Column16VisibilityProperty, value); }
        }
        private static void OnColumn16VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 15 && dataGrid2.Columns[15] != null)
            {
                dataGrid2.Columns[15].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column17VisibilityProperty = DependencyProperty.Register("Column17Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn17VisibilityChanged));
        public Visibility Column17Visibility
        {
            get { return (Visibility)GetValue(Column17VisibilityProperty); }
            set { SetValue(Column17VisibilityProperty, value); }
        }
        private static void OnColumn17VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 16 && dataGrid2.Columns[16] != null)
            {
                dataGrid2.Columns[16].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column18VisibilityProperty = DependencyProperty.Register("Column18Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn18VisibilityChanged));
        public Visibility Column18Visibility
        {
            get { return (Visibility)GetValue(Column18VisibilityProperty); }
            set { SetValue(Column18VisibilityProperty, value); }
        }
        private static void OnColumn18VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 17 && dataGrid2.Columns[17] != null)
            {
                dataGrid2.Columns[17].Visibility = (Visibility)e.NewValue;
            }
        }

        public static readonly DependencyProperty Column19VisibilityProperty = DependencyProperty.Register("Column19Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn19VisibilityChanged));
        public Visibility Column19Visibility
        {
            get { return (Visibility)GetValue(Column19VisibilityProperty); }
            set { SetValue(Column19VisibilityProperty, value); }
        }
        private static void OnColumn19VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 18 && dataGrid2.Columns[18] != null)
            {
                dataGrid2.Columns[18].Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// Column20Visibility is the last of these properties. Columns[20] and beyond have no
        /// matching property and keep their own visibility.
        /// </summary>
        public static readonly DependencyProperty Column20VisibilityProperty = DependencyProperty.Register("Column20Visibility", typeof(Visibility), typeof(DataGrid2),
              new PropertyMetadata(Visibility.Visible, OnColumn20VisibilityChanged));
        public Visibility Column20Visibility
        {
            get { return (Visibility)GetValue(Column20VisibilityProperty); }
            set { SetValue(Column20VisibilityProperty, value); }
        }
        private static void OnColumn20VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid2 = d as DataGrid2;
            if (dataGrid2?.Columns.Count > 19 && dataGrid2.Columns[19] != null)
            {
                // NewValue is used, not the property getter, so the write reflects the value that
                // triggered this callback.
                dataGrid2.Columns[19].Visibility = (Visibility)e.NewValue;
            }
        }

        #endregion // Column Visibility Control Dependency Properties and Callbacks

        #region RowDoubleClick Dependency Property and Callback

        /// <summary>
        /// This dependency property supports a double click action per row.
        /// </summary>
        public static readonly DependencyProperty RowDoubleClickCommandProperty =
            DependencyProperty.Register("RowDoubleClickCommand", typeof(DelegateCommand<DataGridRow>),
                                        typeof(DataGrid2),
                                        new PropertyMetadata(OnRowDoubleClickCommandChanged));

        /// <summary>
        /// The command executed with the row that was double clicked.
        /// </summary>
        public DelegateCommand<DataGridRow> RowDoubleClickCommand
        {
            // The value is null until set, and while it is null a double click does nothing.
            get { return (DelegateCommand<DataGridRow>)GetValue(RowDoubleClickCommandProperty); }
            set { SetValue(RowDoubleClickCommandProperty, value); }
        }
        /// <summary>
        /// Nothing needs to happen on change, because the handler reads RowDoubleClickCommand
        /// afresh on every double click, so a replaced command takes effect on the next one.
        /// </summary>
        private static void OnRowDoubleClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// The constructor is the only place the mouse handler is attached, so the handler is in
        /// place for the control's whole life.
        /// </summary>
        public DataGrid2()
        {
            // The final true requests the handler even when the event is already marked handled.
            // The DataGrid's row and cell handling can mark left-button presses handled, so an
            // ordinary subscription might not see them.
            AddHandler(MouseLeftButtonDownEvent,
                       new MouseButtonEventHandler(MouseLeftButtonDownHandler), true);
        }
        /// <summary>
        /// Runs on each left-button press over the grid, including single clicks, which pass
        /// straight through the ClickCount test.
        /// </summary>
        private void MouseLeftButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            // ClickCount counts rapid presses at one spot. A third quick click reports 3, so only
            // the second press of a run executes the command.
            if (e.ClickCount == 2)  // check double click.
            {
                // Use e.OriginalSource to find the selected row rather than
                // DataGrid.SelectedItem because the first MouseLeftButtonDown could alter
                // the selections based upon the DataGrid's selection mode and the point
                // of click.

                var row = ((UIElement)((RoutedEventArgs)e).OriginalSource).FindParentByType<DataGridRow>();
                // The null-conditional turns a missing command into null, and ?? false treats that
                // as not executable. CanExecute also receives the row, so the command can refuse
                // some rows.
                if (RowDoubleClickCommand?.CanExecute(row) ?? false)
                {
                    // The same row instance passed to CanExecute is passed here, so both calls see
                    // the clicked row rather than SelectedItem.
                    RowDoubleClickCommand.Execute(row);
                }
            }

        }
        #endregion // RowDoubleClick Dependency Property and Callback

    }
}
