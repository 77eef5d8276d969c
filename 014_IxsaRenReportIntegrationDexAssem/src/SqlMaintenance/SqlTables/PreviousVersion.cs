/*
 * Describes an earlier table version: its checksum, the version that follows it, and the names of
 * its temp-table and transform scripts.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables {

    public class PreviousVersion {
        public PreviousVersion(Version version, string checksum, Version nextVersion,
                               string createTempTableScriptName, string transformTableScriptName) {
            // A major number of 0 is rejected, e.g. 0.9 throws while 1.0 passes. A null version
            // throws on this access.
            if (version.Major == 0) {
                throw new ArgumentException("Version is invalid", nameof(version));
            }
            this.Checksum = checksum;
            this.CreateTempTableScriptName = createTempTableScriptName;
            this.NextVersion = nextVersion;
            this.TransformTableScriptName = transformTableScriptName;
            this.Version = version;
        }

        public string Checksum { get; private set; }

        public string CreateTempTableScriptName { get; private set; }

        public Version NextVersion { get; private set; }

        public string TransformTableScriptName { get; private set; }

        public Version Version { get; private set; }

        public override string ToString() {
            // E.g. "Version 1.2, Checksum abc".
            return string.Format("Version {0}, Checksum {1}", this.Version, this.Checksum);
        }
    }
}
