/*
 * Holds compile-time constants that describe the product build: company, product name, title and
 * several version strings. Being const, their values are copied into any code that uses them when
 * that code is compiled.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Shared {
  internal static class AssemblyVersionInfo {
    internal const string Company = "IxsaRen, Inc.";
    internal const string Copyright = "Copyright © IxsaRen, Inc. 1992-2018";
    internal const string FileVersion = "18.1.2";
    internal const string Product = "Project Cost";
    internal const int ProductId = 232;
    internal const string ProductVersion = "18.1.1";
    internal const string ReleaseDate = "2018-04-11";
    internal const string ServicePack = "RTM";
    internal const string Title = "Web Suite";
    internal const string Version = "18.0.0.0";
  }
  
}
