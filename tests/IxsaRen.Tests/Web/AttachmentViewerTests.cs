/*
 * Builds a runnable copy of the site in a temporary folder and drives the attachment viewer page
 * and handler inside a separate ASP.NET application domain. The test copies the laid-out site
 * files, fills bin by walking the site assembly's references, and creates ViewerHost in the new
 * domain with ApplicationHost.CreateApplicationHost. Through that host it first keeps a context,
 * then issues GET requests whose query carries the context id, so the page and the handler read
 * what Keep saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web.Hosting;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using IxsaRen.ProjectCost.WebSuite.Web.Attachments;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using Xsp4Host;
using Xunit;

namespace IxsaRen.Tests.Web
{
    /// <summary>The attachment viewer (~/Attachments) on the laid-out site, hosted as run-site.sh hosts it.</summary>
    public class AttachmentViewerTests
    {
        [Fact]
        public void KeptContext_ReachesTheAttachmentRead_ThroughThePageAndTheHandler()
        {
            // The build output holds both the laid-out site under Web/site and the assemblies that
            // get copied into bin.
            var built = AppDomain.CurrentDomain.BaseDirectory;
            var site = Path.Combine(built, "Web", "site");
            var root = Path.Combine(Path.GetTempPath(), "websuite-viewer-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(site, "*", SearchOption.AllDirectories))
            {
                // Each file keeps its path relative to the site folder. Its directory is created
                // first because File.Copy does not create directories.
                Directory.CreateDirectory(Path.GetDirectoryName(root + file.Substring(site.Length)));
                File.Copy(file, root + file.Substring(site.Length));
            }

            // The site's bin as run-site.sh fills it: the site assembly and what it references, with the host.
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            // Breadth-first walk: references found in the build output and not yet in bin are
            // copied and queued, so indirect references arrive too. The existence check stops any
            // assembly from being copied or loaded twice, which lets the loop end. References that
            // are not in the build output are skipped.
            var assemblies = new Queue<Assembly>(new[] { typeof(GetAttachment).Assembly });
            while (assemblies.Count > 0)
            {
                foreach (var name in assemblies.Dequeue().GetReferencedAssemblies())
                {
                    var file = Path.Combine(built, name.Name + ".dll");
                    if (File.Exists(file) && !File.Exists(Path.Combine(root, "bin", name.Name + ".dll")))
                    {
                        File.Copy(file, Path.Combine(root, "bin", name.Name + ".dll"));
                        assemblies.Enqueue(Assembly.LoadFrom(file));
                    }
                }
            }

            // CreateApplicationHost loads ViewerHost from the new domain's bin, so that assembly
            // and the host assembly are copied next to the site assembly.
            foreach (var file in new[] { typeof(GetAttachment).Assembly.Location, typeof(SiteHost).Assembly.Location, typeof(ViewerHost).Assembly.Location })
            {
                File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)));
            }

            // Because ViewerHost is a MarshalByRefObject, this is a proxy to the instance made in
            // the site's domain, and Keep and Get run there.
            var host = (ViewerHost)ApplicationHost.CreateApplicationHost(typeof(ViewerHost), "/", root);
            // The context is kept before any request is made, so the page and the handler can find
            // this id.
            var contextId = host.Keep("USER1", "TWO", 7, 1);

            // No SQL Server here: the kept context's attachment read stops at the database login.
            Assert.Contains("class=\"error\">Unknown context</h3>", host.Get("/Attachments/ViewAttachment.aspx", "Context=" + Guid.NewGuid().ToString("N")));
            // A fresh Guid was never kept, so it gives the unknown-context error; the kept id gets
            // past that check and on to the database.
            Assert.Contains("class=\"error\">Database connection failed</h3>", host.Get("/Attachments/ViewAttachment.aspx", "Context=" + contextId));
            var attachment = host.Get("/Attachments/GetAttachment.ashx", "Context=" + contextId);
            // Get puts the status code and a space in front of the body, so a 500 shows at the
            // start of the text.
            Assert.StartsWith("500 ", attachment);
            Assert.Contains("LoginFailedException", attachment);
        }

        /// <summary>
        /// In the site's application domain: keeps a context as prepare-view-attachment does, and runs
        /// requests through the stand-in xsp4's host.
        /// </summary>
        public class ViewerHost : MarshalByRefObject
        {
            /// <summary>
            /// Saves the request under a new Guid id in format N (32 hex digits, no hyphens). It
            /// waits for the save to finish, so the context exists before the id is returned.
            /// </summary>
            public string Keep(string loginUserId, string companyId, int transactionNumber, int attachmentNumber)
            {
                var contextId = Guid.NewGuid().ToString("N");
                var request = new PrepareViewAttachmentRequest { CompanyId = companyId, UserId = loginUserId, TransactionNumber = transactionNumber, AttachmentNumber = attachmentNumber };
                SessionModel.SaveAsync(contextId, loginUserId, request).Wait();
                return contextId;
            }

            public string Get(string path, string query)
            {
                // Builds one GET request with an empty body, from loopback to loopback port 80;
                // RawUrl joins the path and the query with a ?.
                var response = new SiteHost().Process(new RequestData { Method = "GET", Path = path, Query = query, RawUrl = path + "?" + query, Protocol = "HTTP/1.1", RemoteAddress = "127.0.0.1", LocalAddress = "127.0.0.1", LocalPort = 80, Body = new byte[0] });
                return response.Status + " " + Encoding.UTF8.GetString(response.Body);
            }
        }
    }
}
