using System;
using System.IO;
using IxsaRen.ReportIntegration.DexAssembly;
using Microsoft.Dexterity;
using Xunit;

namespace IxsaRen.Tests.Integration
{
    /// <summary>
    /// The add-in's settings are process-wide (Dex), so the tests that set them run one at a time.
    /// </summary>
    [CollectionDefinition("Dex")]
    public class DexCollection
    {
    }

    internal static class Host
    {
        /// <summary>
        /// What the ERP client hands the add-in at start, pointed at the fake server (or at a closed port).
        /// The tests begin behind the ERP connection's key check: the stand-in is set to accept here.
        /// </summary>
        internal static void Initialize(FakeSqlServer server, bool productFullySetup = false)
        {
            GPConnection.AcceptApplicationKeys = true;
            var dataFolder = Path.Combine(Path.GetTempPath(), "IxsaRen.Tests.Integration");
            Directory.CreateDirectory(dataFolder);
            var dataSource = server?.DataSource ?? "127.0.0.1,1";
            Dex.Initialize("TWO", 2, "Fabrikam", dataFolder, Path.Combine(dataFolder, "Help.chm"), false, productFullySetup,
                "Report Integration", new Version(16, 1), dataSource, "sa", "password", dataSource, "DYNAMICS", "R2", "PAT");
        }
    }
}
