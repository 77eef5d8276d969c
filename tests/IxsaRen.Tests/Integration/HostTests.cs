/*
 * Checks how the start settings decide whether the add-in's data access opens. Both tests start
 * the host with no server; one then re-initialises with a refused product version, and the other
 * turns off key acceptance before it opens DataAccess.
 */
using System;
using IxsaRen.ReportIntegration.DexAssembly;
using Microsoft.Dexterity;
using Xunit;

namespace IxsaRen.Tests.Integration
{
    [Collection("Dex")]
    public class HostTests
    {
        [Fact]
        public void RefusedStartSettingsLeaveTheAddInUninitialisedAndItsDataAccessClosed()
        {
            Host.Initialize(null);
            Assert.True(Dex.IsInitialized);

            // Version 0.1 is refused on parameter productVersion, and the failed call also undoes
            // the earlier successful start.
            var error = Assert.Throws<ArgumentOutOfRangeException>(() => Dex.Initialize("TWO", 2, "Fabrikam", "/tmp", "Help.chm", false, false,
                "Report Integration", new Version(0, 1), "127.0.0.1,1", "sa", "", "127.0.0.1,1", "DYNAMICS", "R2", "PAT"));

            Assert.Equal("productVersion", error.ParamName);
            Assert.False(Dex.IsInitialized);
            Assert.Throws<InvalidOperationException>(() => new DataAccess(UseDatabase.System));
        }

        [Fact]
        public void DataAccessStopsAtTheConnectionKeyCheckUnlessTheHostAcceptsTheKey()
        {
            Host.Initialize(null);
            // Set after Host.Initialize, because Initialize turns acceptance on.
            GPConnection.AcceptApplicationKeys = false;

            var error = Assert.Throws<Exception>(() => new DataAccess(UseDatabase.System));

            Assert.StartsWith("GPConnection.Init() failed with code: ", error.Message);
        }
    }
}
