/*
 * Holds the password rules of the V1 contract and converts them to and from V2. Both directions
 * build the target through its constructor rather than by setting properties.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class PasswordRequirements
	{
		public PasswordRequirements(int minimumLength, int minimumNumeric, int minimumPunctuation, bool requireMixedCase)
		{
			// When any of the three counts is positive, the length is raised to hold the required
			// digits and punctuation plus one letter, or two letters when mixed case is required.
			// For example, 6, 3, 2 and true give max(6, 3 + 2 + 2) = 7. When all three counts are
			// zero or below, the given length stands, even if mixed case is required.
			this.MinimumLength = (minimumLength > 0 || minimumNumeric > 0 || minimumPunctuation > 0)
				? Math.Max(minimumLength, minimumNumeric + minimumPunctuation + (requireMixedCase ? 2 : 1))
				: minimumLength;
			this.MinimumNumeric = minimumNumeric;
			this.MinimumPunctuation = minimumPunctuation;
			this.RequireMixedCase = requireMixedCase;
		}

		[JsonProperty("MinimumLength")]
		public int MinimumLength { get; set; }
		[JsonProperty("MinimumNumeric")]
		public int MinimumNumeric { get; set; }
		[JsonProperty("MinimumPunctuation")]
		public int MinimumPunctuation { get; set; }
		[JsonProperty("RequireMixedCase")]
		public bool RequireMixedCase { get; set; }

		#region Conversion Operators
		public static implicit operator V2.PasswordRequirements(PasswordRequirements v1)
		{
			return v1 == null ? null : new V2.PasswordRequirements(v1.MinimumLength, v1.MinimumNumeric, v1.MinimumPunctuation, v1.RequireMixedCase);
		}

		public static implicit operator PasswordRequirements(V2.PasswordRequirements v2)
		{
			// Converting back runs the constructor above again. It can raise MinimumLength but
			// never lower it, because the result is at least the length passed in.
			return v2 == null ? null : new PasswordRequirements(v2.MinimumLength, v2.MinimumNumeric, v2.MinimumPunctuation, v2.RequireMixedCase);
		}
		#endregion
	}
}
