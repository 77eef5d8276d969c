/*
 * Display names of the products that the service registers. Each one matches a route group under
 * RegistrationService.Routes.V4_3.
 */
namespace IxsaRen.RegistrationService.DataContracts {
  public static class Products {
    public const string ProjectCost = "Project Cost";
    public const string ReportIntegration = "Contoso Report Integration for DevExpress";
    public const string ExchangeRateImport = "Exchange Rate Import for Microsoft Dynamics GP";
  }
}
