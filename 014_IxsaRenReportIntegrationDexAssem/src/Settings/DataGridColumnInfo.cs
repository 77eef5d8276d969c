/*
 * Holds one data grid column's saved display position, optional sort direction, visibility and
 * width, so the layout can be stored and reapplied.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DexAssembly.Settings
{
    public class DataGridColumnInfo
    {
        public int DisplayIndex { get; set; }

        public ListSortDirection? SortDirection { get; set; }

        public Visibility Visibility { get; set; }

        public DataGridLength Width { get; set; }
    }
}
