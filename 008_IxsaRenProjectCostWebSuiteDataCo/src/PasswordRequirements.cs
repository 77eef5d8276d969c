/*
 * Password rules: minimum length, minimum counts of digits and punctuation, and whether mixed case
 * is required.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class PasswordRequirements
    {
        public PasswordRequirements()
        {}

        public PasswordRequirements(int minimumLength, int minimumNumeric, int minimumPunctuation, bool requireMixedCase)
        {
            // When any minimum is set, the length is raised to fit the required digits and
            // punctuation plus one more character, or two when mixed case is needed. For example,
            // (6, 3, 2, true) gives max(6, 7) = 7. When all three are zero or below, the length
            // passes through unchanged.
            if (minimumLength > 0 || minimumNumeric > 0 || minimumPunctuation > 0) {
                MinimumLength = Math.Max(minimumLength, minimumNumeric + minimumPunctuation + (requireMixedCase ? 2 : 1));
            } else {
                MinimumLength = minimumLength;
            }
            MinimumNumeric = minimumNumeric;
            MinimumPunctuation = minimumPunctuation;
            RequireMixedCase = requireMixedCase;
        }

        [DataMember]
        public int MinimumLength { get; set; }

        [DataMember]
        public int MinimumNumeric { get; set; }
        [DataMember]
        public int MinimumPunctuation { get; set; }
        [DataMember]
        public bool RequireMixedCase { get; set; }
    }
}
