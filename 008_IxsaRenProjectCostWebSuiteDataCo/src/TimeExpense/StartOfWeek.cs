/*
 * Week start days, serialized by name. Their implicit numbers, Sunday 0 through Saturday 6, match
 * System.DayOfWeek.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StartOfWeek
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
