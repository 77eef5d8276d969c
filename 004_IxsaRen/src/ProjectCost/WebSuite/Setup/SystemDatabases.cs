/*
 * Observable list of system databases whose ResetChanges forwards the reset to its entries through
 * the ForEach extension.
 */
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class SystemDatabases : ObservableCollection<SystemDatabase>
    {

        public void ResetChanges()
        {
            this.ForEach(s => s.ResetChanges());
        }
    }
}
