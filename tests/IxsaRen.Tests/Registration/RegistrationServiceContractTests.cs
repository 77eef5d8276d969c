/*
 * Round-trips GetRegistrationRequest through XmlSerializer to check how its Version property is
 * written and read.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using IxsaRen.RegistrationService.DataContracts;
using Xunit;

namespace IxsaRen.Tests.CommonRegistration
{
    public class RegistrationServiceContractTests
    {
        [Fact]
        public void RegistrationRequestTravelsAsXmlWithItsVersion()
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(GetRegistrationRequest)).Serialize(writer, new GetRegistrationRequest { SiteName = "Site", UserCount = 3, Version = new Version(18, 1) });
            // The Version object is written as its dotted text, 18.1, inside a Version element,
            // and it is read back as an equal Version.
            Assert.Contains("<Version>18.1</Version>", writer.ToString());

            var read = (GetRegistrationRequest)new XmlSerializer(typeof(GetRegistrationRequest)).Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(new Version(18, 1), read.Version);
            // Reading Version from a request where it was never set throws ArgumentNullException,
            // so set it before any read.
            Assert.Throws<ArgumentNullException>(() => new GetRegistrationRequest().Version);
        }
    }
}
