/*
 * Adds a bindable IsVisible to GridView columns by removing the column from its owning view's
 * Columns collection when it is hidden and inserting it back when it is shown. The owning view
 * comes from the GridView dependency property, which GridView2 sets when the column is added. A
 * change to either GridView or IsVisible runs UpdateColumnVisibility. The index a column held when
 * it was hidden is remembered, so it reappears near the same place. SortMemberPath holds the
 * property name that ListView2 matches against SortDescriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DexAssembly.Controls
{
    public class GridViewColumn2 : GridViewColumn
    {
        #region Public Fields

        /// <summary>
        /// The GridView setter uses SetCurrentValue, so assigning the property does not replace a
        /// binding set on it.
        /// </summary>
        public static readonly DependencyProperty GridViewProperty = DependencyProperty.Register("GridView",
            typeof(GridView), typeof(GridViewColumn2), new PropertyMetadata(OnGridViewChanged));

        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible",
            typeof(bool), typeof(GridViewColumn2), new PropertyMetadata(true, OnIsVisibleChanged));

        public static readonly DependencyProperty SortMemberPathProperty = DependencyProperty.Register("SortMemberPath",
            typeof(string), typeof(GridViewColumn2), new PropertyMetadata(OnSortMemberPathChanged));

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// The index the column held when it was last removed. It starts at 0, so a column that is
        /// hidden before it ever appears in the view comes back as the first column.
        /// </summary>
        int columnLastPosition;

        #endregion Private Fields

        #region Public Properties

        public GridView GridView
        {
            get => (GridView)GetValue(GridViewProperty);

            set => SetCurrentValue(GridViewProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public string SortMemberPath
        {
            get => (string)GetValue(SortMemberPathProperty);
            set => SetValue(SortMemberPathProperty, value);
        }

        #endregion Public Properties

        #region Private Methods

        static void OnGridViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GridViewColumn2 gridViewColumn2)
            {
                gridViewColumn2.UpdateColumnVisibility();
            }
        }

        static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GridViewColumn2 gridViewColumn2)
            {
                gridViewColumn2.UpdateColumnVisibility();
            }
        }

        static void OnSortMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        void UpdateColumnVisibility()
        {
            if (GridView != null)
            {
                if (IsVisible)
                {
                    if (!GridView.Columns.Contains(this))
                    {
                        // The index is clamped to Count because other columns may have been
                        // removed in the meantime; for example, a last position of 5 with 3
                        // columns now present inserts at 3, the end.
                        var columnPosition = Math.Min(columnLastPosition, GridView.Columns.Count);

                        GridView.Columns.Insert(columnPosition, this);
                    }
                }
                else
                {
                    if (GridView.Columns.Contains(this))
                    {
                        columnLastPosition = GridView.Columns.IndexOf(this);

                        GridView.Columns.Remove(this);
                    }
                }

                // force update of column widths
                if (GridView.AllowsColumnReorder)
                {
                    // Setting the flag off and then on raises two property changes and leaves the
                    // setting as it was; this happens only when reordering is on.
                    GridView.AllowsColumnReorder = false;
                    GridView.AllowsColumnReorder = true;
                }
            }
        }

        #endregion Private Methods
    }
}
