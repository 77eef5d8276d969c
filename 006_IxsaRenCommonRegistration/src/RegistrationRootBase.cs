/*
 * Generic IxsaRen XML root that pairs a registration node of the given type with a key byte array
 * and a Ver attribute.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace IxsaRen.Common.Registration
{
	[Serializable]
	[XmlRoot("IxsaRen")]
	public abstract class RegistrationRootBase<RegistrationNode>
	{
		public RegistrationRootBase()
		{
		}

		[XmlElement("Registration")]
		public RegistrationNode Registration { get; set; }

		[XmlElement("Key")]
		public byte[] Key { get; set; }

		[XmlAttribute("Ver")]
		public string Version { get; set; }
	}
}
