/*
 * Saves and restores per-window layout in the application's user settings: DataGrid column state,
 * Grid row and column sizes, and native window placement. Each Initialize method builds a settings
 * key from the window's type name, or a given name, and the control's name. It then hooks
 * SourceInitialized to restore the layout and Closing to save it. Every restore and save is
 * skipped while Shift is held or in a remote session, and any exception is logged instead of
 * thrown. Values pass through lazily created converters to invariant strings and are kept in three
 * string dictionaries, and each save persists the settings.
 */
using IxsaRen.ReportIntegration.DexAssembly.Controls;
using IxsaRen.ReportIntegration.DexAssembly.Settings;
using IxsaRen.ReportIntegration.DexAssembly.Utility;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
    using Properties;

    /// <summary>
    /// The debugger steps over these methods rather than into them.
    /// </summary>
    [DebuggerStepThrough]
    public static class WindowExtensions
    {
        /// <summary>
        /// Each converter is created on first use through its property below and then reused.
        /// </summary>
        static DataGridColumnInfoCollectionConverter dataGridColumnInfoCollectionConverter;
        static GridLengthConverter gridLengthConverter;
        static WindowPlacementConverter windowPlacementConverter;

        /// <summary>
        /// While Shift is held, nothing is restored or saved, so a window opened with Shift shows
        /// its default layout and closing it with Shift keeps the stored layout.
        /// </summary>
        public static bool SaveRestoreAllowed => !Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && !SystemParameters.IsRemoteSession;

        static DataGridColumnInfoCollectionConverter DataGridColumnInfoCollectionConverter => dataGridColumnInfoCollectionConverter ??
            (dataGridColumnInfoCollectionConverter = new DataGridColumnInfoCollectionConverter());

        static GridLengthConverter GridLengthConverter => gridLengthConverter ?? (gridLengthConverter = new GridLengthConverter());

        static WindowPlacementConverter WindowPlacementConverter => windowPlacementConverter ?? (windowPlacementConverter = new WindowPlacementConverter());

        /// <summary>
        /// The handle is zero until the native window exists, which is why the placement work waits
        /// for SourceInitialized.
        /// </summary>
        public static IntPtr GetHandle(this Window window) => new WindowInteropHelper(window).Handle;

        public static IntPtr GetOwner(this Window window) => new WindowInteropHelper(window).Owner;

        public static void InitializeDataGridColumns(this Window window, DataGrid dataGrid, string windowName = null, string dataGridName = null)
        {
            if (window != null && dataGrid != null)
            {
                // For example, a grid named ordersGrid on a MainWindow gives the key
                // MainWindow_ordersGrid. Two windows of the same type share their keys unless
                // windowName is passed.
                var name = string.Join("_", windowName ?? window.GetType().Name, dataGridName ?? dataGrid.Name);

                // Each call adds another pair of handlers, so calling this twice for the same grid
                // restores and saves twice.
                window.SourceInitialized += delegate { RestoreDataGridColumns(dataGrid, name); };
                window.Closing += delegate { SaveDataGridColumns(dataGrid, name); };
            }
        }

        public static void InitializeGridSizing(this Window window, Grid grid, string windowName = null, string gridName = null)
        {
            if (window != null && grid != null)
            {
                // Unlike the DataGrid key, an unnamed Grid falls back to its type name, so two
                // unnamed grids on one window share a key.
                var name = string.Join("_", windowName ?? window.GetType().Name, gridName ??
                    (!string.IsNullOrWhiteSpace(grid.Name) ? grid.Name : grid.GetType().Name));

                window.SourceInitialized += delegate { RestoreGridSizing(grid, name); };
                window.Closing += delegate { SaveGridSizing(grid, name); };
            }
        }

        public static void InitializeWindowPlacement(this Window window, string windowName = null)
        {
            if (window != null)
            {
                var name = windowName ?? window.GetType().Name;

                // The handle is read inside each handler rather than here because it does not
                // exist yet when this method runs.
                window.SourceInitialized += delegate { RestoreWindowPlacement(window.GetHandle(), name); };
                window.Closing += delegate { SaveWindowPlacement(window.GetHandle(), name); };
            }
        }

        static void RestoreDataGridColumns(DataGrid dataGrid, string name)
        {
            try
            {
                if (SaveRestoreAllowed)
                {
                    var value = DataGridColumnSettings.Get(name);

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        // A null result from the converter leaves the columns untouched.
                        var dataGridColumnInfoCollection = (DataGridColumnInfoCollection)DataGridColumnInfoCollectionConverter.ConvertFromInvariantString(value);

                        dataGridColumnInfoCollection?.UpdateColumns(dataGrid.Columns);
                    }
                }
            }
            catch (Exception e)
            {
                e.LogException();
            }
        }

        static void RestoreGridSizing(Grid grid, string name)
        {
            try
            {
                if (SaveRestoreAllowed)
                {
                    // The stored format is column widths and row heights separated by ';', with
                    // each list comma-separated; for example, "100,*;Auto,2*" gives two columns
                    // and two rows.
                    var settings = GridSizingSettings.Get(name)?.Split(';');

                    if (settings != null && settings.Length == 2)
                    {
                        var columnWidths = settings[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        var rowHeights = settings[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        // Sizes are applied only when both counts match the grid's current
                        // definitions, so a layout saved before rows or columns were added or
                        // removed is ignored.
                        if (columnWidths.Length == grid.ColumnDefinitions.Count && rowHeights.Length == grid.RowDefinitions.Count)
                        {
                            for (var i = 0; i < grid.ColumnDefinitions.Count; i++)
                            {
                                grid.ColumnDefinitions[i].Width = (GridLength)GridLengthConverter.ConvertFromInvariantString(columnWidths[i]);
                            }

                            for (var i = 0; i < grid.RowDefinitions.Count; i++)
                            {
                                grid.RowDefinitions[i].Height = (GridLength)GridLengthConverter.ConvertFromInvariantString(rowHeights[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.LogException();
            }
        }

        static void RestoreWindowPlacement(IntPtr windowHandle, string name)
        {
            try
            {
                if (SaveRestoreAllowed)
                {
                    var value = WindowPlacementSettings.Get(name);

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        var windowPlacement = (WindowPlacement)WindowPlacementConverter.ConvertFromInvariantString(value);

                        // A window saved while minimized reopens maximized if it was maximized
                        // before minimizing, and in its normal state otherwise; it never reopens
                        // minimized.
                        if (windowPlacement.ShowCommand == WindowPlacement.SW_SHOWMINIMIZED)
                        {
                            if ((windowPlacement.Flags & WindowPlacement.WPF_RESTORETOMAXIMIZED) != 0)
                            {
                                windowPlacement.ShowCommand = WindowPlacement.SW_SHOWMAXIMIZED;
                            }
                            else
                            {
                                windowPlacement.ShowCommand = WindowPlacement.SW_SHOWNORMAL;
                            }
                        }

                        // SetWindowPlacement applies the position, size and show state to the
                        // native window in one call.
                        NativeMethods.SetWindowPlacement(windowHandle, ref windowPlacement);
                    }
                }
            }
            catch (Exception e)
            {
                e.LogException();
            }
        }

        static void SaveDataGridColumns(DataGrid dataGrid, string name)
        {
            try
            {
                if (SaveRestoreAllowed)
                {
                    var value = new DataGridColumnInfoCollection();

                    value?.AddColumns(dataGrid.Columns);

                    DataGridColumnSettings.Save(name, DataGridColumnInfoCollectionConverter.ConvertToInvariantString(value));
                }
            }
            catch (Exception e)
            {
                e.LogException();
            }
        }

        static void SaveGridSizing(Grid grid, string name)
        {
            try
            {
                if (SaveRestoreAllowed)
                {
                    // Lengths are rounded before saving, so a width of 120.4 is stored as 120,
                    // while Auto and star lengths keep their unit type.
                    GridSizingSettings.Save(name, string.Join(";",
                        string.Join(",", grid.ColumnDefinitions.Select(c => GridLengthConverter.ConvertToInvariantString(RoundGridLength(c.Width)))),
                        string.Join(",", grid.RowDefinitions.Select(r => GridLengthConverter.ConvertToInvariantString(RoundGridLength(r.Height))))));
                }
            }
            catch (Exception e)
            {
                e.LogException();
            }
        }

        static void SaveWindowPlacement(IntPtr windowHandle, string name)
        {
            try
            {
                if (SaveRestoreAllowed)
                {
                    NativeMethods.GetWindowPlacement(windowHandle, out var windowPlacement);

                    var value = WindowPlacementConverter.ConvertToInvariantString(windowPlacement);

                    // An empty conversion result is not stored, so any placement saved earlier is
                    // kept.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        WindowPlacementSettings.Save(name, value);
                    }
                }
            }
            catch (Exception e)
            {
                e.LogException();
            }
        }

        /// <summary>
        /// Math.Round rounds midpoints to even by default: 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        internal static GridLength RoundGridLength(GridLength value)
        {
            return new GridLength(Math.Round(value.Value), value.GridUnitType);
        }

        /// <summary>
        /// Wraps the DataGridColumnSettings user setting and puts an empty dictionary in place the
        /// first time the setting is null; the two classes below follow the same pattern for their
        /// own settings.
        /// </summary>
        static class DataGridColumnSettings
        {
            static SerializableStringDictionary Settings
            {
                get
                {
                    if (Properties.Settings.Default.DataGridColumnSettings == null)
                    {
                        Properties.Settings.Default.DataGridColumnSettings = new SerializableStringDictionary();
                    }

                    return Properties.Settings.Default.DataGridColumnSettings;
                }
            }

            /// <summary>
            /// Callers treat a null or whitespace result as nothing saved for that name.
            /// </summary>
            internal static string Get(string name) => Settings[name];

            internal static void Save(string name, string value)
            {
                Settings[name] = value;
                // Each Save persists all user settings at once, not only this entry.
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Backs the Grid sizing strings kept under GridSizeSettings.
        /// </summary>
        static class GridSizingSettings
        {
            static SerializableStringDictionary Settings
            {
                get
                {
                    if (Properties.Settings.Default.GridSizeSettings == null)
                    {
                        Properties.Settings.Default.GridSizeSettings = new SerializableStringDictionary();
                    }

                    return Properties.Settings.Default.GridSizeSettings;
                }
            }

            internal static string Get(string name) => Settings[name];

            internal static void Save(string name, string value)
            {
                Settings[name] = value;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Backs the native window placement strings.
        /// </summary>
        static class WindowPlacementSettings
        {
            static SerializableStringDictionary Settings
            {
                get
                {
                    if (Properties.Settings.Default.WindowPlacementSettings == null)
                    {
                        Properties.Settings.Default.WindowPlacementSettings = new SerializableStringDictionary();
                    }

                    return Properties.Settings.Default.WindowPlacementSettings;
                }
            }

            internal static string Get(string name) => Settings[name];

            internal static void Save(string name, string value)
            {
                Settings[name] = value;
                Properties.Settings.Default.Save();
            }
        }
    }
}
