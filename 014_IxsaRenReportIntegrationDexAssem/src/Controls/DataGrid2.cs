/*
 * Extends the WPF DataGrid so each column's sort arrow follows the item view's SortDescriptions,
 * including changes made in code rather than by clicking a header. The constructor subscribes to
 * the description collection's change notifications. On Reset the handler clears the direction on
 * every column. It then applies the direction of each added description and clears the direction
 * for each removed one, matching columns by SortMemberPath.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DexAssembly.Controls
{
    public class DataGrid2 : DataGrid
    {
        #region Public Constructors

        public DataGrid2()
        {
            // The collection is reached through INotifyCollectionChanged; if that cast fails, no
            // syncing is set up and the arrows are left to the base grid.
            if (Items.SortDescriptions is INotifyCollectionChanged incc)
            {
                incc.CollectionChanged += SortDescriptions_CollectionChanged;
            }
        }

        #endregion Public Constructors

        #region Private Methods

        void SortDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var column in Columns)
                {
                    column.SortDirection = null;
                }
            }

            if (e.NewItems != null)
            {
                foreach (SortDescription sortDesc in e.NewItems)
                {
                    SetSortDirection(sortDesc.PropertyName, sortDesc.Direction);
                }
            }

            if (e.OldItems != null)
            {
                foreach (SortDescription sortDesc in e.OldItems)
                {
                    SetSortDirection(sortDesc.PropertyName, null);
                }
            }
        }

        /// <summary>
        /// Only the first column whose SortMemberPath equals the name is changed; a name that
        /// matches no column is ignored.
        /// </summary>
        void SetSortDirection(string sortMemberPath, ListSortDirection? direction)
        {
            var column = this.Columns.FirstOrDefault(c => c.SortMemberPath == sortMemberPath);

            if (column != null)
            {
                column.SortDirection = direction;
            }
        }

        #endregion Private Methods
    }
}
