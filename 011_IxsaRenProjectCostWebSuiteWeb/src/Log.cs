/*
 * Sends diagnostic messages to the ASP.NET page trace, to System.Diagnostics trace listeners and,
 * for warnings, to an error log table in the database. The MethodBase-based Warn and Write
 * overloads funnel into a private Write that derives a category such as "Class.Method()" from the
 * caller. The caller-attribute forms (WarnAsync, WarnTrace, WriteTrace) build "Method()" from the
 * compiler-supplied member name and go through the private WriteTrace. Only warnings reach
 * SaveErrorLog, and any exception while saving is swallowed there.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Web;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    internal static class Log
    {
        /// <summary>
        /// The shorter Warn overloads always write to the errors table; the loginUserId forms let
        /// callers opt out.
        /// </summary>
        internal static void Warn(MethodBase callingMethod, string message)
        {
            Write(true, callingMethod, message, null, null, true);
        }

        internal static void Warn(MethodBase callingMethod, string message, Exception exception)
        {
            Write(true, callingMethod, message, exception, null, true);
        }

        internal static void Warn(MethodBase callingMethod, string message, string loginUserId, bool writeToErrorsTable = true)
        {
            Write(true, callingMethod, message, null, loginUserId, writeToErrorsTable);
        }

        internal static void Warn(MethodBase callingMethod, string message, Exception exception, string loginUserId, bool writeToErrorsTable = true)
        {
            Write(true, callingMethod, message, exception, loginUserId, writeToErrorsTable);
        }

        /// <summary>
        /// The Web API form of Warn: the category is the calling member's name, and the error log
        /// table is written off the request thread.
        /// </summary>
        internal static System.Threading.Tasks.Task WarnAsync(string message, string loginUserId = null, Exception exception = null, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            // The category is built on the calling thread, where CallerMemberName has filled
            // callerName; e.g. a call from a method named Login gives "Login()".
            var category = string.Format("{0}()", callerName);
            WriteTrace(true, category, message, exception);
            // Only the database write moves to the thread pool; the returned task ends when the
            // insert attempt ends, and SaveErrorLog's catch keeps a failed insert from faulting
            // it.
            return System.Threading.Tasks.Task.Run(() => SaveErrorLog(category, message, exception, loginUserId));
        }

        internal static void WarnTrace(string message, [CallerMemberName] string callerName = null)
        {
            WriteTrace(true, string.Format("{0}()", callerName), message, null);
        }

        internal static void WriteTrace(string message = null, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            // A non-warning trace reaches System.Diagnostics listeners only when the TraceEnabled
            // setting is on.
            WriteTrace(false, string.Format("{0}()", callerName), message, null);
        }

        internal static void Write(MethodBase callingMethod, string message)
        {
            Write(false, callingMethod, message, null, null, false);
        }

        internal static void WriteAssemblyInfo(MethodBase callingMethod)
        {
            // Informational only: warn is false, so these lines never reach the errors table.
            Write(false, callingMethod, string.Format("Web Suite Version: {0}, {1}", "18.1.2", "2018-04-11"), null, null, false);
            Write(false, callingMethod, string.Format("Common Library Version: {0}, {1}", "18.0.8", "2017-12-08"), null, null, false);
        }

        private static void Write(bool warn, MethodBase callingMethod, string message, Exception exception, string loginUserId, bool writeToErrorsTable)
        {
            // Kept as the category when the caller's type or method cannot be read, e.g. a null
            // callingMethod.
            var category = "unknown";

            try
            {
                var className = callingMethod.DeclaringType.Name;
                // Constructors log as "Registration()", other methods as "Lockout.CleanUp()".
                var methodName = callingMethod.IsConstructor ? "()" : string.Format(".{0}()", callingMethod.Name);
                category = string.Format("{0}{1}", className, methodName);
            }
            catch
            {
                // do nothing, something is broken, so I'm not even going to try to log anything
            }

            var currentHttpContext = HttpContext.Current;
            // HttpContext.Current is null off a request thread, and the ?? false treats that the
            // same as tracing being disabled.
            if (currentHttpContext?.Trace.IsEnabled ?? false)
            {
                // Only Warn entries carry the exception; plain Write entries do not pass it to the
                // page trace.
                if (warn && exception != null)
                {
                    currentHttpContext.Trace.Warn(category, message, exception);
                }
                else if (warn)
                {
                    currentHttpContext.Trace.Warn(category, message);
                }
                else
                {
                    currentHttpContext.Trace.Write(category, message);
                }
            }

            // Database logging does not depend on whether page tracing is enabled.
            if (warn && writeToErrorsTable)
            {
                SaveErrorLog(category, message, exception, loginUserId);
            }
        }

        private static void WriteTrace(bool warn, string category, string message, Exception exception)
        {
            var currentHttpContext = HttpContext.Current;
            if (currentHttpContext?.Trace.IsEnabled ?? false)
            {
                if (warn)
                {
                    currentHttpContext.Trace.Warn(category, message, exception);
                }
                else
                {
                    currentHttpContext.Trace.Write(category, message);
                }
            }

            // Warnings always go to System.Diagnostics trace listeners; ordinary messages go only
            // when TraceEnabled is set.
            if (warn || DataAccess.AppSettings.TraceEnabled)
            {
                // When an exception is present, its text follows the message after a blank line,
                // and category becomes the trace category.
                System.Diagnostics.Trace.WriteLine(exception == null ? message : string.Format("{0}\r\n\r\n{1}", message, exception), category);
            }
        }

        private static void SaveErrorLog(string category, string message, Exception exception, string loginUserId)
        {
            {
                try
                {
                    using (var dataAccess = new DataAccess())
                    using (var command = dataAccess.CreateSqlCommand(Sql.SaveErrorLog))
                    {
                        command.AddString("@AssemblyFileVersion", 80, "18.1.2");
                        command.AddString("@AssemblyReleaseDate", 80, "2018-04-11");
                        // The category goes through Truncate with -80 to fit the 80-character
                        // parameter.
                        command.AddString("@Category", 80, category.Truncate(-80));
                        command.AddInt("@ErrorValue", -1);
                        command.AddString("@ProductName", 80, "Web Suite");
                        // Null, empty or whitespace user IDs are stored as a placeholder, so the
                        // column always gets a value.
                        command.AddString("@UserID", 15, !string.IsNullOrWhiteSpace(loginUserId) ? loginUserId : "{user unknown}");
                        if (exception != null)
                        {
                            // Same message-plus-exception layout as the trace output, so both logs
                            // read alike.
                            command.AddString("@ErrorMessage", -1, string.Format("{0}\r\n\r\n{1}", message, exception));
                        }
                        else
                        {
                            command.AddString("@ErrorMessage", -1, message);
                        }

                        command.ExecuteNonQuery();
                    }
                }
                catch
                {
                    // do nothing, something is broken, so I'm not even going to try to log anything
                }
            }
        }
    }
}
