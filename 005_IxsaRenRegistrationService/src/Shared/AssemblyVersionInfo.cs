namespace IxsaRen.RegistrationService.Shared {
  /// <summary>
  /// Constants for the server's version metadata, the values the Info fields mirror; Version
  /// differs from FileVersion and ProductVersion on purpose.
  /// </summary>
  internal static class AssemblyVersionInfo {
    internal const string Company = "Contoso Systems, Inc.";
    internal const string Copyright = "Copyright © Contoso Systems, Inc. 1992-2019";
    internal const string FileVersion = "14.1.3";
    internal const string Product = "Contoso Registration";
    internal const int ProductId = 261;
    internal const string ProductVersion = "14.1.1";
    internal const string ReleaseDate = "2019-12-05";
    internal const string ServicePack = "R2";
    internal const string Title = "Service";
    internal const string Version = "14.0.0.0";
  }
}
