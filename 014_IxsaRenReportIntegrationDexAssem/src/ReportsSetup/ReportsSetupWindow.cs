/*
 * Provides a single-instance WPF window that lists company databases with checkboxes and sets up a
 * SQL login whose users are granted to the ticked databases. Show creates or re-activates the one
 * window, whose Loaded handler fills the list from Data.GetInfo. Save first calls Delete to tear
 * down any existing setup, then creates a fresh login with a random password, stores its
 * connection string, and adds users to the system database and each ticked database. The isSaved
 * flag, set by Delete and Save, lets the Closing handler skip the unsaved-changes prompt after a
 * successful button action.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using IxsaRen.Common;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;

namespace IxsaRen.ReportIntegration.DexAssembly.ReportsSetup
{
    [ShowHelp]
    public partial class ReportsSetupWindow : Window
    {
        /// <summary>
        /// Holds the one open instance; Show reuses it and the Closed handler and static Close
        /// reset it to null so the next Show builds a new window.
        /// </summary>
        static ReportsSetupWindow window;
        /// <summary>
        /// Filled by Refresh from Data.GetInfo; each CheckBox's Tag points at one of these entries,
        /// which is how Save and IsChanged recover the database behind a box.
        /// </summary>
        List<Database> databases = new List<Database>();

        /// <summary>
        /// True after a successful Delete or Save, so closing afterwards does not ask to save
        /// again; Save sets it back to false once its Delete step succeeds, so a later failure
        /// still leaves the prompt active.
        /// </summary>
        bool isSaved;

        #region constructor

        private ReportsSetupWindow()
        {
            InitializeComponent();
            this.InitializeWindowPlacement();
            Buttons_Initialize();

            // Only prompts when a box differs from its loaded state and nothing has been saved.
            // Yes closes only if Save succeeds, Cancel keeps the window open, and No falls through
            // and lets it close.
            this.Closing += (s, e) =>
                            {
                                if(IsChanged && !isSaved)
                                {
                                    switch(MessageBox.Show(this, "Save changes?", "Changes not saved",
                                                           MessageBoxButton.YesNoCancel,
                                                           MessageBoxImage.Question))
                                    {
                                        case MessageBoxResult.Yes:
                                            if(!Save())
                                                e.Cancel = true;
                                            break;
                                        case MessageBoxResult.Cancel:
                                            e.Cancel = true;
                                            return;
                                    }
                                }
                            };

            Closed += (s, e) => { window = null; };

            Loaded += (s, e) => Refresh();
        }
        #endregion

        #region properties

        /// <summary>
        /// A box counts as changed when IsChecked is not equal to the database's loaded IsSelected;
        /// because IsChecked is a nullable bool, a null state also compares as changed.
        /// </summary>
        private bool IsChanged
                    => companyItemsControl.Items.OfType<CheckBox>()
                                          .Any(cb => cb.Tag is Database d
                                                     && cb.IsChecked != d.IsSelected);
        #endregion

        #region methods
        /// <summary>
        /// Hides Window.Close for callers of the type; the cast makes the call reach the instance's
        /// real Close, which raises Closing and so may still prompt and cancel.
        /// </summary>
        public static void Close()
        {
            ((Window)window)?.Close();
            window = null;
        }

        /// <summary>
        /// A visible instance is restored if minimized and brought to the front instead of opening
        /// a second one; otherwise a new window is built.
        /// </summary>
        public static ReportsSetupWindow Show(IntPtr ownerWindowHandle)
        {
            if(window?.IsVisible == true)
            {
                if(window.WindowState == WindowState.Minimized)
                    window.WindowState = WindowState.Normal;
                window.Activate();
            }
            else
            {
                window = new ReportsSetupWindow();
                if(ownerWindowHandle != IntPtr.Zero)
                {
                    // Setting Owner through WindowInteropHelper attaches the WPF window to a
                    // native parent handle; the helper object itself is not needed after this.
                    var w = new System.Windows.Interop.WindowInteropHelper(window) {Owner = ownerWindowHandle};
                }

                window.Show();
            }

            return window;
        }

        #endregion

        #region support

        /// <summary>
        /// Both buttons close through base.Close only on success, so a failed Delete or Save leaves
        /// the window open with its error message shown.
        /// </summary>
        void Buttons_Initialize()
        {
            deleteButton.Click += (s, e) =>
                                  {
                                      if(MessageBox.Show(this, "Are you sure?", "Delete", MessageBoxButton.OKCancel,
                                                         MessageBoxImage.Question) == MessageBoxResult.OK)
                                      {
                                          if (Delete())
                                              base.Close();
                                      }
                                  };

            saveButton.Click += (s, e) =>
                                {
                                    if (Save())
                                        base.Close();
                                };
        }

        /// <summary>
        /// Order matters: the stored connection string is dropped first, then sessions are ended,
        /// then the info is removed; any nonzero result stops the sequence with a message and
        /// returns false, leaving isSaved unchanged.
        /// </summary>
        bool Delete()
        {
            using(var data = new DataAccess(UseDatabase.System))
            {
                Reports.DeleteConnectionString();

                if(Data.KillSessions(data, "ReportIntegrationReports_") != 0)
                {
                    MessageBox.Show(this, "Error closing sql login sessions", "Delete", MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                    return false;
                }

                if(Data.RemoveInfo(data, "ReportIntegrationReports_") != 0)
                {
                    MessageBox.Show(this, "Delete failed", "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }

            isSaved = true;
            return true;
        }

        /// <summary>
        /// Only non-system databases that report the product installed get a checkbox; each box
        /// starts checked when the database is already selected.
        /// </summary>
        void Refresh()
        {
            databases.Clear();

            foreach(var database in Data.GetInfo("ReportIntegrationReports_"))
                databases.Add(database);

            foreach(var database in databases)
            {
                if(!database.IsSystemDatabase && database.IsProductInstalled)
                {
                    var cb = new CheckBox()
                             {
                                 Content = database.CompanyName,
                                 IsChecked = database.IsSelected,
                                 Tag = database
                             };
                    companyItemsControl.Items.Add(cb);
                }
            }
        }

        bool Save()
        {
            try
            {
                // Any existing setup is always removed before recreating it, so unticking every
                // box and saving leaves no login behind and still returns true.
                if(Delete())
                {
                    isSaved = false;
                    if(companyItemsControl.Items.OfType<CheckBox>().Any(c => c.IsChecked == true))
                    {
                        using(var data = new DataAccess(UseDatabase.System))
                        {
                            // The login name is the shared prefix plus the system database name,
                            // e.g. a system database "SYSDB" gives
                            // "ReportIntegrationReports_SYSDB".
                            var reportsLogin = "ReportIntegrationReports_" + Dex.SystemDatabaseName;

                            var provider = new RNGCryptoServiceProvider();

                            // 66 random bytes are a multiple of three, so Base64 encoding yields
                            // exactly 88 characters with no padding.
                            var bytes = new byte[66];
                            provider.GetBytes(bytes);
                            var passwordString = Convert.ToBase64String(bytes);

                            // An empty or whitespace result means the login was created; the
                            // builder carrying its name and password is passed to
                            // OlympicSqlConnection.ConnectionString and then persisted via
                            // Reports.SaveConnectionString.
                            var errorString = OlympicSqlConnection.CreateLogin(data.Connection, reportsLogin,
                                                                               passwordString);
                            if(string.IsNullOrWhiteSpace(errorString))
                            {
                                var builder = new SqlConnectionStringBuilder()
                                              {
                                                  UserID = reportsLogin,
                                                  Password = passwordString
                                              };
                                OlympicSqlConnection.ConnectionString(builder);

                                Reports.SaveConnectionString(builder);
                            }
                            else
                            {
                                MessageBox.Show(this, "Error creating sql login: " + errorString, "Save",
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Error);
                                return false;
                            }

                            // The system database gets a user first; after that, every ticked
                            // company database gets one, and the first nonzero result stops the
                            // loop with the database name and code shown.
                            var intResult = Data.AddUser(data, "ReportIntegrationReports_",
                                                         Dex.SystemDatabaseName);
                            if(intResult != 0)
                            {
                                MessageBox.Show(this,
                                                string.Format("Error creating sql user in database: {0}, {1}",
                                                              Dex.SystemDatabaseName, intResult), "Save",
                                                MessageBoxButton.OK, MessageBoxImage.Error);
                                return false;
                            }

                            foreach(var database in companyItemsControl.Items.OfType<CheckBox>()
                                                                       .Where(cb => (cb.Tag as Database) != null && cb.IsChecked == true)
                                                                       .Select(cb => cb.Tag as Database))
                            {
                                intResult = Data.AddUser(data, "ReportIntegrationReports_", database.DatabaseName);
                                if(intResult != 0)
                                {
                                    MessageBox.Show(this,
                                                    string.Format("Error creating sql user in database: {0}, {1}",
                                                                  database.DatabaseName, intResult), "Save",
                                                    MessageBoxButton.OK, MessageBoxImage.Error);
                                    return false;
                                }
                            }
                        }
                        isSaved = true;
                        return true;
                    }
                    //if there is nothing to save return true because the report integration user will be deleted
                    isSaved = true;
                    return true;

                }

                //we were not able to delete the login
                return false;
            }
            catch(Exception exc)
            {
                // Any exception from the steps above is reported with its message and treated as a
                // failed save, so the window stays open.
                MessageBox.Show(this, "Unexpected error: " + exc.Message, "Error");
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Data record behind each checkbox; Refresh filters on IsSystemDatabase and
        /// IsProductInstalled, IsSelected is the loaded tick state, and Save uses DatabaseName when
        /// adding users.
        /// </summary>
        internal class Database
        {
            public string CompanyName { get; set; }
            public string DatabaseName { get; set; }
            public bool IsAssignedToDatabase { get; set; }
            public bool IsProductInstalled { get; set; }
            public bool IsSelected { get; set; }
            public bool IsSystemDatabase { get; set; }
            public bool IsTestCompany { get; set; }
        }
    }
}
