/*
 * Serializes system-wide settings: attachment type rules and lists, a maximum attachment size,
 * password requirements, a sales-order comment flag, and flags that disable time or expense entry.
 * The constructor sets nothing, so both string arrays are null until assigned.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class SystemSettings
	{
		public SystemSettings()
		{
		}

		[DataMember]
		public AllowAttachmentTypes AllowAttachmentTypes { get; set; }

		[DataMember]
		public string[] AttachmentTypeList { get; set; }

		[DataMember]
		public string[] BlockedFileTypesOverride { get; set; }

		[DataMember]
		public bool DisableExpense { get; set; }

		[DataMember]
		public bool DisableTime { get; set; }

		[DataMember]
		public int MaxAttachmentSize { get; set; }

		[DataMember]
		public PasswordRequirements PasswordRequirements { get; set; }

		[DataMember]
		public bool StandardSalesOrderComments { get; set; }
	}
}
