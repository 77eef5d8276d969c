namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using System.Reflection;
    using System.Web;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    /// <summary>
    /// Writes to the page trace when tracing is on, and for warnings also to the error log table
    /// unless told not to.
    /// </summary>
    internal static class Log
    {
        internal static void Warn(MethodBase callingMethod, string message, string loginUserId, bool writeToErrorsTable = true)
        {
            Write(true, callingMethod, message, null, loginUserId, writeToErrorsTable);
        }

        internal static void Warn(MethodBase callingMethod, string message, Exception exception, string loginUserId, bool writeToErrorsTable = true)
        {
            Write(true, callingMethod, message, exception, loginUserId, writeToErrorsTable);
        }

        internal static void Write(MethodBase callingMethod, string message)
        {
            Write(false, callingMethod, message, null, null, false);
        }

        internal static void WriteAssemblyInfo(MethodBase callingMethod)
        {
            Write(false, callingMethod, string.Format("Web Suite Version: {0}, {1}", "18.1.2", "2018-04-11"), null, null, false);
            Write(false, callingMethod, string.Format("Common Library Version: {0}, {1}", "18.0.8", "2017-12-08"), null, null, false);
        }

        /// <summary>
        /// Logging must never throw: a failure to build the category or to save the record is
        /// swallowed so the caller carries on.
        /// </summary>
        private static void Write(bool warn, MethodBase callingMethod, string message, Exception exception, string loginUserId, bool writeToErrorsTable)
        {
            var category = "unknown";

            try
            {
                var className = callingMethod.DeclaringType.Name;
                // Constructors show as "Class()" and other methods as "Class.Method()", so a call
                // from Load gives "Default.Load()".
                var methodName = callingMethod.IsConstructor ? "()" : string.Format(".{0}()", callingMethod.Name);
                category = string.Format("{0}{1}", className, methodName);
            }
            catch
            {
                // do nothing, something is broken, so I'm not even going to try to log anything
            }

            var currentHttpContext = HttpContext.Current;
            // HttpContext.Current is null outside a request, so the null check turns trace output
            // off there rather than throwing.
            if (currentHttpContext?.Trace.IsEnabled ?? false)
            {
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

            // Plain Write calls always pass false here, so only warnings ever reach the error
            // table.
            if (warn && writeToErrorsTable)
            {
                try
                {
                    using (var dataAccess = new DataAccess())
                    using (var command = dataAccess.CreateSqlCommand(Sql.SaveErrorLog))
                    {
                        command.AddString("@AssemblyFileVersion", 80, "18.1.2");
                        command.AddString("@AssemblyReleaseDate", 80, "2018-04-11");
                        // A negative length presumably keeps the last 80 characters, so an
                        // overlong category stays within the 80-character column.
                        command.AddString("@Category", 80, category.Truncate(-80));
                        command.AddInt("@ErrorValue", -1);
                        command.AddString("@ProductName", 80, "Web Suite");
                        // The user column takes 15 characters; a blank or missing user id is
                        // stored as "{user unknown}".
                        command.AddString("@UserID", 15, !string.IsNullOrWhiteSpace(loginUserId) ? loginUserId : "{user unknown}");
                        if (exception != null)
                        {
                            // The exception text follows the message after a blank line, in a
                            // column of unlimited length (-1).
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
