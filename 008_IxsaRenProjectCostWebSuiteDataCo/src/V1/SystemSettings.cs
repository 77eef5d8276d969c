/*
 * Carries system-wide settings in the V1 contract: the attachment type list and the allowed
 * attachment types, blocked file type overrides, whether time or expense entry is disabled, the
 * maximum attachment size, the password rules and a standard sales order comments flag. The
 * implicit operators carry all eight members to and from V2.SystemSettings and turn null into
 * null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class SystemSettings
	{
		[JsonProperty("AttachmentTypeList")]
		public string[] AttachmentTypeList { get; set; }
		/// <summary>
		/// The C# property is named AttachmentTypes, but its JSON key is AllowAttachmentTypes.
		/// Renaming the attribute value changes the JSON that is read and written, while renaming
		/// the property does not.
		/// </summary>
		[JsonProperty("AllowAttachmentTypes")]
		public AttachmentTypes AttachmentTypes { get; set; }
		[JsonProperty("BlockedFileTypesOverride")]
		public string[] BlockedFileTypesOverride { get; set; }
		[JsonProperty("DisableExpense")]
		public bool DisableExpense { get; set; }
		[JsonProperty("DisableTime")]
		public bool DisableTime { get; set; }
		[JsonProperty("MaxAttachmentSize")]
		public int MaxAttachmentSize { get; set; }
		/// <summary>
		/// When the two versions use different PasswordRequirements types, the assignment in each
		/// operator below goes through that type's implicit operators. Those operators rebuild the
		/// object with its constructor, so MinimumLength can be re-derived during conversion.
		/// </summary>
		[JsonProperty("PasswordRequirements")]
		public PasswordRequirements PasswordRequirements { get; set; }
		[JsonProperty("StandardSalesOrderComments")]
		public bool StandardSalesOrderComments { get; set; }

		#region Conversion Operators
		public static implicit operator V2.SystemSettings(SystemSettings v1)
		{
			return v1 == null ? null : new V2.SystemSettings
			{
				AttachmentTypeList = v1.AttachmentTypeList,
				AttachmentTypes = v1.AttachmentTypes,
				BlockedFileTypesOverride = v1.BlockedFileTypesOverride,
				DisableExpense = v1.DisableExpense,
				DisableTime = v1.DisableTime,
				MaxAttachmentSize = v1.MaxAttachmentSize,
				PasswordRequirements = v1.PasswordRequirements,
				StandardSalesOrderComments = v1.StandardSalesOrderComments
			};
		}

		public static implicit operator SystemSettings(V2.SystemSettings v2)
		{
			return v2 == null ? null : new SystemSettings
			{
				AttachmentTypeList = v2.AttachmentTypeList,
				AttachmentTypes = v2.AttachmentTypes,
				BlockedFileTypesOverride = v2.BlockedFileTypesOverride,
				DisableExpense = v2.DisableExpense,
				DisableTime = v2.DisableTime,
				MaxAttachmentSize = v2.MaxAttachmentSize,
				PasswordRequirements = v2.PasswordRequirements,
				StandardSalesOrderComments = v2.StandardSalesOrderComments
			};
		}
		#endregion
	}
}
