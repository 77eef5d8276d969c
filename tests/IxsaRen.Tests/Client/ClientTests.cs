/*
 * Tests the client assembly, loaded under the alias client, against the server's contracts and
 * classes. One test compares the two WCF contract descriptions. Others make live calls: Server
 * hosts ProjectCostService on a free loopback port and resets the client's shared data, and
 * Inspector hands chosen request bodies back to the test. The rest check the client's approval,
 * week-cell, submission and statement objects in memory with no server. The ClientSite fixture is
 * built once for the class, before its first test, and points the domain's application path at a
 * temporary folder holding an RSA key pair.
 */
extern alias client;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Linq;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Web;
using Xunit;
using ApprovalTransaction = client::IxsaRen.ProjectCost.WebSuite.Client.Approval.Transaction;
using ApproveType = client::IxsaRen.ProjectCost.WebSuite.Client.Approval.ApproveType;
using ApprovedState = client::IxsaRen.ProjectCost.WebSuite.Client.Approval.ApprovedState;
using ClientApp = client::IxsaRen.ProjectCost.WebSuite.Client.App;
using ClientEncryption = client::IxsaRen.ProjectCost.WebSuite.Shared.Encryption;
using ServerEncryption = IxsaRen.ProjectCost.WebSuite.Shared.Encryption;
using ViewType = client::IxsaRen.ProjectCost.WebSuite.Client.Approval.ViewType;

namespace IxsaRen.Tests.Client
{
    /// <summary>The server's site folder: bin/SessionKey.xml holds the RSA key pair the setup writes.</summary>
    public sealed class ClientSite
    {
        public ClientSite()
        {
            // Every fixture gets a new, uniquely named folder under the temp path.
            var root = Path.Combine(Path.GetTempPath(), "websuite-client-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            using (var provider = new RSACryptoServiceProvider(3072))
            {
                // The 3072-bit key is written with its private part, since ToXmlString(true)
                // includes the private parameters.
                File.WriteAllText(Path.Combine(root, "bin", "SessionKey.xml"), provider.ToXmlString(true), Encoding.ASCII);
            }
            // These are the domain data keys System.Web's HttpRuntime reads for AppDomainAppPath
            // and AppDomainAppVirtualPath. Server code resolving paths through HttpRuntime
            // therefore lands in the temporary folder.
            AppDomain.CurrentDomain.SetData(".appPath", root + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }
    }

    public class ClientTests : IClassFixture<ClientSite>
    {
        /// <summary>
        /// The fixture is taken only so that xUnit builds it before the tests run. Nothing of it is
        /// kept.
        /// </summary>
        public ClientTests(ClientSite site)
        {
        }

        [Fact]
        public void Proxy_CallsEveryServerOperation_UnderTheServersNamesAndMessages()
        {
            // Both descriptions are built by WCF from the attributes of the two interfaces, so the
            // comparison covers what goes on the wire and not the .NET method signatures.
            var server = System.ServiceModel.Description.ContractDescription.GetContract(typeof(IProjectCostService));
            var proxy = System.ServiceModel.Description.ContractDescription.GetContract(typeof(client::IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService.IProjectCostService));

            Assert.Equal(server.Namespace, proxy.Namespace);
            Assert.Equal(server.Name, proxy.Name);
            Assert.Equal(server.Operations.Count, proxy.Operations.Count);
            foreach (var operation in server.Operations)
            {
                // Operations are matched by name. Messages[0] is the request and Messages[1] the
                // reply. The request body parts must match one for one, in order, by name and
                // namespace.
                var called = proxy.Operations.Find(operation.Name);
                Assert.NotNull(called);
                Assert.Equal(operation.Messages[0].Action, called.Messages[0].Action);
                Assert.Equal(operation.Messages[1].Action, called.Messages[1].Action);
                Assert.Equal(
                    operation.Messages[0].Body.Parts.Select(p => p.Name + ":" + p.Namespace),
                    called.Messages[0].Body.Parts.Select(p => p.Name + ":" + p.Namespace));
            }
        }

        [Fact]
        public void SessionKey_PassesTheClientsVersionGate_AndCarriesTheLoginThatTheServerReads()
        {
            // The service must be running first, because GetSessionKey calls it.
            using (new Server())
            {
                var data = ClientApp.Data;
                // The callback receives null on success or an error text. The starting value "no
                // answer" means a callback that never ran cannot pass as success.
                string error = "no answer";
                var done = new ManualResetEvent(false);
                data.GetSessionKey(e =>
                {
                    error = e;
                    done.Set();
                });
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));

                Assert.Null(error);
                // The client must have received only the public half of the pair.
                Assert.Equal(client::IxsaRen.RSA.KeyType.Public, new client::IxsaRen.RSA.RSACrypto(data.PublicKey).KeyType);
                var sent = new LoginRequest { LoginUserId = "sa", Password = "p@ss", NewPassword = "n3w" };
                // A login encrypted by the client's Encryption with that key must decrypt field
                // for field with the server's Encryption. This shows both sides agree on the key
                // pair and the format.
                var read = ServerEncryption.Decrypt<LoginRequest>(ClientEncryption.Encrypt(sent, data.PublicKey));
                Assert.Equal(sent.LoginUserId, read.LoginUserId);
                Assert.Equal(sent.Password, read.Password);
                Assert.Equal(sent.NewPassword, read.NewPassword);
            }
        }

        [Fact]
        public void Attachment_GoesUpIn8040ByteParts_ThatTheServerAcceptsUpToItsDatabase()
        {
            var received = new System.Collections.Generic.List<System.Xml.Linq.XElement>();
            // The inspector collects the body of every SaveAttachmentPart request as the service
            // receives it.
            using (var server = new Server("SaveAttachmentPart", received.Add))
            {
                // The upload runs under the session context and company that SignIn fills in.
                server.SignIn();
                var file = Path.GetTempFileName();
                // The file is 20000 bytes of 0 to 255 repeated. Split into 8040-byte parts it
                // would go as 8040 + 8040 + 3920 if every part were accepted.
                File.WriteAllBytes(file, Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray());
                var upload = new client::IxsaRen.ProjectCost.WebSuite.Client.SaveAttachments();
                string message = "no answer";
                var done = new ManualResetEvent(false);
                upload.Completed += (s, e) =>
                {
                    message = e.ErrorMessage;
                    done.Set();
                };

                upload.Add(7, new[] { new client::IxsaRen.ProjectCost.WebSuite.Client.Attachment(new FileInfo(file)) });
                upload.Save();
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)));
                File.Delete(file);

                // 011 read the context and matched the part's checksum; only its database (absent here) refused it,
                // which ends the upload after the first part.
                Assert.Equal("Database connection failed", message);
                var part = Assert.Single(received);
                // The first part decodes from base64 to the full 8040 bytes, is numbered 1 and
                // names transaction 7.
                Assert.Equal(8040, Convert.FromBase64String(Value(part, "AttachmentPart")).Length);
                Assert.Equal("1", Value(part, "AttachmentPartNumber"));
                Assert.Equal("7", Value(part, "TransactionNumber"));
            }
        }

        [Fact]
        public void ApproveAll_TakesTheSidesApproveTypeCovers_AndHoldsTheTransactionForThatView()
        {
            // Both sides are served as Submitted, with a billing quantity of 2.
            var transaction = NewApprovalTransaction(WorkflowStatus.Submitted, WorkflowStatus.Submitted);
            transaction.ApproveType = ApproveType.Cost;

            // With ApproveType Cost, approving all touches only the cost side. The approved state
            // then counts only cost, so it is AllApproved although billing stays unapproved. The
            // change locks the transaction to ApprovalView and makes it savable.
            transaction.SetAllApproved(true, ViewType.ApprovalView);

            Assert.True(transaction.CostApproved);
            Assert.False(transaction.BillingApproved);
            Assert.Equal(ApprovedState.AllApproved, transaction.ApprovedState);
            Assert.Equal(ViewType.ApprovalView, transaction.LockedByView);
            Assert.True(transaction.CanSaveTransaction);

            // Another tab can neither change it nor sees it approved.
            transaction.SetBillingApproved(true, ViewType.InvoiceView);
            Assert.False(transaction.BillingApproved);
            Assert.Equal(ApprovedState.NoneApproved, transaction.GetApprovedStateForView(ViewType.InvoiceView));

            // The save request carries Approved for cost and None for billing. It carries no
            // billing quantity, although the served transaction had 2.
            var saved = transaction.SaveTransaction;
            Assert.Equal(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.ApprovalState.Approved, saved.CostApprovalState);
            Assert.Equal(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.ApprovalState.None, saved.BillingApprovalState);
            Assert.Null(saved.BillingQuantity);

            // Clearing the only change frees it for the other tabs.
            transaction.SetAllApproved(false, ViewType.ApprovalView);
            Assert.Equal(ViewType.None, transaction.LockedByView);
            Assert.False(transaction.IsChanged);
        }

        [Fact]
        public void ApproveAll_OnlyTouchesSidesTheViewMayAct_On()
        {
            // The Approval tab acts on submitted items only; an already approved billing side stays as it is.
            var transaction = NewApprovalTransaction(WorkflowStatus.Submitted, WorkflowStatus.Approved);

            // ApproveType is not set here. With cost approved and billing not, the state is
            // SomeApproved, unlike AllApproved in the Cost-only case.
            transaction.SetAllApproved(true, ViewType.ApprovalView);

            Assert.True(transaction.CostApproved);
            Assert.False(transaction.BillingApproved);
            Assert.Equal(ApprovedState.SomeApproved, transaction.ApprovedState);
        }

        [Fact]
        public void Reject_NeedsAReasonCode_ApproveReplacesIt_AndUndoFreesTheTransaction()
        {
            var transaction = NewApprovalTransaction(WorkflowStatus.Submitted, WorkflowStatus.Submitted);

            // Rejecting cost without a reason code is an error that blocks saving.
            transaction.SetCostRejected(true, ViewType.ApprovalView);
            Assert.True(transaction.HasErrors);
            Assert.False(transaction.CanSaveTransaction);

            // A reason code clears the error and goes into the save request.
            transaction.SetReasonCodeId("LATE", ViewType.ApprovalView);
            Assert.False(transaction.HasErrors);
            Assert.True(transaction.CanSaveTransaction);
            Assert.Equal("LATE", transaction.SaveTransaction.ReasonCodeId);

            // Approving cost replaces the rejection; the two never hold together.
            transaction.SetCostApproved(true, ViewType.ApprovalView);
            Assert.False(transaction.CostRejected);
            Assert.True(transaction.CostApproved);

            // Undo goes back to the served state. Nothing is changed or approved, the reason code
            // is the empty string rather than null, and the lock is released.
            transaction.UndoChanges(ViewType.ApprovalView);
            Assert.False(transaction.IsChanged);
            Assert.False(transaction.CostApproved);
            Assert.Equal(string.Empty, transaction.ReasonCodeId);
            Assert.Equal(ViewType.None, transaction.LockedByView);
        }

        [Fact]
        public void WeekCell_ShowsTheSaveAtOnce_AndKeepsItsTotalsWhenTheServerRefuses()
        {
            // The cell is served with 2 time entries totalling 3 hours, in open transaction 11.
            var cell = new client::IxsaRen.ProjectCost.WebSuite.Client.TimeExpense.WeekViewDaySummary("P1", "T1", 7,
                new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse.ProjectTask.Day
                {
                    Date = new DateTime(2018, 4, 2),
                    Expense = new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse.ProjectTask.Day.ExpenseData(),
                    Time = new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse.ProjectTask.Day.TimeData { Count = 2, Hours = 3m, TransactionOpen = true, TransactionNumber = 11 }
                });

            // Each Saving shows its value at once. After two pending saves, a failed Saved puts
            // back the served count 2 and hours 3.
            cell.Saving(7.5m);
            cell.Saving(1m);
            cell.Saved(false, 0);
            Assert.Equal(2, cell.TimeCount);
            Assert.Equal(3m, cell.TimeHours);

            cell.Saving(7.5m);
            // A successful save of 7.5 that returns transaction 42 leaves one entry of 7.5 hours
            // under 42, and the cell is no longer updating.
            cell.Saved(true, 42);
            Assert.Equal(1, cell.TimeCount);
            Assert.Equal(7.5m, cell.TimeHours);
            Assert.Equal(42, cell.TimeTransactionNumber);
            Assert.False(cell.IsUpdating);
        }

        [Fact]
        public void WeekCell_ADeletedRejectedEntry_NoLongerShowsAsRejected()
        {
            var cell = new client::IxsaRen.ProjectCost.WebSuite.Client.TimeExpense.WeekViewDaySummary("P1", "T1", 7,
                new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse.ProjectTask.Day
                {
                    Date = new DateTime(2018, 4, 2),
                    Expense = new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse.ProjectTask.Day.ExpenseData(),
                    Time = new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse.ProjectTask.Day.TimeData { Count = 1, Hours = 3m, TransactionOpen = true, RejectedTransaction = true, TransactionNumber = 11 }
                });

            // The only entry, a rejected one, is deleted and the deletion is confirmed. The count
            // drops to 0 and the cell no longer shows as rejected.
            cell.Deleting();
            cell.Deleted(true);

            Assert.Equal(0, cell.TimeCount);
            Assert.False(cell.TimeIsRejected);
        }

        [Fact]
        public void Attachments_SavingNoneAdded_CompletesWithoutACall()
        {
            var upload = new client::IxsaRen.ProjectCost.WebSuite.Client.SaveAttachments();
            client::IxsaRen.ProjectCost.WebSuite.Client.SaveAttachmentsCompletedEventArgs completed = null;
            upload.Completed += (s, e) => completed = e;

            upload.Add(7, new client::IxsaRen.ProjectCost.WebSuite.Client.Attachment[0]);
            // With no files added, Completed is raised with Success before Save returns. No
            // service is running in this test, so no call can have been made.
            upload.Save();

            Assert.NotNull(completed);
            Assert.True(completed.Success);
        }

        [Fact]
        public void Submission_OnlyTheUnsubmittedBatchIsTicked_AndTheFilterKeepsTheTicks()
        {
            // Transaction 1 is Time on 2 April and transaction 2 is Expense on 3 April.
            var served = new[]
            {
                new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SubmissionTransaction { TransactionNumber = 1, TransactionType = TransactionType.Time, TransactionDate = new DateTime(2018, 4, 2) },
                new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SubmissionTransaction { TransactionNumber = 2, TransactionType = TransactionType.Expense, TransactionDate = new DateTime(2018, 4, 3) },
            };
            // The submission has no submission time, and number 2 is passed in the second
            // argument. The assertions below show it counts as unsubmitted and as already holding
            // a submitted transaction.
            var unsubmitted = new client::IxsaRen.ProjectCost.WebSuite.Client.TimeExpense.Submission(
                new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse.Submission { TransactionCount = 2 }, new[] { 2 });
            unsubmitted.SetTransactions(served, client::IxsaRen.ProjectCost.WebSuite.Client.DisplayBy.Id);

            Assert.True(unsubmitted.IsUnsubmitted);
            Assert.True(unsubmitted.HasSubmitted);
            // With these filter arguments only transaction 1 remains.
            unsubmitted.SetActiveTransactions(true, false, null, null);
            Assert.Equal(new[] { 1 }, unsubmitted.Transactions.Select(t => t.TransactionNumber));
            // With these filter arguments one transaction remains, and it is still ticked for
            // submission.
            unsubmitted.SetActiveTransactions(true, true, new DateTime(2018, 4, 3), null);
            Assert.True(Assert.Single(unsubmitted.Transactions).Submit);

            var submitted = new client::IxsaRen.ProjectCost.WebSuite.Client.TimeExpense.Submission(
                new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse.Submission { SubmissionDateTime = new DateTime(2018, 4, 4), TransactionCount = 2 }, null);
            submitted.SetTransactions(served, client::IxsaRen.ProjectCost.WebSuite.Client.DisplayBy.Id);
            submitted.SetActiveTransactions(true, true, null, null);
            // Ticking a transaction of this submission has no effect, and it reports nothing
            // submitted.
            submitted.Transactions[0].Submit = true;
            Assert.False(submitted.Transactions[0].Submit);
            Assert.False(submitted.HasSubmitted);
        }

        [Fact]
        public void ImportedStatementLines_TickedOnTheImportScreen_GoBackAsTheServedLines()
        {
            var served = new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.StatementTransaction { TransactionId = "T1", TransactionAmount = -42.50m, TransactionDescription = "Hotel & Spa" };
            var ticks = 0;
            var line = new client::IxsaRen.ProjectCost.WebSuite.Client.TimeExpense.StatementTransaction(served, () => ticks++);

            // The callback runs once for two identical settings, so it fires only when the
            // selection changes.
            line.IsSelected = true;
            line.IsSelected = true;
            Assert.Equal(1, ticks);

            var request = new IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsAction.Import);
            request.StatementTransactions = new Collection<IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.StatementTransaction>();
            // The client line is added to the contract's collection, and what is stored there is
            // the served object itself, not a new one.
            request.StatementTransactions.Add(line);
            Assert.Same(served, request.StatementTransactions[0]);
        }

        /// <summary>
        /// 011's service hosted on this machine, and the client's App pointed at it as the page would (its XAP under
        /// ClientBin). App's own constructor reads App.xaml's resources through WPF's XAML reader, which has no
        /// stand-in, so the application object is made without it; each server starts the client's data afresh.
        /// </summary>
        private sealed class Server : IDisposable
        {
            /// <summary>
            /// Static, so the application object is made once and shared by every Server in the
            /// test run. Each Server only resets its data.
            /// </summary>
            private static readonly ClientApp app = NewApp();
            private readonly ServiceHost host;

            /// <param name="inspected">An operation whose requests are handed to <paramref name="seen"/> as 011 receives them.</param>
            public Server(string inspected = null, Action<System.Xml.Linq.XElement> seen = null)
            {
                // Every Server gets its own port, so hosts from different tests never share an
                // address.
                var address = new Uri(string.Format("http://127.0.0.1:{0}/ProjectCostService.svc", FreePort()));
                host = new ServiceHost(typeof(ProjectCostService), address);
                // The empty relative address puts the endpoint at the base address itself.
                var endpoint = host.AddServiceEndpoint(typeof(IProjectCostService), new BasicHttpBinding(), string.Empty);
                if (inspected != null)
                {
                    // The behavior must be added before Open, because ApplyDispatchBehavior runs
                    // while the host opens.
                    endpoint.Behaviors.Add(new Inspector(inspected, seen));
                }

                host.Open();
                System.Windows.Application.Current.Host.Source = new Uri(address, "ClientBin/WebSuiteClient.xap");
                app.ClearData();
            }

            /// <summary>
            /// The session key from 011 and a signed-in user of one company, as a login leaves them (the login itself
            /// needs 011's database, which this machine lacks).
            /// </summary>
            public void SignIn()
            {
                var data = ClientApp.Data;
                var done = new ManualResetEvent(false);
                // The callback's error text is ignored; only completion matters here.
                data.GetSessionKey(e => done.Set());
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
                data.SessionContext.CompanyId = "TWO";
                data.SessionContext.UserId = "u1";
                data.SessionContext.LoginUserId = "u1";
                data.SessionContext.LoginPassword = "p";
                var company = new client::IxsaRen.ProjectCost.WebSuite.Client.Company(new Company { CompanyId = "TWO" });
                company.Users.Add(new client::IxsaRen.ProjectCost.WebSuite.Client.User(new User { CompanyId = "TWO", UserId = "u1" }));
                data.Companies.Add(company);
                // LoggedIn is set by reflection to the value a finished login would leave.
                typeof(client::IxsaRen.ProjectCost.WebSuite.Client.ProgramData).GetProperty("LoggedIn").SetValue(data, true);
            }

            public void Dispose()
            {
                // Abort ends the host at once, without waiting for calls still open.
                host.Abort();
            }

            private static ClientApp NewApp()
            {
                // GetUninitializedObject makes an App without running any constructor.
                // Application's own parameterless constructor is then run on it, so the base class
                // is set up while App's constructor and its XAML loading are skipped.
                var made = (ClientApp)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(ClientApp));
                typeof(System.Windows.Application).GetConstructor(Type.EmptyTypes).Invoke(made, null);
                return made;
            }
        }

        /// <summary>Hands the body of each request whose action ends with the given operation name to a callback.</summary>
        private sealed class Inspector : System.ServiceModel.Description.IEndpointBehavior, System.ServiceModel.Dispatcher.IDispatchMessageInspector
        {
            private readonly string operation;
            private readonly Action<System.Xml.Linq.XElement> seen;

            public Inspector(string operation, Action<System.Xml.Linq.XElement> seen)
            {
                // The leading "/" makes the match cover the action's whole last segment. An action
                // ending in "/SaveAttachmentPart" matches, but one ending in
                // "/XSaveAttachmentPart" does not.
                this.operation = "/" + operation;
                this.seen = seen;
            }

            public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
            {
            }

            public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
            {
                // Only the service side is hooked. The client-side and validation methods are left
                // empty.
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
            }

            public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
            {
            }

            public object AfterReceiveRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                if (request.Headers.Action.EndsWith(operation, StringComparison.Ordinal))
                {
                    // A message can be read only once. The buffered copy yields a fresh request
                    // for the service to read as usual, and a second copy whose body goes to the
                    // callback. int.MaxValue is the buffer's size limit.
                    var buffer = request.CreateBufferedCopy(int.MaxValue);
                    request = buffer.CreateMessage();
                    using (var body = buffer.CreateMessage().GetReaderAtBodyContents())
                    {
                        seen(System.Xml.Linq.XElement.Load(body));
                    }
                }

                // No correlation state is needed, since BeforeSendReply does nothing.
                return null;
            }

            public void BeforeSendReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
            {
            }
        }

        private static ApprovalTransaction NewApprovalTransaction(WorkflowStatus cost, WorkflowStatus billing)
        {
            // Builds a served transaction, number 100 on 2 April with a billing quantity of 2, and
            // sets only the two workflow statuses from the arguments.
            return new ApprovalTransaction(new IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.Transaction
            {
                TransactionNumber = 100,
                CostWorkflowStatus = cost,
                BillingWorkflowStatus = billing,
                TransactionDate = new DateTime(2018, 4, 2),
                BillingQuantity = 2m
            });
        }

        private static string Value(System.Xml.Linq.XElement body, string name)
        {
            // Elements are matched by local name, whatever their XML namespace. Single throws if
            // the element is missing or occurs more than once.
            return body.Descendants().Single(e => e.Name.LocalName == name).Value;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped before returning so
            // that ServiceHost can bind that port.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
