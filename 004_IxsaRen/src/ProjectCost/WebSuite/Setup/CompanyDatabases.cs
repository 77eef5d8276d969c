/*
 * Collection of company rows whose SaveChanges and ResetChanges commit or revert each row's
 * pending check state.
 */
using System.Collections.ObjectModel;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	class CompanyDatabases : ObservableCollection<CompanyDatabase>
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
