/*
 * Serializable DynamicsGP element holding a site name, a product line text and a registered user
 * count. It maps the product line text to a tier number from 1 to 4, or to 0 when the text is not
 * recognised.
 */
using System;
using System.Xml.Serialization;

namespace IxsaRen.Common.Registration.Version1
{
	[Serializable]
	[XmlRoot("DynamicsGP")]
	public class DynamicsGPNode
	{
		public const string SmallBusinessFinancialsProductLine = "Small Business Financials";
		public const string GreatPlainsStandardProductLine = "Great Plains Standard";
		public const string GreatPlainsProfessionalWithoutBusinessPortalProductLine = "Great Plains Professional without Business Portal";
		public const string BusinessReadyLicensingBusinessEssentialsProductLine = "Business Ready Licensing: Business Essentials";
		public const string GreatPlainsProfessionalWithBusinessPortalProductLine = "Great Plains Professional with Business Portal";
		public const string BusinessReadyLicensingAdvancedManagementProductLine = "Business Ready Licensing: Advanced Management";

		public DynamicsGPNode()
		{
			// Both strings start empty rather than null, so a new node serializes with empty
			// elements.
			this.ProductLine = string.Empty;
			this.SiteName = string.Empty;
		}

		[XmlElement("SiteName")]
		public string SiteName { get; set; }

		[XmlElement("ProductLine")]
		public string ProductLine { get; set; }

		[XmlElement("RegisteredUsers")]
		public int RegisteredUsers { get; set; }

		[XmlIgnore]
		public bool IsAdvancedManagement
		{
			get
			{
				// True only for tier 4, which both the Business Portal professional line and the
				// Advanced Management line map to.
				return this.ProductLineNumber == 4;
			}
		}

		[XmlIgnore]
		public int ProductLineNumber
		{
			get
			{
				// Exact, case-sensitive match against the constants. For example, "Great Plains
				// Standard" gives 2, while any other spelling, an empty string or null falls to
				// default and gives 0.
				switch (this.ProductLine)
				{
					case SmallBusinessFinancialsProductLine:
						return 1;
					case GreatPlainsStandardProductLine:
						return 2;
					case GreatPlainsProfessionalWithoutBusinessPortalProductLine:
					case BusinessReadyLicensingBusinessEssentialsProductLine:
						return 3;
					case GreatPlainsProfessionalWithBusinessPortalProductLine:
					case BusinessReadyLicensingAdvancedManagementProductLine:
						return 4;

					default:
						return 0;
				}
			}
		}
	}
}
