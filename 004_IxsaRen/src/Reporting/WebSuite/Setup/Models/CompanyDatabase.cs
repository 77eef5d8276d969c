/*
 * Represents one company database in a checklist with two-stage state. IsChecked is the editable
 * value and raises change notifications, while Selected is the committed value. SaveChanges copies
 * IsChecked into Selected and ResetChanges copies it back, so the user's edits can be kept or
 * discarded.
 */
using System;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    public class CompanyDatabase : Observable
    {
        private bool isCheckedField;

        public CompanyDatabase(string databaseName, string companyName, Version projectCostVersion, Version webSuiteVersion, bool isOnline, bool loginAssigned)
        {
            this.DatabaseName = databaseName;
            this.CompanyName = companyName;
            // Both flags start true only when the database is online and has a login assigned; on
            // two bools, & gives the same result as &&.
            this.IsChecked = isOnline & loginAssigned;
            this.IsOnline = isOnline;
            this.LoginAssigned = loginAssigned;
            this.ProjectCostVersion = projectCostVersion;
            this.Selected = isOnline & loginAssigned;
            this.WebSuiteVersion = webSuiteVersion;
        }

        public bool IsChecked
        {
            get { return this.isCheckedField; }
            set
            {
                // An equal value returns early, so setting the same state again raises no
                // PropertyChanged.
                if (value == this.IsChecked) { return; }

                this.isCheckedField = value;
                this.OnPropertyChanged(nameof(this.IsChecked));
            }
        }

        /// <summary>Gets the Company Name.</summary>
        public string CompanyName { get; private set; }

        /// <summary>Gets the Database Name.</summary>
        public string DatabaseName { get; private set; }

        /// <summary>
        /// Raises no notification of its own, because the values it reads are set only in the
        /// constructor and so cannot change.
        /// </summary>
        public string DisplayName
        {
            get { return this.ToString(); }
        }

        /// <summary>Gets whether is Online or Offline.</summary>
        public bool IsOnline { get; private set; }

        /// <summary>Gets whether the login is assigned.</summary>
        public bool LoginAssigned { get; private set; }

        /// <summary>Gets the ProjectCost version number.</summary>
        public Version ProjectCostVersion { get; private set; }

        /// <summary>Gets whether the database is selected by the user.</summary>
        public bool Selected { get; private set; }

        /// <summary>Gets the WebSuite version number.</summary>
        public Version WebSuiteVersion { get; private set; }

        public void ResetChanges()
        {
            this.IsChecked = this.Selected;
        }

        public void SaveChanges()
        {
            this.Selected = this.IsChecked;
        }

        public override string ToString()
        {
            // For example, company Sales with database SALES that is offline gives "Sales (SALES)
            // [OFFLINE]", with two spaces before the tag.
            var offlineTag = this.IsOnline ? string.Empty : "  [OFFLINE]";
            return this.CompanyName + " (" + this.DatabaseName + ")" + offlineTag;
        }
    }
}
