using System.Collections.ObjectModel;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance
{
    /// <summary>
    /// The databases the host lists for maintenance; only the selected ones are locked or unlocked.
    /// </summary>
    public class DatabaseCollection : Collection<DatabaseItem>
    {
    }

    public class DatabaseItem
    {
        public DatabaseItem(string databaseName, bool selected)
        {
            DatabaseName = databaseName;
            Selected = selected;
        }

        public string DatabaseName { get; private set; }

        public bool Selected { get; set; }
    }
}
