/*
 * Holds process steps keyed by integer, so Values comes back in ascending key order. ToString
 * renders them as a two-column text table of step names and status messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    public class ProcessSteps : SortedDictionary<int, ProcessStep>
    {
        #region Methods

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool includeHidden)
        {
            StringBuilder summary = new StringBuilder();
            // An empty collection gives an empty string with no header, which also avoids Max
            // throwing on no elements.
            if (this.Count > 0)
            {
                // Widths are measured over all steps, hidden ones included, with floors of 4 and
                // 6.
                var maxProcessNameLen = Math.Max(this.Max(s => s.Value.Name.Length), 4);
                var maxStatusMessageLen = Math.Max(this.Max(s => s.Value.StatusMessage.Length), 6);

                summary.AppendLine("Step".PadRight(maxProcessNameLen) + "  Status");
                // The status underline is 99 minus the name width, but never shorter than the
                // longest message. For example, a name width of 30 gives 69 dashes.
                summary.AppendLine(new string('-', maxProcessNameLen) + "  " + new string('-', Math.Max(99 - maxProcessNameLen, maxStatusMessageLen)));

                foreach (var step in Values.Where(s => includeHidden || s.Hidden == false))
                {
                    summary.AppendLine(step.Name.PadRight(maxProcessNameLen) + "  " + step.StatusMessage);
                }
            }

            return summary.ToString();
        }

        #endregion Methods
    }
}
