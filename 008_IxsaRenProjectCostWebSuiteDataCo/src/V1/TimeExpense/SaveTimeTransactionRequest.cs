/*
 * Carries one time transaction and an attached record note to save for a company and user. Its
 * implicit conversions to and from the V2 request return null for null and otherwise assign all
 * four properties.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class SaveTimeTransactionRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        [JsonProperty("RecordNote")]
        public RecordNote RecordNote { get; set; }

        [JsonProperty("Transaction")]
        public TimeTransaction Transaction { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.SaveTimeTransactionRequest(SaveTimeTransactionRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // RecordNote and Transaction are nested objects assigned straight across, so they must
            // be assignable to the V2 property types, either directly or through conversions
            // declared on those types.
            return new V2.TimeExpense.SaveTimeTransactionRequest()
            {
                CompanyId = v1.CompanyId,
                RecordNote = v1.RecordNote,
                Transaction = v1.Transaction,
                UserId = v1.UserId,
            };
        }

        public static implicit operator SaveTimeTransactionRequest(V2.TimeExpense.SaveTimeTransactionRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new SaveTimeTransactionRequest()
            {
                CompanyId = v2.CompanyId,
                RecordNote = v2.RecordNote,
                Transaction = v2.Transaction,
                UserId = v2.UserId,
            };
        }
    }
}
