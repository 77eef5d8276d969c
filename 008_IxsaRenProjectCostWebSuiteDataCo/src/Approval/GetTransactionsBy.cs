/*
 * Approval transaction lookup modes. StringEnumConverter writes each member's name into JSON, so
 * renaming a member changes the value on the wire.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum GetTransactionsBy
    {
        ApprovalTaskNumber,
        ApprovalUserNumber,
        CustomerNumber,
        Rejection,
        ReviewApprovedTaskNumber,
        ReviewApprovedUserNumber
    }
}
