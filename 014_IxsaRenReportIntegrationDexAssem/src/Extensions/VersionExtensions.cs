using System;
using System.Diagnostics;
using System.Linq;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
    [DebuggerStepThrough]
    public static class VersionExtensions
    {
        /// <summary>
        /// Like Version.ToString(fieldCount), but when strict is false a field the version lacks is
        /// written as 0 instead of throwing, and a null version gives an empty string.
        /// </summary>
        public static string ToString(this Version version, int fieldCount, bool strict)
        {
            if (version == null)
            {
                return string.Empty;
            }
            if (strict)
            {
                return version.ToString(fieldCount);
            }
            var fields = new[] { version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0) };
            return string.Join(".", fields.Take(Math.Max(1, Math.Min(fieldCount, 4))));
        }

        /// <summary>
        /// The version suffix used in table names: 16.1.1 gives "_160101".
        /// </summary>
        public static string ToTableVersionString(this Version version)
        {
            return string.Format("_{0:00}{1:00}{2:00}", version.Major, version.Minor, Math.Max(version.Build, 0));
        }

        /// <summary>
        /// The table's name at this version: "de00901" at 16.1.1 gives "de00901_160101".
        /// </summary>
        public static string ToTableVersionString(this Version version, string tableSqlName)
        {
            return tableSqlName + version.ToTableVersionString();
        }

        /// <summary>
        /// A backup name: depth 0 is the versioned name, a higher depth appends "_depth".
        /// </summary>
        public static string ToTableVersionString(this Version version, string tableSqlName, int depth)
        {
            return version.ToTableVersionString(tableSqlName) + (depth > 0 ? "_" + depth : string.Empty);
        }
    }
}
