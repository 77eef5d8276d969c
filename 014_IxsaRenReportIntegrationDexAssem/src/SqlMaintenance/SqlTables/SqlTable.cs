/*
 * Describes one sql table definition: its logical and sql names, current version and checksum, and
 * whether it is transformed. It also keeps collections of previous versions and alter table
 * scripts. The five-argument constructor is for definitions read from the dictionary script file
 * and takes Transform as given. The four-argument constructor is for dev definitions, sets
 * Transform to false and sets IsDevDefinition to true. Both collections have private setters, so
 * their contents change only through Add and similar calls on the same instances.
 */
using System;
using System.Collections.ObjectModel;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    public class SqlTable
    {
        #region Constructors

        // Load existing sql table from dictionary script file.
        public SqlTable(string tableName, string tableSqlName, Version currentVersion, string currentChecksum, bool transform)
        {
            // The collections are created first in both constructors, so they are never null and
            // callers can add to them without checks.
            PreviousVersions = new Collection<PreviousVersion>();
            AlterTableScripts = new Collection<AlterTableScript>();

            TableName = tableName;
            TableSqlName = tableSqlName;
            CurrentChecksum = currentChecksum;
            CurrentVersion = currentVersion;
            Transform = transform;
            IsDevDefinition = false;
        }

        // Load dev definition for sql table.
        public SqlTable(string tableName, string tableSqlName, Version currentVersion, string currentChecksum)
        {
            PreviousVersions = new Collection<PreviousVersion>();
            AlterTableScripts = new Collection<AlterTableScript>();

            TableName = tableName;
            TableSqlName = tableSqlName;
            CurrentChecksum = currentChecksum;
            CurrentVersion = currentVersion;
            // Dev definitions never transform, whatever the loaded data holds.
            Transform = false;
            IsDevDefinition = true;
        }

        #endregion Constructors

        #region Properties

        public string CurrentChecksum { get; private set; }
        public Version CurrentVersion { get; private set; }
        public bool IsDevDefinition { get; private set; }
        public string TableName { get; private set; }
        public string TableSqlName { get; private set; }
        public bool Transform { get; private set; }

        #endregion Properties

        #region Reference Collections

        public Collection<PreviousVersion> PreviousVersions { get; private set; }
        public Collection<AlterTableScript> AlterTableScripts { get; private set; }

        #endregion Reference Collections

        #region Overrides

        public override string ToString()
        {
            // For example, TableName "Orders", TableSqlName "ORD" and checksum "abc" give "Orders
            // (ORD) : Checksum: abc".
            return TableName + " (" + TableSqlName + ") : Checksum: " + CurrentChecksum;
        }

        #endregion Overrides
    }
}
