/*
 * Gathers rejected users during an operation and mails them afterwards. The constructor reads the
 * alert setting once, and Add keeps each non-blank id once while that setting is on. Send then
 * looks up each user's address and name, renders the body through XSLT, sends it over SMTP and
 * clears the list. The async forms run the constructor and Send on a pool thread.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Mail;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Xsl;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    /// <summary>
    /// Collects the users whose transactions were rejected and, when the system setting
    /// EmailAlertForRejectTrx is on, mails each of them once. The body is the EmailAlert style
    /// sheet (or the EmailAlertTemplateFile setting's file) applied to the user's details; the
    /// mail server is the one in web.config (system.net/mailSettings).
    /// </summary>
    internal class EmailAlerts
    {
        private readonly DataAccessContext context;
        private readonly bool enabled;
        /// <summary>
        /// Ids are kept in the order they were first added. The duplicate check in Add is exact and
        /// case-sensitive, so 'u1' and 'U1' are both mailed.
        /// </summary>
        private readonly List<string> userIds = new List<string>();

        public EmailAlerts(DataAccessContext context)
        {
            this.context = context;
            // The setting is read only here; a later change to it does not affect this instance.
            using (var dataAccess = new DataAccess(context))
            {
                enabled = dataAccess.GetSystemSettings().EmailAlertForRejectTrx;
            }
        }

        /// <summary>The Web API's form: the system setting is read off the request thread.</summary>
        public static System.Threading.Tasks.Task<EmailAlerts> CreateAsync(DataAccessContext context)
        {
            return System.Threading.Tasks.Task.Run(() => new EmailAlerts(context));
        }

        public System.Threading.Tasks.Task<bool> SendAsync()
        {
            return System.Threading.Tasks.Task.Run(() => Send());
        }

        public void Add(string userId)
        {
            // With alerts off Add discards every id, so Send mails nobody and returns true.
            if (enabled && !string.IsNullOrWhiteSpace(userId) && !userIds.Contains(userId))
            {
                userIds.Add(userId);
            }
        }

        /// <summary>False when any alert could not be sent (the reason is logged).</summary>
        public bool Send()
        {
            // One failing user does not stop the others: each is tried in its own try block, and a
            // failure only turns the result false.
            var sent = true;
            foreach (var userId in userIds)
            {
                try
                {
                    string emailAddress;
                    string userName;
                    // A new DataAccess is opened for each user and disposed before the mail goes
                    // out, so no database connection is held during the SMTP call.
                    using (var dataAccess = new DataAccess(context))
                    using (var command = dataAccess.CreateSqlCommand(Sql.GetLoginUser))
                    {
                        command.AddString("@UserID", 15, userId);
                        using (var reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                throw new InvalidOperationException($"User {userId} not found");
                            }

                            // ?.Trim() leaves a null column as null, which the blank check below
                            // treats as having no address.
                            emailAddress = reader.GetString("EmailAddress")?.Trim();
                            userName = reader.GetString("UserName")?.Trim();
                        }
                    }

                    if (string.IsNullOrWhiteSpace(emailAddress))
                    {
                        throw new InvalidOperationException($"User {userId} has no email address");
                    }

                    using (var message = new MailMessage())
                    using (var smtpClient = new SmtpClient())
                    {
                        // An address that is not a valid mail address throws here and counts as a
                        // failed alert, like the other failures.
                        message.To.Add(emailAddress);
                        message.Subject = DataAccess.AppSettings.EmailAlertSubject;
                        message.Body = CreateBody(userId, userName);
                        message.IsBodyHtml = true;
                        smtpClient.Send(message);
                    }
                }
                catch (Exception exception)
                {
                    Log.Warn(MethodBase.GetCurrentMethod(), $"Email alert to {userId} not sent", exception, context.LoginUserId, true);
                    sent = false;
                }
            }

            // The list is cleared even after failures, so a later Send does not retry them and the
            // instance can gather a new batch.
            userIds.Clear();
            return sent;
        }

        private static string CreateBody(string userId, string userName)
        {
            var alert = new XmlDocument();
            var root = alert.AppendChild(alert.CreateElement("EmailAlert"));
            root.AppendChild(alert.CreateElement("UserID")).InnerText = userId;
            // The transform's input is an EmailAlert root with UserID and UserName children; a
            // null name gives an empty element.
            root.AppendChild(alert.CreateElement("UserName")).InnerText = userName ?? string.Empty;

            // A configured template file replaces the built-in style sheet. The style sheet is
            // loaded and compiled again for every user mailed.
            var templateFile = DataAccess.AppSettings.EmailAlertTemplateFile;
            var transform = new XslCompiledTransform();
            using (var template = string.IsNullOrWhiteSpace(templateFile)
                ? XmlReader.Create(new StringReader(Resources.EmailAlert))
                : XmlReader.Create(templateFile))
            {
                transform.Load(template);
            }

            using (var body = new StringWriter())
            {
                // The null argument passes no XSLT parameters; the transform's output is the HTML
                // body.
                transform.Transform(alert, null, body);
                return body.ToString();
            }
        }
    }
}
