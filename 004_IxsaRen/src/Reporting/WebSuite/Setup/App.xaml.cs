/*
 * Finds the Web Suite folder the setup tool should work on and starts the setup UI there. On
 * startup the folder above the executable's own folder is tried first. If it fails the check, a
 * folder-picking dialog is shown with ValidateLocation and Continue as its callbacks. A folder
 * passes when it holds both appsettings.json and Viewer\Web.config. The web DLL's versions are
 * also read in a temporary AppDomain and compared with the setup's own. Continue makes that folder
 * the current directory and opens MainWindow, which Dispose later disposes.
 */
using IxsaRen.Reporting.WebSuite.Setup.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows;

namespace IxsaRen.Reporting.WebSuite.Setup {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, IDisposable {
        /// <summary>
        /// Set in the constructor to the parent of the folder that holds the running assembly. For
        /// example, an executable in C:\Suite\Setup gives C:\Suite.
        /// </summary>
        internal static string BASE_PATH { get; private set; }
        /// <summary>
        /// These three relative names are joined to a candidate folder in ValidateLocation; the
        /// Web.config name reaches into that folder's Viewer subfolder.
        /// </summary>
        internal static readonly string WEB_DLL_PATH = "IxsaRen.Reporting.WebSuite.dll";
        internal static readonly string APP_SETTINGS_PATH = "appsettings.json";
        internal static readonly string WEB_CONFIG_PATH = @"Viewer\Web.config";

        /// <summary>
        /// Null until IsInDesignMode is first read; the value found then is cached for every later
        /// read.
        /// </summary>
        private static bool? isInDesignModeField = null;
        private bool isDisposed;
        private MainWindow setupMainWindow;

        public App() {
            BASE_PATH = Directory.GetParent(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)).FullName;
        }

        public static bool IsInDesignMode {
            get {
                if (!isInDesignModeField.HasValue) {
                    var prop = DesignerProperties.IsInDesignModeProperty;
                    // Reads the default value that the designer property's metadata has for
                    // FrameworkElement, not the value of any live element.
                    isInDesignModeField = (bool)DependencyPropertyDescriptor.FromProperty(prop, typeof(FrameworkElement)).Metadata.DefaultValue;
                }

                return isInDesignModeField.Value;
            }
        }

        public void Dispose() {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) {
            if (!isDisposed) {
                if (disposing) {
                    // Only the main window is owned here; it stays null when Continue never got a
                    // valid folder.
                    setupMainWindow?.Dispose();
                }

                isDisposed = true;
            }
        }

        protected override void OnExit(ExitEventArgs e) {
            base.OnExit(e);
        }

        protected override void OnStartup(StartupEventArgs args) {
            base.OnStartup(args);

            // The first handler covers exceptions on the UI dispatcher and the second any other
            // unhandled exception; both show the full exception text.
            Application.Current.DispatcherUnhandledException += (s, e) => {
                MessageBox.Show(e.Exception.ToString());
            };

            AppDomain.CurrentDomain.UnhandledException += (s, e) => {
                MessageBox.Show(e.ExceptionObject.ToString());
            };

            // When the default folder fails, the dialog gets both callbacks, so it can test
            // folders the user picks and call Continue with one.
            if (!this.ValidateLocation(App.BASE_PATH)) {
                var window = new LocateWorkingFolderWindow();
                window.SetValidateAndContinue(this.ValidateLocation, this.Continue);
                window.ShowDialog();
            }
            else {
                this.Continue(App.BASE_PATH);
            }
        }

        private void Continue(string pathname) {
            if (this.ValidateLocation(pathname)) {
                // Setting the current directory here lets the relative file names, and the
                // resolver's "bin" lookup in Program, work against the chosen folder.
                Directory.SetCurrentDirectory(pathname);
                this.setupMainWindow = new MainWindow();
                this.setupMainWindow.Show();
            }
            else {
                MessageBox.Show("Invalid Working Directory");
            }
        }

        private bool ValidateLocation(string pathname) {
            return this.ValidateLocation(pathname, out var message);
       }

        private bool ValidateLocation(string pathname, out string message) {
            message = string.Empty;
            var appsettingsExists = false;
            var webconfigExists = false;
            var found = false;
            // A null or blank path skips every check, and the method returns false.
            if (!string.IsNullOrWhiteSpace(pathname)) {
                appsettingsExists = File.Exists(Path.Combine(pathname, APP_SETTINGS_PATH));
                webconfigExists = File.Exists(Path.Combine(pathname, WEB_CONFIG_PATH));
                AppDomain domain = null;
                try {
                    var setup = AppDomain.CurrentDomain.SetupInformation;
                    var evidence = AppDomain.CurrentDomain.Evidence;
                    // The web DLL is loaded into a separate domain through a ReflectAssembly
                    // proxy, so unloading that domain afterwards also unloads the DLL from this
                    // process.
                    domain = AppDomain.CreateDomain("ValidateDomain", evidence, setup);
                    var proxy = (ReflectAssembly)domain.CreateInstanceAndUnwrap(typeof(ReflectAssembly).Assembly.FullName, typeof(ReflectAssembly).FullName);
                    proxy.LoadAssembly(Path.Combine(pathname, App.WEB_DLL_PATH));
                    var fileVersion = proxy.FileVersion;
                    var informationalVersion = proxy.InformationalVersion;

                    var setupFileVersion = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes().OfType<System.Reflection.AssemblyFileVersionAttribute>().FirstOrDefault()?.Version;
                    var setupInformationalVersion = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes().OfType<System.Reflection.AssemblyInformationalVersionAttribute>().FirstOrDefault()?.InformationalVersion;
                    // A version match needs both the file version and the informational version to
                    // equal the setup assembly's own attributes, with null compared to null.
                    if (fileVersion == setupFileVersion && informationalVersion == setupInformationalVersion) {
                        found = true;
                    }

                    // A missing version string or a missing Web.config gives the "not found" text,
                    // which takes the place of the version-mismatch text.
                    if (string.IsNullOrWhiteSpace(fileVersion) || string.IsNullOrWhiteSpace(informationalVersion) || !webconfigExists) {
                        message = "Web Suite components not found at this location.";
                    }
                    else if (!found) {
                        message = "Setup version does not match Web Suite version.";
                    }
                }
                catch (Exception ex) {
                    // A failed load or proxy call is shown to the user; the file-existence results
                    // found before it still decide the return value.
                    MessageBox.Show(ex.Message);
                }
                finally {
                    if (domain != null) {
                        AppDomain.Unload(domain);
                    }
                }
            }

            // The result depends only on the two files existing, not on the version comparison.
            return (webconfigExists && appsettingsExists);
        }
    }
}
