using System;
using System.IO;
using System.Xml.Serialization;

namespace IxsaRen.Common.Registration
{
    /// <summary>
    /// Checks a licence document of the given node layout. The signing key of the licence is not
    /// part of this product's files, so no document verifies: every one is refused, with the
    /// reason it failed.
    /// </summary>
    public class VerifyRegistration
    {
        public VerifyRegistration(string registrationXml, Type registrationNodeType)
        {
            this.IsValid = false;
            this.RegistrationXml = registrationXml;

            if (string.IsNullOrWhiteSpace(registrationXml))
            {
                this.FailureReason = "Registration missing";
                return;
            }

            try
            {
                var rootType = typeof(RegistrationRootBase<>).Assembly.GetType(registrationNodeType.Namespace + ".RegistrationRoot");
                using (var reader = new StringReader(registrationXml))
                {
                    this.RegistrationVersion = (string)rootType.GetProperty("Version").GetValue(new XmlSerializer(rootType).Deserialize(reader));
                }
            }
            catch (Exception)
            {
                this.FailureReason = "Registration is not a valid registration document";
                return;
            }

            this.FailureReason = "Registration signature could not be verified";
        }

        public string FailureReason { get; private set; }
        public bool IsValid { get; private set; }
        public object RegistrationObject { get; private set; }
        /// <summary>
        /// Digest of a verified document; null, since no document verifies.
        /// </summary>
        public byte[] RegistrationDigest { get; private set; }
        public string RegistrationVersion { get; private set; }
        public string RegistrationXml { get; private set; }
    }
}
