using System.Text;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance
{
    /// <summary>
    /// Plain-text diagnostic report: headers, name/value lines and exception text.
    /// </summary>
    internal class Report
    {
        private readonly StringBuilder text = new StringBuilder();

        internal void AddHeader(string header)
        {
            if (text.Length > 0)
            {
                text.AppendLine();
            }
            text.AppendLine(header);
            text.AppendLine(new string('-', header.Length));
        }

        internal void AddLine(string name, string value)
        {
            AddLine(name, value, false);
        }

        /// <summary>
        /// A flagged line is marked with an asterisk.
        /// </summary>
        internal void AddLine(string name, string value, bool flag)
        {
            text.AppendLine((flag ? "* " : "  ") + name + ": " + value);
        }

        internal void AddException(string exception)
        {
            text.AppendLine("Exception: " + exception);
        }

        public override string ToString() => text.ToString();
    }
}
