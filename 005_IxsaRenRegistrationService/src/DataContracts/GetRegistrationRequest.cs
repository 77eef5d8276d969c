/*
 * XML request body for a registration lookup that carries a site's digest, name, user count and
 * version. The version is stored as text and exposed as a typed value.
 */
using System;
using System.Xml.Serialization;

namespace IxsaRen.RegistrationService.DataContracts {
  [XmlRoot]
  public class GetRegistrationRequest {
    [XmlElement]
    public string RegistrationDigest { get; set; }

    [XmlElement]
    public string SiteName { get; set; }

    [XmlElement]
    public int UserCount { get; set; }

    [XmlElement(ElementName = "Version")]
    public string VersionString { get; set; }

    /// <summary>
    /// Reads go through Version.Parse each time, so "4.3.0" gives a Version of 4.3.0, while a null
    /// or malformed VersionString throws. Setting a null value throws as well.
    /// </summary>
    [XmlIgnore]
    public Version Version { get { return Version.Parse(VersionString); } set { VersionString = value.ToString(); } }
  }
}
