/*
 * Reads and writes the three XML layouts of the licence file, from the namespaces aliased V1 to
 * V3, using XmlSerializer. It also checks the two registration verifiers. Each layout test
 * deserialises a literal document through Read and asserts the typed values its node properties
 * derive: product line flags, parsed version parts and optional dates. RegistrationNode's text
 * Version and its integer VersionMajor and VersionMinor are two views of one value, which the
 * padding, zero and parse-failure tests pin down. The verifier tests check what a refused document
 * or key leaves behind.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using IxsaRen.Common.Registration;
using Xunit;
using V1 = IxsaRen.Common.Registration.Version1;
using V2 = IxsaRen.Common.Registration.Version2;
using V3 = IxsaRen.Common.Registration.Version3;

namespace IxsaRen.Tests.CommonRegistration
{
    public class LicenceFileTests
    {
        /// <summary>
        /// Deserialises one literal document into T. The root element and its attributes must match
        /// T's XML mapping, or XmlSerializer throws InvalidOperationException.
        /// </summary>
        static T Read<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));

        [Fact]
        public void EachLayoutReadsItsFile()
        {
            var v1 = Read<V1.RegistrationRoot>("<IxsaRen Ver=\"4.1\"><Registration><Product>Project Cost</Product><Version>18.01</Version>" +
                "<DynamicsGP><SiteName>Site</SiteName><ProductLine>Business Ready Licensing: Advanced Management</ProductLine><RegisteredUsers>7</RegisteredUsers></DynamicsGP>" +
                "<RegisteredModules><Module>Enterprise Suite</Module></RegisteredModules></Registration></IxsaRen>");
            // The Ver attribute on the IxsaRen root is read into Version as text.
            Assert.Equal("4.1", v1.Version);
            // The ProductLine text is turned into the IsAdvancedManagement flag, and
            // RegisteredUsers is read as an integer.
            Assert.True(v1.Registration.DynamicsGP.IsAdvancedManagement);
            Assert.Equal(7, v1.Registration.DynamicsGP.RegisteredUsers);
            Assert.Equal("Enterprise Suite", Assert.Single(v1.Registration.RegisteredModules));

            var v2 = Read<V2.RegistrationRoot>("<IxsaRen Ver=\"4.2\"><Registration><Product>Project Cost</Product><SiteName>Site</SiteName><Version>18.01</Version></Registration></IxsaRen>");
            Assert.Equal("Site", v2.Registration.SiteName);

            var v3 = Read<V3.RegistrationRoot>("<IxsaRen Ver=\"4.3\"><Registration><Product>Project Cost</Product><SiteName>Site</SiteName><Version>18.01</Version>" +
                "<ExpirationDate>2030-01-31</ExpirationDate></Registration></IxsaRen>");
            // The text 18.01 is split at the dot into VersionMajor 18 and VersionMinor 1.
            Assert.Equal(18, v3.Registration.VersionMajor);
            Assert.Equal(1, v3.Registration.VersionMinor);
            Assert.Equal(new DateTime(2030, 1, 31), v3.Registration.ExpirationDate);
            // A date element that is absent leaves its nullable property null.
            Assert.Null(v3.Registration.RenewalDate);
        }

        [Fact]
        public void NodeWritesVersionPaddedAndOmitsMissingDates()
        {
            var node = new V3.RegistrationNode { VersionMajor = 4 };
            node.VersionMinor = 3;
            // The minor part is written with two digits, so 4 and 3 give 4.03.
            Assert.Equal("4.03", node.Version);
            node.VersionMajor = 0;
            node.VersionMinor = 0;
            // When both parts are zero, Version is empty rather than 0.00.
            Assert.Equal(string.Empty, node.Version);

            var writer = new StringWriter();
            new XmlSerializer(typeof(V3.RegistrationRoot)).Serialize(writer, new V3.RegistrationRoot { Registration = node });
            // The V3 root writes Ver="4.3" by itself even though only Registration was set, and an
            // unset ExpirationDate is left out of the output.
            Assert.Contains("Ver=\"4.3\"", writer.ToString());
            Assert.DoesNotContain("ExpirationDate", writer.ToString());
        }

        [Fact]
        public void UnparsableVersionReadsAsZero()
        {
            var node = new V3.RegistrationNode { Version = "abc" };
            // A Version with no number in it reads back as 0 and 0 rather than throwing.
            Assert.Equal(0, node.VersionMajor);
            Assert.Equal(0, node.VersionMinor);
        }

        [Fact]
        public void AutoUpgradeNeedsHigherOrSameVersionAndNoEarlierRenewal()
        {
            var current = new V3.RegistrationNode { Version = "18.1", RenewalDate = new DateTime(2026, 1, 1) };
            // Compared with 18.1: a higher version with the same renewal date may upgrade; a lower
            // version fails even with a later renewal; an earlier renewal, or none at all, also
            // fails.
            Assert.True(new V3.RegistrationNode { Version = "18.2", RenewalDate = new DateTime(2026, 1, 1) }.CanAutoUpdradeFrom(current));
            Assert.False(new V3.RegistrationNode { Version = "18.0", RenewalDate = new DateTime(2027, 1, 1) }.CanAutoUpdradeFrom(current));
            Assert.False(new V3.RegistrationNode { Version = "18.2", RenewalDate = new DateTime(2025, 1, 1) }.CanAutoUpdradeFrom(current));
            Assert.False(new V3.RegistrationNode { Version = "18.2" }.CanAutoUpdradeFrom(current));
        }

        [Fact]
        public void ProductLinesShareNumbers()
        {
            // The business essentials product line maps to number 3, and text the node does not
            // recognise maps to 0.
            Assert.Equal(3, new V1.DynamicsGPNode { ProductLine = V1.DynamicsGPNode.BusinessReadyLicensingBusinessEssentialsProductLine }.ProductLineNumber);
            Assert.Equal(0, new V1.DynamicsGPNode { ProductLine = "Other" }.ProductLineNumber);
        }
    }

    public class RegistrationCheckTests
    {
        [Fact]
        public void LicenceCheckRefusesEveryDocument()
        {
            var xml = "<IxsaRen Ver=\"4.3\"><Registration><Product>Project Cost</Product><SiteName>Site</SiteName><Version>18.01</Version></Registration><Key>AAAA</Key></IxsaRen>";
            var check = new VerifyRegistration(xml, typeof(V3.RegistrationNode));
            Assert.False(check.IsValid);
            Assert.Null(check.RegistrationObject);
            // Even when the check fails, RegistrationVersion still holds the Ver attribute, while
            // RegistrationObject stays null.
            Assert.Equal("4.3", check.RegistrationVersion);
            Assert.NotEmpty(check.FailureReason);

            // Malformed XML and null input come back as invalid checks rather than exceptions.
            Assert.False(new VerifyRegistration("<not xml", typeof(V3.RegistrationNode)).IsValid);
            Assert.False(new VerifyRegistration(null, typeof(V3.RegistrationNode)).IsValid);
        }

        [Fact]
        public void DynamicsKeyCheckRejectsMissingSiteAndWrongKeyCount()
        {
            // A site name made only of spaces counts as missing, and SiteName is then left null.
            var noSite = new VerifyDynamicsRegistration("   ", new string[5]);
            Assert.False(noSite.IsValid);
            Assert.Equal("Site Name missing", noSite.FailureReason);
            Assert.Null(noSite.SiteName);

            var fewKeys = new VerifyDynamicsRegistration("Site", new string[4]);
            // Five keys get past the size check in the next test; four are refused with this
            // reason.
            Assert.Equal("Registration Keys array invalid size", fewKeys.FailureReason);
            Assert.Throws<NullReferenceException>(() => new VerifyDynamicsRegistration("Site", null));
        }

        [Fact]
        public void DynamicsKeyThatDoesNotVerifyGrantsNothing()
        {
            // Five keys of the right count that do not verify give an empty SiteName, no advanced
            // management, no modules and zero users.
            var check = new VerifyDynamicsRegistration("Site", new[] { "1", "2", "3", "4", "5" });
            Assert.False(check.IsValid);
            Assert.Equal("Registration is invalid", check.FailureReason);
            Assert.Equal(string.Empty, check.SiteName);
            Assert.False(check.IsAdvancedManagement);
            Assert.False(check.IsModuleRegistered(1));
            Assert.Equal(0, check.RegisteredUsers);
        }
    }
}
