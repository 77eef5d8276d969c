/*
 * Describes one step that transforms a table from a previous version to its next version. It
 * builds bracketed table names for the source and the destination, each as a search name and a
 * replace name. A replace name gets the ## global temporary table prefix when its side is
 * temporary. The script names come straight from the PreviousVersion, and ToString joins all of
 * this into one line.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    using System;
    using Extensions;
    using IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects;

    public class TransformTableProcessStep : ProcessStep
    {
        private String backupTableSqlName;
        private PreviousVersion previousVersion;
        private String tableSqlName;

        /// <summary>
        /// previousVersion must not be null, because both helper methods read its Version and
        /// NextVersion while the base constructor call is being built.
        /// </summary>
        internal TransformTableProcessStep(String tableSqlName, String backupTableSqlName, PreviousVersion previousVersion, Boolean sourceIsTemp, Boolean destinationIsTemp)
            : base(ProcessStepType.TransformTable, GetDisplayName(previousVersion), GetProcessingMessage(previousVersion))
        {
            this.backupTableSqlName = backupTableSqlName;
            this.DestinationIsTemp = destinationIsTemp;
            this.previousVersion = previousVersion;
            this.SourceIsTemp = sourceIsTemp;
            this.tableSqlName = tableSqlName;
        }

        internal String CreateTempTableScriptName
        {
            get
            {
                return this.previousVersion.CreateTempTableScriptName;
            }
        }

        internal Boolean DestinationIsTemp
        {
            get;
            private set;
        }

        /// <summary>
        /// The ## prefix goes inside the brackets, giving [##name] for a temporary destination and
        /// [name] otherwise.
        /// </summary>
        internal String DestinationReplaceName
        {
            get
            {
                return String.Format("[{0}{1}]", DestinationIsTemp ? "##" : String.Empty, this.DestinationTableSqlName);
            }
        }

        /// <summary>
        /// This is always the plain table name, whatever DestinationIsTemp says.
        /// </summary>
        internal String DestinationSearchName
        {
            get
            {
                return String.Format("[{0}]", this.tableSqlName);
            }
        }

        /// <summary>
        /// A temporary destination uses the next version's versioned name; otherwise it is the live
        /// table name itself.
        /// </summary>
        internal String DestinationTableSqlName
        {
            get
            {
                return this.DestinationIsTemp ? this.previousVersion.NextVersion.ToTableVersionString(this.tableSqlName) : this.tableSqlName;
            }
        }

        internal Boolean SourceIsTemp
        {
            get;
            private set;
        }

        internal String SourceReplaceName
        {
            get
            {
                return String.Format("[{0}{1}]", this.SourceIsTemp ? "##" : String.Empty, this.SourceTableSqlName);
            }
        }

        /// <summary>
        /// This always uses the previous version's versioned name, even when the source is the
        /// backup table rather than a temporary one.
        /// </summary>
        internal String SourceSearchName
        {
            get
            {
                return String.Format("[{0}]", this.previousVersion.Version.ToTableVersionString(this.tableSqlName));
            }
        }

        /// <summary>
        /// A temporary source uses the previous version's versioned name; otherwise the data is
        /// read from the backup table.
        /// </summary>
        internal String SourceTableSqlName
        {
            get
            {
                return this.SourceIsTemp ? this.previousVersion.Version.ToTableVersionString(this.tableSqlName) : this.backupTableSqlName;
            }
        }

        internal String TransformTableScriptName
        {
            get
            {
                return this.previousVersion.TransformTableScriptName;
            }
        }

        /// <summary>
        /// The create-temp script name is appended only for a temporary destination. ProcessStep
        /// does not override ToString, so base.ToString() here yields the type's full name.
        /// </summary>
        public override String ToString()
        {
            String tempTableScriptName = this.DestinationIsTemp ? String.Format(" | Create Temp Table Script: {0}", this.CreateTempTableScriptName) : String.Empty;

            return String.Format("{0} | Source: {1} | Destination: {2} | Transform Script: {3}{4}", base.ToString(), this.SourceReplaceName, this.DestinationReplaceName, this.TransformTableScriptName, tempTableScriptName);
        }

        /// <summary>
        /// Both helpers format each version with ToString(3, false). The display name reads "X to
        /// Y" and the processing message reads "from X to Y".
        /// </summary>
        private static String GetDisplayName(PreviousVersion previousVersion)
        {
            return String.Format("{0} to {1}", previousVersion.Version.ToString(3, false), previousVersion.NextVersion.ToString(3, false));
        }

        private static String GetProcessingMessage(PreviousVersion previousVersion)
        {
            return String.Format("from {0} to {1}", previousVersion.Version.ToString(3, false), previousVersion.NextVersion.ToString(3, false));
        }
    }
}
