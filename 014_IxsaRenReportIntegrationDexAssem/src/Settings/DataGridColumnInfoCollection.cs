/*
 * Snapshots a data grid's column layout into DataGridColumnInfo entries and later copies those
 * entries back onto the columns, matching them by index.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DexAssembly.Settings
{
    public class DataGridColumnInfoCollection : Collection<DataGridColumnInfo>
    {
        /// <summary>
        /// Appends one entry per column in collection order without clearing first, so calling it
        /// on a filled collection leaves the old entries ahead of the new ones.
        /// </summary>
        public void AddColumns(Collection<DataGridColumn> columns)
        {
            foreach (var column in columns)
            {
                Add(new DataGridColumnInfo
                {
                    DisplayIndex = column.DisplayIndex,
                    SortDirection = column.SortDirection,
                    Visibility = column.Visibility,
                    Width = column.Width
                });
            }
        }

        public void UpdateColumns(Collection<DataGridColumn> columns)
        {
            // Restores only when the counts match; if columns were added or removed since the
            // snapshot, no column is changed.
            if (columns.Count == Count)
            {
                for (var i = 0; i < Count; i++)
                {
                    columns[i].DisplayIndex = this[i].DisplayIndex;
                    columns[i].SortDirection = this[i].SortDirection;
                    columns[i].Visibility = this[i].Visibility;
                    columns[i].Width = this[i].Width;
                }
            }
        }
    }
}
