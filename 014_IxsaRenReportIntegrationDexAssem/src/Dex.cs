/*
 * Acts as the process-wide entry point that the host calls into. Initialize validates and stores
 * the company, SQL and product settings as static properties. Load, which runs once per IsLoaded
 * cycle, makes sure a WPF Application exists, loads the embedded dependency assemblies from
 * Assemblies, hooks first-chance exceptions and creates a message hook. Unload reverses the hook
 * and the exception subscription, and Closing closes the setup window and deletes temporary files.
 * First-chance exceptions are appended to a log in DataFolder, and the most recent one is exposed
 * through LastException for one second.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using IxsaRen.ReportIntegration.DexAssembly.ReportsSetup;
using IxsaRen.ReportIntegration.DexAssembly.Utility;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    public static class Dex
    {
        private static Exception lastException;
        private static DateTime lastExceptionTime;
        /// <summary>
        /// Stops re-entry. File I/O inside the handler can throw, and that first-chance exception
        /// would call the handler again.
        /// </summary>
        private static volatile bool insideFirstChanceExceptionHandler;
        private static WindowsMessageHook windowsMessageHook;

        public static int CompanyId { get; private set; }

        public static string CompanyDatabaseName { get; private set; } = string.Empty;

        public static string CompanyName { get; private set; } = string.Empty;

        public static string DataFolder { get; private set; } = string.Empty;

        public static string HelpFile { get; private set; } = string.Empty;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoaded { get; private set; }

        public static bool IsWebClient { get; private set; }
        
        public static Exception LastException
        {
            // The stored exception is returned only if it was recorded less than one second ago.
            // For example, a value recorded at 10:00:00.2 is visible until 10:00:01.2, after which
            // the getter returns null.
            get { return lastExceptionTime > DateTime.Now.AddSeconds(-1) ? lastException : null; }
            private set
            {
                lastException = value;
                lastExceptionTime = DateTime.Now;
            }
        }

        public static bool ProductFullySetup { get; private set; }

        public static string ProductName { get; private set; } = string.Empty;

        public static Version ProductVersion { get; private set; } = new Version(0, 0);

        public static string SqlDataSourceName { get; private set; } = string.Empty;

        public static string SqlLoginId { get; private set; } = string.Empty;

        public static string SqlPassword { get; private set; } = string.Empty;

        public static string SqlServerInstanceName { get; private set; } = string.Empty;

        public static string SystemDatabaseName { get; private set; } = string.Empty;

        public static string TargetGPServicePack { get; private set; } = string.Empty;

        public static string UserId { get; private set; } = string.Empty;

        /// <summary>
        /// Always returns true. Any exception from closing the window or deleting the files
        /// propagates to the caller.
        /// </summary>
        public static bool Closing()
        {
            ReportsSetupWindow.Close();
            TempFiles.Delete();

            return true;
        }

        /// <summary>
        /// Uses a WinForms RichTextBox to parse the RTF into plain text. Lines separated by "\n"
        /// are then re-joined with the requested ending; for example, "a\nb" with CrLf becomes
        /// "a\r\nb".
        /// </summary>
        public static string ConvertRtfToText(string rtf, LineEnding lineEnding)
        {
            // Get the text of the "rtf" string.
            string textWithCrLfSequences = null;
            using (var richTextBox = new RichTextBox())
            {
                richTextBox.Rtf = rtf;
                textWithCrLfSequences = richTextBox.Text;
            }

            // Create a string that we'll use when we read each line of the text.
            // Because the text was received from a RichTextBox control, it will
            // use "\n" (line feed) as its line ending sequence.
            var sequenceToLookFor = "\n";

            // Create a string that has the line ending sequence that we will
            // use when writing each line of the text.
            string crlf = string.Empty;
            // An enum value outside these three cases leaves crlf empty, so the lines are joined
            // with no separator.
            switch (lineEnding)
            {
                case LineEnding.Cr:
                    crlf = "\r";
                    break;
                case LineEnding.Lf:
                    crlf = "\n";
                    break;
                case LineEnding.CrLf:
                    crlf = "\r\n";
                    break;
            }

            //
            // Read (using StringReader) the "rtf" string line-by-line, and write
            // those lines to "StringWriter" using the selected crlf value as the
            // line ending.
            //
            var text = new StringBuilder();
            string line = null;

            // ReadLine does not return a final empty line, so a trailing line ending in the
            // RichTextBox text is dropped. For example, "a\nb\n" gives "a", then the ending, then
            // "b".
            using (var strReader = new StringReader(textWithCrLfSequences))
            using (var strWriter = new StringWriter(text))
            {
                // We don't want to write a crlf before the first line, so we
                // create a boolean to keep track if we are reading the first line.
                bool isFirstLineBeingRead = true;

                // Keep reading and writing lines until we get to the end.
                while ((line = strReader.ReadLine()) != null)
                {
                    if (isFirstLineBeingRead == false)
                    {
                        // Write the selected crlf sequence.
                        strWriter.Write(crlf);
                    }
                    else
                    {
                        // Set the boolean to false when reading the first line.
                        isFirstLineBeingRead = false;
                    }

                    // Write each line.
                    strWriter.Write(line);
                }
            }

            return text.ToString();
        }

        public static IntPtr GetActiveWindow()
        {
            return NativeMethods.GetActiveWindow();
        }
        
        /// <summary>
        /// IsInitialized is cleared first, so a call that fails validation leaves the class marked
        /// uninitialized even if an earlier call succeeded. Blank or whitespace-only strings are
        /// rejected with ArgumentNullException, not ArgumentException.
        /// </summary>
        public static void Initialize(string companyDatabaseName, short companyId, string companyName, string dataFolder, string helpFile, bool isWebClient, bool productFullySetup, string productName, Version productVersion, string sqlDataSourceName, string sqlLoginId, string sqlPassword, string sqlServerInstanceName, string systemDatabaseName, string targetGPServicePack, string userId)
        {
            // Validate the parameter values.

            IsInitialized = false;

            if (string.IsNullOrWhiteSpace(companyDatabaseName))
            {
                throw new ArgumentNullException(nameof(companyDatabaseName));
            }

            if (string.IsNullOrWhiteSpace(companyName))
            {
                throw new ArgumentNullException(nameof(companyName));
            }

            if (string.IsNullOrWhiteSpace(dataFolder))
            {
                throw new ArgumentNullException(nameof(dataFolder));
            }

            if (string.IsNullOrWhiteSpace(helpFile))
            {
                throw new ArgumentNullException(nameof(helpFile));
            }

            if (string.IsNullOrWhiteSpace(productName))
            {
                throw new ArgumentNullException(nameof(productName));
            }

            if (productVersion == null)
            {
                throw new ArgumentNullException(nameof(productVersion));
            }
            else if (productVersion.Major == 0)
            {
                // A version such as 0.5 is rejected. The Major part must be non-zero.
                throw new ArgumentOutOfRangeException(nameof(productVersion));
            }

            if (string.IsNullOrWhiteSpace(sqlDataSourceName))
            {
                throw new ArgumentNullException(nameof(sqlDataSourceName));
            }

            if (string.IsNullOrWhiteSpace(sqlLoginId))
            {
                throw new ArgumentNullException(nameof(sqlLoginId));
            }

            if (sqlPassword == null)
            {
                // Since it is perfectly valid to have a blank password, the password
                // can be whitespace-only or the empty string. We only want to error
                // if it is a null value.
                throw new ArgumentNullException(nameof(sqlPassword));
            }

            if (string.IsNullOrWhiteSpace(sqlServerInstanceName))
            {
                throw new ArgumentNullException(nameof(sqlServerInstanceName));
            }

            if (string.IsNullOrWhiteSpace(systemDatabaseName))
            {
                throw new ArgumentNullException(nameof(systemDatabaseName));
            }

            if (string.IsNullOrWhiteSpace(targetGPServicePack))
            {
                throw new ArgumentNullException(nameof(targetGPServicePack));
            }

            if (string.IsNullOrWhiteSpace(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            // Set the property values:

            CompanyDatabaseName = companyDatabaseName.Trim();
            CompanyId = companyId;
            CompanyName = companyName;
            DataFolder = dataFolder;
            HelpFile = helpFile;
            IsWebClient = isWebClient;
            ProductFullySetup = productFullySetup;
            ProductName = productName;
            ProductVersion = productVersion;
            SqlDataSourceName = sqlDataSourceName;
            SqlLoginId = sqlLoginId;
            SqlPassword = sqlPassword;
            SqlServerInstanceName = sqlServerInstanceName;
            // Only the two database names are trimmed. The other strings are stored exactly as
            // given.
            SystemDatabaseName = systemDatabaseName.Trim();
            TargetGPServicePack = targetGPServicePack;
            UserId = userId;

            // Set only after every check passes and every property is assigned.
            IsInitialized = true;
        }

        public static void Load()
        {
            if (IsLoaded == false)
            {
                // The flag is set before the work is done, so a second call made while loading is
                // in progress returns at once instead of loading twice.
                IsLoaded = true;

                // Create an Application instance if one does not already exist.
                if (Application.Current == null)
                {
                    // Constructing an Application makes it Application.Current, which the
                    // commands' dispatcher code depends on. OnExplicitShutdown keeps it running
                    // when windows close.
                    new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
                }

                // Load each one of the embedded assemblies into the AppDomain.
                foreach (var resourceName in Assemblies.ResourceNames)
                {
                    // A key whose resource is missing gives null and is skipped without error. The
                    // loaded assemblies remain in the AppDomain after Unload.
                    if (Assemblies.GetObject(resourceName) is byte[] rawAssembly)
                    {
                        AppDomain.CurrentDomain.Load(rawAssembly);
                    }
                }

                // Subscribed once per load and removed in Unload. Load after Unload subscribes
                // again.
                AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;

                windowsMessageHook = new WindowsMessageHook();
            }
        }

        public static bool ShowHelp(string topic)
        {
            if (File.Exists(Dex.HelpFile))
            {
                // The topic is mapped to a page name by adding ".htm"; for example, "Setup" opens
                // "Setup.htm" in the help file.
                Help.ShowHelp(new Control(), Dex.HelpFile, HelpNavigator.Topic, topic + ".htm");

                return true;
            }
            else
            {
                MessageBox.Show("File " + Dex.HelpFile + " not found", "Help not found", MessageBoxButton.OK, MessageBoxImage.Warning);

                return false;
            }
        }

        /// <summary>
        /// Clears IsLoaded so that a later Load runs again and creates a new message hook.
        /// </summary>
        public static void Unload()
        {
            IsLoaded = false;

            windowsMessageHook?.Dispose();

            AppDomain.CurrentDomain.FirstChanceException -= CurrentDomain_FirstChanceException;
        }

        private static void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
            // The check prevents recursion, but exceptions raised while the flag is set are
            // neither logged nor stored.
            if (insideFirstChanceExceptionHandler)
            {
                return;
            }

            insideFirstChanceExceptionHandler = true;

            try
            {
                var exceptionLogFile = Path.Combine(Dex.DataFolder, "DexAssemblyExceptions.log");

                // The log is written only when the file already exists, so logging is turned on by
                // creating the file in DataFolder.
                if (File.Exists(exceptionLogFile))
                {
                    var now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff");
                    var sb = new StringBuilder();
                    sb.AppendLine("***********************************************");
                    sb.AppendLine("****** BEGIN " + now + " ******");
                    sb.AppendLine("***********************************************");
                    sb.AppendLine(e.Exception.ToString());
                    sb.AppendLine("***********************************************");
                    sb.AppendLine("******* END " + now + " *******");
                    sb.AppendLine("***********************************************");
                    sb.AppendLine();
                    sb.AppendLine();

                    File.AppendAllText(exceptionLogFile, sb.ToString());
                }
            }
            catch
            {
            }

            try
            {
                // Stores the innermost exception and the current time. Each first-chance exception
                // overwrites the previous one, including exceptions that are later caught.
                Dex.LastException = e.Exception.GetBaseException();
            }
            catch
            {
            }

            // Cleared outside both try blocks, so the guard is always reset even when logging
            // fails.
            insideFirstChanceExceptionHandler = false;
        }
    }
}
