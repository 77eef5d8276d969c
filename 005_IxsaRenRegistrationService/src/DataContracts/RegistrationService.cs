/*
 * Connection constants for the registration service: the base address, a certificate hash string,
 * a telemetry name and the relative paths of its operations. The paths are grouped by API version
 * and then by product.
 */
namespace IxsaRen.RegistrationService.DataContracts {
  public static class RegistrationService {
    public const string BaseAddress = "https://registration.vendor.example";
    /// <summary>
    /// This value is forty hexadecimal characters long, which is the length of a SHA-1 thumbprint
    /// written as hex.
    /// </summary>
    public const string CertificateHashString = "E37D295B2661104B40761663CE258D1F2BBDCE74";
    public const string Telemetry = "Telemetry";

    /// <summary>
    /// No path starts with a slash. Info is not versioned, while the other paths carry a "v4.3"
    /// segment.
    /// </summary>
    public static class Routes {
      public const string Info = "RegistrationService/Info";

      /// <summary>
      /// Each product class holds the same three operations: GetInvoice, GetRegistration and
      /// RequestNotification. A new product needs a class with all three paths, following
      /// "RegistrationService/v4.3/{Product}/{Operation}".
      /// </summary>
      public static class V4_3 {
        public static class ExchangeRateImport {
          public const string GetInvoice = "RegistrationService/v4.3/ExchangeRateImport/GetInvoice";
          public const string GetRegistration = "RegistrationService/v4.3/ExchangeRateImport/GetRegistration";
          public const string RequestNotification = "RegistrationService/v4.3/ExchangeRateImport/RequestNotification";
        }

        public static class ProjectCost {
          public const string GetInvoice = "RegistrationService/v4.3/ProjectCost/GetInvoice";
          public const string GetRegistration = "RegistrationService/v4.3/ProjectCost/GetRegistration";
          public const string RequestNotification = "RegistrationService/v4.3/ProjectCost/RequestNotification";
        }

        public static class ReportIntegration {
          public const string GetInvoice = "RegistrationService/v4.3/ReportIntegration/GetInvoice";
          public const string GetRegistration = "RegistrationService/v4.3/ReportIntegration/GetRegistration";
          public const string RequestNotification = "RegistrationService/v4.3/ReportIntegration/RequestNotification";
        }
      }
    }
  }
}
