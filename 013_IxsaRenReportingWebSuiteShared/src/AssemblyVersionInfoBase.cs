namespace IxsaRen.Reporting.WebSuite.Shared {
	/// <summary>
	/// Constants for assembly attributes; FileVersion and Version repeat ProductVersion with a
	/// fourth part, 16.1.1 becoming 16.1.1.0.
	/// </summary>
	public static class AssemblyVersionInfoBase {
		public const string Company = "IxsaRen, Inc.";
		public const string Copyright = "Copyright © IxsaRen, Inc. 1992-2019";
		public const string Description = "Olympic Reporting Web Suite";
		public const string FileVersion = "16.1.1.0";
		public const string Product = "Olympic Reporting";
		public const int ProductId = 232;
		public const string ProductVersion = "16.1.1";
		public const string ReleaseDate = "2019-04-11";
		public const string ServicePack = "R2";
		public const string Version = "16.1.1.0";
	}
}
