/*
 * XML request body that carries only a site name when asking for an invoice.
 */
using System.Xml.Serialization;

namespace IxsaRen.RegistrationService.DataContracts {
  [XmlRoot]
  public class GetInvoiceRequest {
    [XmlElement]
    public string SiteName { get; set; }
  }
}
