using System;
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Service info response
	/// </summary>
	public class Info
	{
		/// <summary>
		/// Company Name
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Company")]
		public string Company { get; set; }

		/// <summary>
		/// Legal Copyright
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Copyright")]
		public string Copyright { get; set; }

		/// <summary>
		/// File Version
		/// </summary>
		[Newtonsoft.Json.JsonProperty("FileVersion")]
		public string FileVersion { get; set; }

		/// <summary>
		/// Product Name
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Product")]
		public string Product { get; set; }

		/// <summary>
		/// Product Release Date (as number of milliseconds since the UNIX "Epoc" - check your local time zone for your offset ... ).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ReleaseDate")]
		public string ReleaseDate { get; set; }

		/// <summary>
		/// Product Release Title
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Title")]
		public string Title { get; set; }

		/// <summary>
		/// Product Version
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Version")]
		public string Version { get; set; }

		/// <summary>
		/// Other one-off information about the deployment can appear here.
		/// Field(s) are optional. 
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Extended", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public ExtendedInfo Extended { get; set; }

		/// <summary>
		/// All info strings are copied unchanged, so ReleaseDate stays the millisecond text and is
		/// not parsed. Extended goes through its own cast, and because NullValueHandling is Ignore,
		/// a null Extended is left out of the JSON.
		/// </summary>
		public static implicit operator V2.Info(Info v1) 
		{
			if (v1 == null) return null;
			return new V2.Info() 
			{
				Company = v1.Company, 
				Copyright = v1.Copyright, 
				Extended = (V2.ExtendedInfo)v1.Extended, 
				FileVersion = v1.FileVersion, 
				Product = v1.Product, 
				ReleaseDate = v1.ReleaseDate, 
				Title = v1.Title, 
				Version = v1.Version 
			};
		}

		/// <summary>
		/// Reverse copy; null maps to null, and Extended converts through the V1 ExtendedInfo cast.
		/// </summary>
		public static implicit operator Info(V2.Info v2) 
		{
			if (v2 == null) return null;
			return new Info() 
			{
				Company = v2.Company, 
				Copyright = v2.Copyright, 
				Extended = (ExtendedInfo)v2.Extended, 
				FileVersion = v2.FileVersion, 
				Product = v2.Product, 
				ReleaseDate = v2.ReleaseDate, 
				Title = v2.Title, 
				Version = v2.Version 
			};
		}

	}
}
