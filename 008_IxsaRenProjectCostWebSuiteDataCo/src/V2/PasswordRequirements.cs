/*
 * Holds password rules and, on construction, raises the minimum length so it can fit the required
 * digits, punctuation and case characters.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class PasswordRequirements
    {
        public PasswordRequirements(int minimumLength, int minimumNumeric,
            int minimumPunctuation, bool requireMixedCase)
        {
            // With all three counts zero or below, the length stays as passed, so mixed case alone
            // sets no floor.
            if (minimumLength > 0 || minimumNumeric > 0 || minimumPunctuation > 0)
            {
                // Example: length 3, numeric 2, punctuation 1 and mixed case give Math.Max(3,
                // 2+1+2) = 5; without mixed case the result is 4.
                MinimumLength = Math.Max(minimumLength, minimumNumeric
                    + minimumPunctuation + (requireMixedCase ? 2 : 1));
            }
            else
            {
                MinimumLength = minimumLength;
            }

            MinimumNumeric = minimumNumeric;
            MinimumPunctuation = minimumPunctuation;
            RequireMixedCase = requireMixedCase;
        }

        [JsonProperty("minimumLength")]
        public int MinimumLength { get; set; }

        [JsonProperty("minimumNumeric")]
        public int MinimumNumeric { get; set; }

        [JsonProperty("minimumPunctuation")]
        public int MinimumPunctuation { get; set; }

        [JsonProperty("requireMixedCase")]
        public bool RequireMixedCase { get; set; }
    }
}
