/*
 * Extends the WPF GridView so that each GridViewColumn2 added to Columns is given this view
 * through its GridView property. A column needs that link to remove itself from the view and
 * insert itself back when its visibility changes.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DexAssembly.Controls
{
    public class GridView2 : GridView
    {
        #region Public Constructors

        public GridView2()
        {
            Columns.CollectionChanged += Columns_CollectionChanged;
        }

        #endregion Public Constructors

        #region Private Methods

        void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var newItem in e.NewItems)
                {
                    // A column that already holds a view reference is left as it is, so re-adding
                    // it does not move the link.
                    if (newItem is GridViewColumn2 gridViewColumn2 && gridViewColumn2.GridView == null)
                    {
                        gridViewColumn2.GridView = this;
                    }
                }
            }
        }

        #endregion Private Methods
    }
}
