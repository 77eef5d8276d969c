/*
 * Observable list of company databases whose two methods commit or revert the pending check state
 * of every entry in one call.
 */
using System.Collections.ObjectModel;
using IxsaRen.Reporting.WebSuite.Setup.Extensions;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    internal class CompanyDatabases : ObservableCollection<CompanyDatabase>
    {
        public void ResetChanges()
        {
            this.ForEach(c => c.ResetChanges());
        }

        public void SaveChanges()
        {
            this.ForEach(c => c.SaveChanges());
        }
    }
}
