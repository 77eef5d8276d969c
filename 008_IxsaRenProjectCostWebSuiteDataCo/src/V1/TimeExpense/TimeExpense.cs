/*
 * Converts two version 1 time and expense response contracts to and from their version 2 types.
 * Each implicit operator maps null to null and otherwise copies the listed fields into a new
 * object, so a round trip gives equal values in distinct instances.
 */
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    /// <summary>
    /// Response to an expense update, carrying the transaction number and a linked transaction
    /// number.
    /// </summary>
    public class UpdateExpenseTransactionResponse
    {
        [JsonProperty("LinkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// Both numbers are plain ints, so they are copied as they are, and an absent JSON value
        /// arrives as 0.
        /// </summary>
        public static implicit operator V2.TimeExpense.UpdateExpenseTransactionResponse(UpdateExpenseTransactionResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.TimeExpense.UpdateExpenseTransactionResponse()
            {
                LinkedTransactionNumber = v1.LinkedTransactionNumber,
                TransactionNumber = v1.TransactionNumber,
            };
        }
        /// <summary>
        /// Reads only these two members from the V2 response. Anything else on that type is left
        /// behind.
        /// </summary>
        public static implicit operator UpdateExpenseTransactionResponse(V2.TimeExpense.UpdateExpenseTransactionResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new UpdateExpenseTransactionResponse()
            {
                LinkedTransactionNumber = v2.LinkedTransactionNumber,
                TransactionNumber = v2.TransactionNumber,
            };
        }
    }
    /// <summary>
    /// Response to an expense save. It carries the same two numbers as the update response plus a
    /// flag.
    /// </summary>
    public class SaveExpenseTransactionResponse
    {
        /// <summary>
        /// As a non-nullable bool, it reads as false when the JSON omits it.
        /// </summary>
        [JsonProperty("HasStatementTransactions")]
        public bool HasStatementTransactions { get; set; }

        [JsonProperty("LinkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// Copies all three members into a new V2 response. A null input returns null.
        /// </summary>
        public static implicit operator V2.TimeExpense.SaveExpenseTransactionResponse(SaveExpenseTransactionResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.TimeExpense.SaveExpenseTransactionResponse()
            {
                HasStatementTransactions = v1.HasStatementTransactions,
                LinkedTransactionNumber = v1.LinkedTransactionNumber,
                TransactionNumber = v1.TransactionNumber,
            };
        }
        public static implicit operator SaveExpenseTransactionResponse(V2.TimeExpense.SaveExpenseTransactionResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new SaveExpenseTransactionResponse()
            {
                HasStatementTransactions = v2.HasStatementTransactions,
                LinkedTransactionNumber = v2.LinkedTransactionNumber,
                TransactionNumber = v2.TransactionNumber,
            };
        }
    }
}
