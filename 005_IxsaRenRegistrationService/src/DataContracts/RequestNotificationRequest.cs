/*
 * XML request body for asking for a notification. It carries an email address, user name,
 * registration digest, site name and version.
 */
using System;
using System.Xml.Serialization;

namespace IxsaRen.RegistrationService.DataContracts {
  [XmlRoot]
  public class RequestNotificationRequest {
    [XmlElement]
    public string EmailAddress { get; set; }

    [XmlElement]
    public string RegistrationDigest { get; set; }

    [XmlElement]
    public string SiteName { get; set; }

    [XmlElement]
    public string UserName { get; set; }

    [XmlElement(ElementName = "Version")]
    public string VersionString { get; set; }

    /// <summary>
    /// Reading this property parses VersionString every time, so a missing or malformed value
    /// throws. Setting it writes the version's ToString text, such as "4.3".
    /// </summary>
    [XmlIgnore]
    public Version Version { get { return Version.Parse(VersionString); } set { VersionString = value.ToString(); } }
  }
}
