/*
 * Carries a single Context string in a report-preparation reply and converts it to and from the V2
 * contract by copying that one value.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class PrepareReportResponse
    {
        /// <summary>
        /// The JSON name is fixed by the attribute, so renaming the C# property leaves the wire
        /// format unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "Context")]
        public string Context { get; set; }

        public static implicit operator DataContracts.V2.TimeExpense.PrepareReportResponse(PrepareReportResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // The string reference is copied as is, so null or empty Context values pass through
            // unchanged.
            DataContracts.V2.TimeExpense.PrepareReportResponse v2 = new DataContracts.V2.TimeExpense.PrepareReportResponse()
            {
                Context = v1.Context
            };

            return v2;
        }

        public static implicit operator PrepareReportResponse(DataContracts.V2.TimeExpense.PrepareReportResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }

            PrepareReportResponse v1 = new PrepareReportResponse()
            {
                Context = v2.Context
            };

            return v1;
        }
    }
}
