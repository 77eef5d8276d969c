/*
 * Registration root for format 4.1: binds the base root to the Version1 node and stamps Ver on
 * construction.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace IxsaRen.Common.Registration.Version1
{
	[Serializable]
	[XmlRoot("IxsaRen")]
	public class RegistrationRoot : RegistrationRootBase<RegistrationNode>
	{
		public const string RegistrationVersion = "4.1";

		public RegistrationRoot()
		{
			this.Version = RegistrationVersion;
		}
	}
}
