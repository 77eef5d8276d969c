/*
 * Shows the given error message, or "Unknown" when it is null, together with a fixed version
 * string.
 */
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public partial class ErrorControl : UserControl
    {
        public ErrorControl(string message)
        {
            this.InitializeComponent();

            this.errorMessageTextBlock.Text = message ?? "Unknown";
            this.versionTextBlock.Text = "18.1.2";
        }
    }
}
