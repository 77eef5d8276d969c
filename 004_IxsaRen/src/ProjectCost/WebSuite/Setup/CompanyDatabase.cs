/*
 * Row model for one company database in a checkable list. It holds an uncommitted IsChecked choice
 * beside the committed Selected value. Both start true only for a database that is online and has
 * a login assigned. SaveChanges commits the choice and ResetChanges reverts it.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	public class CompanyDatabase : Observable
	{
		#region Consructor 
		public CompanyDatabase(string databaseName, string companyName, Version projectCostVersion, Version webSuiteVersion, bool isOnline, bool loginAssigned)
        {
			DatabaseName = databaseName;
			CompanyName = companyName;
			IsChecked = isOnline && loginAssigned;
			IsOnline = isOnline;
			LoginAssigned = loginAssigned;
			ProjectCostVersion = projectCostVersion;
			Selected = isOnline && loginAssigned;
			WebSuiteVersion = webSuiteVersion;
		}
        #endregion

        #region Properties
		bool isCheckedField;
		public bool IsChecked
		{
			get
			{
				return isCheckedField;
			}

			set
			{
				// Only IsChecked raises a change notification, so only its edits update bound
				// views.
				if (value != IsChecked)
				{
					isCheckedField = value;
					OnPropertyChanged("IsChecked");
				}
			}
		}

		public string CompanyName
		{
            get;
            private set;
		}

		public string DatabaseName
		{
            get;
            private set;
		}

		public string DisplayName
		{
			get
			{
				return ToString();
			}
		}

		public bool IsOnline
		{
			get;
			private set;
		}

		public bool LoginAssigned
		{
			get;
			private set;
		}


		public Version ProjectCostVersion
		{
			get;
			private set;
		}

		public bool Selected
		{
			get;
			private set;
		}

		public Version WebSuiteVersion
		{
			get;
			private set;
		}
        #endregion

        #region Functions
		public void ResetChanges()
        {
			IsChecked = Selected;
		}

		public void SaveChanges()
		{
			Selected = IsChecked;
        }

        public override string ToString()
		{
			// e.g. company North with database NorthDB while offline gives "North (NorthDB)
			// [OFFLINE]".
			string onLine = IsOnline ? string.Empty : "  [OFFLINE]";
			return $"{CompanyName} ({DatabaseName}){onLine}";
		}
        #endregion
    }
}
