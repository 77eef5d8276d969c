/*
 * Keeps process steps keyed by an integer. Being a SortedDictionary, it lists them in ascending
 * key order in its two-column text report.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class ProcessSteps : SortedDictionary<Int32, ProcessStep>
    {
        public override String ToString()
        {
            return this.ToString(false);
        }

        public String ToString(Boolean includeHidden)
        {
            StringBuilder sb = new StringBuilder();

            // An empty collection gives an empty string, with no header.
            if (this.Count > 0)
            {
                // Widths are at least the header widths (4 for "Step", 6 for "Status"), and hidden
                // steps still count toward them. The Status rule is 99 minus the name width or the
                // longest status message, whichever is larger; a name width of 20 gives 79 dashes.
                Int32 maxNameLength = Math.Max(this.Max(s => s.Value.Name.Length), 4);
                Int32 maxStatusMessageLength = Math.Max(this.Max(s => s.Value.StatusMessage.Length), 6);
                sb.AppendLine(String.Format("{0}  {1}", "Step".PadRight(maxNameLength), "Status"));
                sb.AppendLine(String.Format("{0}  {1}", new String('-', maxNameLength), new String('-', Math.Max(99 - maxNameLength, maxStatusMessageLength))));

                foreach (ProcessStep step in this.Values.Where(s => includeHidden || !s.Hidden))
                {
                    sb.AppendLine(String.Format("{0}  {1}", step.Name.PadRight(maxNameLength), step.StatusMessage));
                }
            }

            return sb.ToString();
        }
    }
}
