/*
 * XML body that describes the service's product, version and release details.
 */
using System;
using System.Xml.Serialization;

namespace IxsaRen.RegistrationService.DataContracts {
  /// <summary>
  /// Without a name, XmlRoot uses the class name, so the root element is "Info". The property names
  /// match the constants in AssemblyVersionInfo. Every value, including ReleaseDate and Version,
  /// stays a string and is never parsed.
  /// </summary>
  [XmlRoot]
  public class Info {
    [XmlElement]
    public string Company { get; set; }

    [XmlElement]
    public string Copyright { get; set; }

    [XmlElement]
    public string FileVersion { get; set; }

    [XmlElement]
    public string Product { get; set; }

    [XmlElement]
    public string ProductVersion { get; set; }

    [XmlElement]
    public string ReleaseDate { get; set; }

    [XmlElement]
    public string ServicePack { get; set; }

    [XmlElement]
    public string Title { get; set; }

    [XmlElement]
    public string Version { get; set; }
  }
}
