/*
 * XML Registration element for the Version3 root. It matches the Version2 layout and adds license
 * agreement bytes carried as a base64 License element. The version accessors rebuild the Version
 * text from major and minor, and CanAutoUpdradeFrom gates upgrades on version and renewal date.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace IxsaRen.Common.Registration.Version3
{
	[Serializable]
	[XmlRoot("Registration")]
	public class RegistrationNode
	{
		public RegistrationNode()
		{
			this.ProductName = string.Empty;
			this.RegisteredModules = new Collection<string>();
			this.SiteName = string.Empty;
			this.Version = string.Empty;
		}

		[XmlElement("Product")]
		public string ProductName { get; set; }

		[XmlElement("SiteName")]
		public string SiteName { get; set; }

		[XmlElement("Version")]
		public string Version { get; set; }

		[XmlElement("RenewalDate", DataType = "date")]
		public DateTime? RenewalDate { get; set; }

		[XmlElement("ExpirationDate", DataType = "date")]
		public DateTime? ExpirationDate { get; set; }

		[XmlArray("RegisteredModules")]
		[XmlArrayItem("Module")]
		public Collection<string> RegisteredModules { get; set; }

		/// <summary>
		/// The base64Binary data type makes XmlSerializer write these bytes as base64 text inside
		/// the License element.
		/// </summary>
		[XmlElement("License", DataType = "base64Binary")]
        public byte[] LicenseAgreement { get; set; }

		[XmlIgnore]
		public bool ExpirationDateSpecified
		{
			get
			{
				return this.ExpirationDate != null;
			}
		}

		/// <summary>
		/// Lets XmlSerializer omit RenewalDate when it is null.
		/// </summary>
		[XmlIgnore]
		public bool RenewalDateSpecified
		{
			get
			{
				return this.RenewalDate != null;
			}
		}

		[XmlIgnore]
		public int VersionMajor
		{
			get
			{
				Version v;

				try
				{
					// Null, empty or malformed text falls back to 0.0 instead of throwing, so
					// callers always get a number.
					v = new Version(this.Version);
				}
				catch
				{
					v = new Version();
				}

				return v.Major;
			}
			set
			{
				// The minor is formatted with two digits, so 4 with minor 3 gives "4.03"; a dotted
				// three-part string is reduced to two parts by any set.
				this.Version = value == 0 && this.VersionMinor == 0 ? string.Empty : string.Format("{0}.{1:00}", value, this.VersionMinor);
			}
		}

		[XmlIgnore]
		public int VersionMinor
		{
			get
			{
				Version v;

				try
				{
					v = new Version(this.Version);
				}
				catch
				{
					v = new Version();
				}

				return v.Minor;
			}
			set
			{
				// When both parts end up zero the text becomes empty, which parses back to 0.0
				// through the getter's fallback.
				this.Version = value == 0 && this.VersionMajor == 0 ? string.Empty : string.Format("{0}.{1:00}", this.VersionMajor, value);
			}
		}

		/// <summary>
		/// Returns false whenever either renewal date is null, even if the versions differ;
		/// otherwise both the version and the renewal date of this node must be greater than or
		/// equal to the current node's.
		/// </summary>
		public bool CanAutoUpdradeFrom(RegistrationNode currentRegistrationNode)
		{
			Version newVer = new Version(this.VersionMajor, this.VersionMinor);
			Version currentVer = new Version(currentRegistrationNode.VersionMajor, currentRegistrationNode.VersionMinor);

			if (newVer >= currentVer)
			{
				if (this.RenewalDate != null)
				{
					if (currentRegistrationNode.RenewalDate != null)
					{
						if (this.RenewalDate.Value >= currentRegistrationNode.RenewalDate.Value)
						{
							return true;
						}
					}
				}
			}

			return false;
		}
	}
}
