/*
 * Names of custom HTTP headers, one per service operation plus a general service error. Each name
 * starts with "X-RegistrationService-".
 */
namespace IxsaRen.RegistrationService.DataContracts {
  public static class HeaderNames {
    /// <summary>
    /// These are const values, so code that references them has the text compiled in. A change only
    /// takes effect once that code is rebuilt.
    /// </summary>
    public const string InvoiceAvailable = "X-RegistrationService-Invoice-Available";
    public const string GetInvoiceError = "X-RegistrationService-GetInvoice-Error";
    public const string GetRegistrationError = "X-RegistrationService-GetRegistration-Error";
    public const string RequestNotificationError = "X-RegistrationService-RequestNotification-Error";
    public const string ServiceError = "X-RegistrationService-Service-Error";
  }
}
