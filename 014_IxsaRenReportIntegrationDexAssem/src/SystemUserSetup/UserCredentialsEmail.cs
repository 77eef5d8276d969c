/*
 * Holds the subject and body template for emails that send users their credentials, loading them
 * from the system database with an embedded template as fallback and saving edits back. The
 * constructor splits the embedded template at its first CRLF into default subject and message. It
 * then reads overrides stored for the \SYSTEM\ user in de00490: one Subject row and numbered Line
 * rows joined with CRLF. Save rewrites those rows, SendDialog fills the placeholders and opens a
 * mailto link, and the static Test methods check placeholder syntax before use.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Text;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    public class UserCredentialsEmail
    {
        const string NewLine = "\r\n";

        public UserCredentialsEmail()
        {
            string emailTemplate = EmbeddedResources.UserCredentialsEmailTemplate;
            // The template must contain CRLF; otherwise IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            defaultSubject = emailTemplate.Substring(0, emailTemplate.IndexOf(NewLine));
            defaultMessage = emailTemplate.Substring(emailTemplate.IndexOf(NewLine) + NewLine.Length);
            using (DataAccess dataAccess = new DataAccess(UseDatabase.System))
            {
                using (var command = dataAccess.CreateSqlCommand("select rtrim(zUserDefaultValue) as Subject from de00490 where zUserID = '\\SYSTEM\\' and zUserDefaultType = 'UserCredentialsEmail.Subject';"))
                {
                    using (var dataReader = command.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            Subject = dataReader.GetString("Subject");
                        }
                    }
                }
                // Ordering by type name puts Line01, Line02 … Line99 in sequence because the
                // numbers are two digits.
                using (var command = dataAccess.CreateSqlCommand("select rtrim(zUserDefaultValue) as MessageLine from de00490 where zUserID = '\\SYSTEM\\' and zUserDefaultType like 'UserCredentialsEmail.Line[0-9][0-9]' order by zUserDefaultType;"))
                {
                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Message is null until the first row, so the separator goes only
                            // between lines; concatenation treats the initial null as empty.
                            if (Message != null)
                            {
                                Message += NewLine;
                            }
                            Message += dataReader.GetString("MessageLine");
                        }
                    }
                }
            }
            // Subject and message fall back to the template independently when no row was found.
            if (Subject == null)
            {
                Subject = defaultSubject;
            }
            if (Message == null)
            {
                Message = defaultMessage;
            }
        }

        public string Message
        {
            get { return messageField; }
            // Every assignment, including each += in the constructor, passes through
            // ReplaceLineEndings with LineEnding.CrLf; Save later splits on CRLF.
            set { messageField = value.ReplaceLineEndings(LineEnding.CrLf); }
        }

        public string Subject
        {
            get { return subjectField; }
            set { subjectField = value; }
        }

        /// <summary>
        /// Returns an empty string when usable, otherwise a message. It first flags any line over
        /// 200 characters, the size Save gives each stored line, then any string.Format error with
        /// three arguments, so only {0} user ID, {1} user name and {2} password are valid.
        /// </summary>
        public static string TestEmailMessageFormat(string emailMessage)
        {
            using (System.IO.StringReader reader = new System.IO.StringReader(emailMessage))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 200)
                    {
                        return "One or more lines exceed 200 characters";
                    }
                }
            }
            try
            {
                string.Format(emailMessage, "User ID", "User Name", "Password");
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Two arguments here, so a {2} or higher placeholder returns the FormatException message.
        /// </summary>
        public static string TestEmailSubjectFormat(string emailSubject)
        {
            try
            {
                string.Format(emailSubject, "User ID", "User Name");
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
            return string.Empty;
        }


        public bool Save()
        {
            string[] lines = Message.Split(new string[] { NewLine }, StringSplitOptions.None);
            using (DataAccess dataAccess = new DataAccess(UseDatabase.System))
            {
                // All stored rows are removed first, so text equal to the template default ends up
                // as no rows and the constructor falls back to the template.
                using (var command = dataAccess.CreateSqlCommand("delete from de00490 where zUserID = '\\SYSTEM\\' and (zUserDefaultType = 'UserCredentialsEmail.Subject' or zUserDefaultType like 'UserCredentialsEmail.Line[0-9][0-9]');"))
                {
                    command.ExecuteNonQuery();
                }
                if (!String.IsNullOrWhiteSpace(Subject) && (Subject != defaultSubject))
                {
                    using (var command = dataAccess.CreateSqlCommand("insert de00490 (zUserID, zUserDefaultType, zUserDefaultValue) select '\\SYSTEM\\', 'UserCredentialsEmail.Subject', @UserDefaultValue;"))
                    {
                        command.AddString("@UserDefaultValue", 200, Subject);
                        command.ExecuteNonQuery();
                    }
                }
                if (!String.IsNullOrWhiteSpace(Message) && (Message != defaultMessage))
                {
                    for (int i = 0; lines.Length > i; i++)
                    {
                        using (var command = dataAccess.CreateSqlCommand("insert de00490 (zUserID, zUserDefaultType, zUserDefaultValue) select '\\SYSTEM\\', 'UserCredentialsEmail.Line' + right(@LineNumber + 100, 2), @UserDefaultValue;"))
                        {
                            command.AddInt("@LineNumber", i + 1);
                            command.AddString("@UserDefaultValue", 200, lines[i]);
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            // Only true is returned; database errors surface as exceptions.
            return true;
        }

        public bool SendDialog(string emailAddress, string userId, string userName, string userPassword)
        {
            try
            {
                // Name, subject and body are percent-encoded so spaces, ampersands and line breaks
                // survive inside the mailto query.
                string emailTo = $"{Uri.EscapeDataString(userName.Trim())}<{Uri.EscapeUriString(emailAddress.Trim())}>";
                string emailSubject = Uri.EscapeDataString(string.Format(Subject, userId.Trim(), userName.Trim()));
                string emailBodyText = Uri.EscapeDataString(string.Format(Message.ReplaceLineEndings(LineEnding.CrLf), userId.Trim(), userName.Trim(), userPassword.Trim()));
                // The quoted link is opened through Process.Start by the system's mailto handler;
                // the trailing %0D%0A ends the body with a line break.
                Process.Start(@"""mailto:" + emailTo + @"?subject=" + emailSubject + @"&body=" + emailBodyText + @"%0D%0A""");
                return true;
            }
            catch (System.Exception exception)
            {
                // Failures are logged to the company database and reported as false.
                DataAccess.LogError(Dex.CompanyDatabaseName, $"UserCredentialsEmail.SendDialog()", exception.ToString());
                return false;
            }
        }

        /// <summary>
        /// Kept so Save can tell whether the current text differs from the template.
        /// </summary>
        readonly string defaultSubject;
        readonly string defaultMessage;
        string subjectField;
        string messageField;
    }
}
