/*
 * Holds a snapshot of one table's state: names, database, checksum and structure, record counts,
 * several versions, backup details, upgrade steps and alter scripts. Everything is set once
 * through the constructor and is read-only afterwards. The two collections are stored by
 * reference, though, so whoever passed them can still change their contents. The ToString
 * overloads write one line of quoted, tab-separated fields. That line can optionally include the
 * structure, and the database name can be reduced to a SYSTEM or COMPANY label.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    using System;
    using System.Collections.ObjectModel;

    public class TableInfo
    {
        /// <summary>
        /// Each parameter maps by name onto the matching property. Apart from the version flags,
        /// nothing is checked, so null collections, versions and strings are stored as given.
        /// </summary>
        public TableInfo(Collection<AlterTableScript> alterTableScripts, DateTime backupDateTime, Boolean backupExists, Version backupOfVersion, Int32 backupRecordCount, String backupTableSqlName, String checksum, String databaseName, Boolean exists, String fullyQualifiedName, Boolean isCurrentVersion, Boolean isDevDefinition, Boolean isPreviousVersion, Boolean previousUpgradeFailed, Collection<PreviousVersion> previousVersions, Int32 recordCount, Version reportedVersion, String tableName, String tableSqlName, TableState tableState, String tableStructure, Version tableVersion, Boolean transform, Version transformStartAtVersion, TableUpgradeStep upgradeStartAtStep, TableUpgradeStep upgradeStepCompleted, Version verifiedVersion)
        {
            // This keeps IsCurrentVersion and IsPreviousVersion mutually exclusive. Both being
            // false is allowed.
            if (isCurrentVersion && isPreviousVersion)
            {
                throw new ArgumentException("Both isCurrentVersion and isPreviousVersion cannot be true at the same time");
            }

            this.AlterTableScripts = alterTableScripts;
            this.BackupDateTime = backupDateTime;
            this.BackupExists = backupExists;
            this.BackupOfVersion = backupOfVersion;
            this.BackupRecordCount = backupRecordCount;
            this.BackupTableSqlName = backupTableSqlName;
            this.Checksum = checksum;
            this.DatabaseName = databaseName;
            this.Exists = exists;
            this.FullyQualifiedName = fullyQualifiedName;
            this.IsCurrentVersion = isCurrentVersion;
            this.IsDevDefinition = isDevDefinition;
            this.IsPreviousVersion = isPreviousVersion;
            this.PreviousUpgradeFailed = previousUpgradeFailed;
            this.PreviousVersions = previousVersions;
            this.RecordCount = recordCount;
            this.ReportedVersion = reportedVersion;
            this.TableName = tableName;
            this.TableSqlName = tableSqlName;
            this.TableState = tableState;
            this.TableStructure = tableStructure;
            this.TableVersion = tableVersion;
            this.Transform = transform;
            this.TransformStartAtVersion = transformStartAtVersion;
            this.UpgradeStartAtStep = upgradeStartAtStep;
            this.UpgradeStepCompleted = upgradeStepCompleted;
            this.VerifiedVersion = verifiedVersion;
        }

        /// <summary>
        /// This is the caller's collection itself, not a copy, so the private setter does not stop
        /// its items from changing.
        /// </summary>
        public Collection<AlterTableScript> AlterTableScripts
        {
            get;
            private set;
        }

        public DateTime BackupDateTime
        {
            get;
            private set;
        }

        public Boolean BackupExists
        {
            get;
            private set;
        }

        public Version BackupOfVersion
        {
            get;
            private set;
        }

        public Int32 BackupRecordCount
        {
            get;
            private set;
        }

        public String BackupTableSqlName
        {
            get;
            private set;
        }

        public String Checksum
        {
            get;
            private set;
        }

        public String DatabaseName
        {
            get;
            private set;
        }

        public Boolean Exists
        {
            get;
            private set;
        }

        public String FullyQualifiedName
        {
            get;
            private set;
        }

        public Boolean IsCurrentVersion
        {
            get;
            private set;
        }

        public Boolean IsDevDefinition
        {
            get;
            private set;
        }

        public Boolean IsPreviousVersion
        {
            get;
            private set;
        }

        public Boolean PreviousUpgradeFailed
        {
            get;
            private set;
        }

        /// <summary>
        /// This is also stored by reference, like AlterTableScripts.
        /// </summary>
        public Collection<PreviousVersion> PreviousVersions
        {
            get;
            private set;
        }

        public Int32 RecordCount
        {
            get;
            private set;
        }

        public Version ReportedVersion
        {
            get;
            private set;
        }

        public String TableName
        {
            get;
            private set;
        }

        public String TableSqlName
        {
            get;
            private set;
        }

        public TableState TableState
        {
            get;
            private set;
        }

        public String TableStructure
        {
            get;
            private set;
        }

        public Version TableVersion
        {
            get;
            private set;
        }

        public Boolean Transform
        {
            get;
            private set;
        }

        public Version TransformStartAtVersion
        {
            get;
            private set;
        }

        public TableUpgradeStep UpgradeStartAtStep
        {
            get;
            private set;
        }

        public TableUpgradeStep UpgradeStepCompleted
        {
            get;
            private set;
        }

        public Version VerifiedVersion
        {
            get;
            private set;
        }

        /// <summary>
        /// The default form has four fields, leaves out the structure and shows the database name
        /// as stored.
        /// </summary>
        public override String ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// A null system database name leaves DatabaseName unreplaced in the output.
        /// </summary>
        public String ToString(Boolean includeStructure)
        {
            return ToString(includeStructure, null);
        }

        public String ToString(Boolean includeStructure, String systemDatabaseName)
        {
            String databaseName = this.DatabaseName;

            // Given a system database name, the stored name is replaced by a label. The comparison
            // is ordinal and case-sensitive, so "SYS" against "SYS" gives SYSTEM, while "sys"
            // against "SYS" gives COMPANY.
            if (systemDatabaseName != null)
            {
                databaseName = this.DatabaseName.Equals(systemDatabaseName) ? "SYSTEM" : "COMPANY";
            }

            // Each field is wrapped in double quotes and the fields are joined by tabs, in this
            // order: TableName, TableSqlName, database name, Checksum. TableStructure is added
            // last only when includeStructure is true. For example, the fields Customer, CUST,
            // SYSTEM and abc give "Customer"<tab>"CUST"<tab>"SYSTEM"<tab>"abc".
            return includeStructure ? String.Format("\"{0}\"\t\"{1}\"\t\"{2}\"\t\"{3}\"\t\"{4}\"", this.TableName, this.TableSqlName, databaseName, this.Checksum, this.TableStructure) : String.Format("\"{0}\"\t\"{1}\"\t\"{2}\"\t\"{3}\"", this.TableName, this.TableSqlName, databaseName, this.Checksum);
        }
    }
}
