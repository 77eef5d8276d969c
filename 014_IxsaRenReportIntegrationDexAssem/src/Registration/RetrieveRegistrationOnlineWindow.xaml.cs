/*
 * Drives a modal WPF dialog that asks the registration web service for a new registration for this
 * site. It offers to request a notification when the stored registration is current, and lets the
 * user download an invoice. Each button click or load event calls an async method. That method
 * posts one request, maps the HTTP status and headers to a State value, and hands it to SetState,
 * which redraws the window. ContinueAsync reads currentState to decide what the continue button
 * means. A request can be cancelled by the close button only while cancellationTokenSource is
 * non-null. ShowDialog returns the registration XML only when the RegistrationRetrieved state
 * closes the window with a true result.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Net;
using System.Net.Http;
using Microsoft.Win32;
using IxsaRen.RegistrationService.DataContracts;
using IxsaRen.ReportIntegration.DexAssembly.Extensions;
using IxsaRen.ReportIntegration.DexAssembly.Utility;

namespace IxsaRen.ReportIntegration.DexAssembly.Registration
{
    public partial class RetrieveRegistrationOnlineWindow : Window
    {
        /// <summary>
        /// Screens the dialog can show. SetState maps each value to the visible text and buttons,
        /// and ContinueAsync maps some of them to the meaning of the continue button.
        /// </summary>
        private enum State
        {
            RetrievingRegistration,
            RegistrationRetrieved,
            RegistrationNotFound,
            RegistrationNotModified,
            EnterNotificationRequestInfo,
            SubmittingNotificationRequest,
            NotificationRequestSubmitted,
            NotificationRequestNotFound,
            NotificationRequestMismatch,
            RetrievingInvoice,
            InvoiceNotAvailable,
            Error
        }
        /// <summary>
        /// Site name, user count and digest are read once from the stored registration in the
        /// constructor and sent unchanged with every request.
        /// </summary>
        private readonly string siteName;
        private readonly int userCount;
        private readonly string registrationDigest;

        /// <summary>
        /// Set first thing in SetState. ContinueAsync reads it to decide what the continue button
        /// does.
        /// </summary>
        private State currentState;
        /// <summary>
        /// Left null unless GetRegistration answers 200 OK; ShowDialog returns it only on a true
        /// dialog result.
        /// </summary>
        private string registrationXml;
        /// <summary>
        /// Non-null only while a request is in flight; each request's finally block disposes and
        /// clears it.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        private RetrieveRegistrationOnlineWindow()
        {
            InitializeComponent();

            // Create Registration object in order to retrieve subset of stored properties
            var r = new Registration();
            // Refresh loads the stored values so the three fields below can be copied from it.
            r.Refresh();

            siteName = r.DynamicsSiteName;
            registrationDigest = r.RegistrationDigest;
            userCount = r.UserCount;

            // Retrieval starts as soon as the window is shown; no user action is needed.
            Loaded += async (s, e) => await GetRegistrationAsync();
            closeButton.Click += (s, e) =>
            {
                // Cancelling makes the pending PostAsync throw OperationCanceledException, which
                // each request method swallows because the window is already closing.
                cancellationTokenSource?.Cancel();
                Close();
            };
            continueButton.Click += async (s, e) => await ContinueAsync();
            invoiceButton.Click += async (s, e) => await GetInvoiceAsync();
        }

        public static string ShowDialog(IntPtr ownerWindowHandle)
        {
            var window = new RetrieveRegistrationOnlineWindow();
            // The owner is a native window handle, so it is set through WindowInteropHelper; the
            // helper itself need not be kept.
            new WindowInteropHelper(window) { Owner = ownerWindowHandle };
            
            // Only the RegistrationRetrieved state sets DialogResult to true, so any other way of
            // closing returns null.
            return window.ShowDialog() == true ? window.registrationXml : null;
        }

        /// <summary>
        /// Tries to read the Message of an XML-serialized HttpError from an error response body.
        /// Any deserialization failure gives null, which the callers' interpolated exception text
        /// renders as an empty string.
        /// </summary>
        private static string GetHttpErrorMessage(string content)
        {
            try
            {
                return XmlConvert.DeserializeObject<System.Web.Http.HttpError>(content).Message;
            }
            catch
            {
            }

            return null;
        }


        /// <summary>
        /// The continue button is visible only in the RegistrationNotModified ("Yes"),
        /// EnterNotificationRequestInfo ("Submit") and InvoiceNotAvailable ("Back") states. This
        /// switch gives the button its meaning in each of them.
        /// </summary>
        private async Task ContinueAsync()
        {
            switch (currentState)
            {
                case State.RegistrationNotModified:
                    SetState(State.EnterNotificationRequestInfo);
                    break;

                case State.EnterNotificationRequestInfo:
                    var userName = userNameTextBox.Text;
                    var emailAddress = emailAddressTextBox.Text;
                    var confirmEmailAddress = confirmEmailAddressTextBox.Text;

                    // Three checks in order: all fields filled, emails match, email valid. Each
                    // failure shows a warning and leaves the state unchanged, so the user can
                    // correct the form and submit again.
                    if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(emailAddress) && !string.IsNullOrWhiteSpace(confirmEmailAddress))
                    {
                        if (confirmEmailAddress.Equals(emailAddress, StringComparison.OrdinalIgnoreCase))
                        {
                            if (EmailAddress.IsValid(emailAddress))
                            {
                                await RequestNotificationAsync(userName, emailAddress);
                            }
                            else
                            {
                                MessageBox.Show(this, "Email Address is not valid", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, "Email Address and Confirm Email Address do not match", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "Please enter all required fields", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                    break;

                case State.InvoiceNotAvailable:
                    // SetState is called without invoiceAvailable, so the Get Invoice button is
                    // not shown again on the reverted screen.
                    SetState(State.RegistrationNotModified); // Revert back to original state
                    break;

                default:
                    // Any other state closes the dialog with a false result, so ShowDialog returns
                    // null.
                    DialogResult = false;
                    Close();
                    break;
            }
        }
        /// <summary>
        /// Posts a GetInvoice request for the site. A 200 OK with an attachment name saves the PDF
        /// and opens it. 204 means no invoice yet, and 404 is split by the error headers like the
        /// other requests.
        /// </summary>
        private async Task GetInvoiceAsync()
        {
            SetState(State.RetrievingInvoice);

            try
            {
                var getInvoiceRequest = new GetInvoiceRequest()
                {
                    SiteName = siteName
                };

                cancellationTokenSource = new CancellationTokenSource();
                var wait = new Wait();

                // The token lets the close button abandon this request.
                var response = await RegistrationHttpClient.PostAsync("RegistrationService/v4.3/ReportIntegration/GetInvoice", getInvoiceRequest, cancellationTokenSource.Token);

                await wait.WaitUntilAsync(1000);

                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        var fileName = response.GetAttachmentName();

                        // A 200 OK without an attachment name is treated as unusable content and
                        // shown as an error.
                        if (!string.IsNullOrWhiteSpace(fileName))
                        {
                            var pdf = await response.Content.ReadAsByteArrayAsync();

                            // The save dialog is shown with this window as owner, so it runs
                            // through the window's Dispatcher.
                            this.Dispatcher.Invoke(() =>
                            {
                                // SaveFile returns null when the user cancels the dialog; then
                                // nothing is written or opened.
                                var filePath = SaveFile(pdf, fileName);
                                if (!string.IsNullOrWhiteSpace(filePath))
                                {
                                    OpenFile(filePath);
                                }
                            });

                            // Returns to the "registration is current" screen with
                            // invoiceAvailable true, so the Get Invoice button stays available.
                            SetState(State.RegistrationNotModified, null, true);
                        }
                        else
                        {
                            SetState(State.Error, "Invalid content type");
                        }
                        break;

                    case HttpStatusCode.NoContent:
                        SetState(State.InvoiceNotAvailable);
                        break;

                    case HttpStatusCode.NotFound:
                        var errors1 = response.Headers.GetValuesOrDefault("X-RegistrationService-Service-Error");
                        var errors2 = response.Headers.GetValuesOrDefault("X-RegistrationService-RequestNotification-Error");

                        // A 404 with the service-error header is a service failure and becomes an
                        // Error state through the catch below. A 404 with only the
                        // operation-specific header is an expected "not found" answer.
                        if (errors1 != null && errors1.Count() > 0)
                        {
                            throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase} - {String.Join(", ", errors1)}");
                        }
                        else if (errors2 != null && errors2.Count() > 0)
                        {
                            SetState(State.NotificationRequestNotFound);
                        }
                        else
                        {
                            throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase}");
                        }

                        break;

                    default:
                        var responseContent = await response.Content.ReadAsStringAsync();
                        throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase} - {GetHttpErrorMessage(responseContent)}");
                }
            }
            catch (OperationCanceledException)
            {
                //nop
            }
            catch (Exception e)
            {
                LogErrors.LogException(e);
                // The inner exception's message is preferred when present, since it tends to carry
                // the underlying cause, such as a network error wrapped by HttpClient.
                SetState(State.Error, e.InnerException?.Message ?? e.Message);
            }
            finally
            {
                // Disposed and cleared in every outcome, so a later close click finds null and
                // cancels nothing.
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Sends the stored digest, site name, user count and product version. The service answers
        /// 200 with a new registration XML body, 304 when the stored one is current, or 404.
        /// </summary>
        private async Task GetRegistrationAsync()
        {
            SetState(State.RetrievingRegistration);

            try
            {
                var getRegistrationRequest = new GetRegistrationRequest()
                {
                    RegistrationDigest = registrationDigest,
                    SiteName = siteName,
                    UserCount = userCount,
                    Version = Dex.ProductVersion
                };

                cancellationTokenSource = new CancellationTokenSource();
                var wait = new Wait();

                var response = await RegistrationHttpClient.PostAsync("RegistrationService/v4.3/ReportIntegration/GetRegistration", getRegistrationRequest, cancellationTokenSource.Token);
                // The body is read before the switch because both the OK case, as the registration
                // XML, and the default case, as the error message, use it.
                var responseContent = await response.Content.ReadAsStringAsync();

                await wait.WaitUntilAsync(1000);

                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // Stored before SetState, because RegistrationRetrieved closes the window
                        // and ShowDialog then returns this field.
                        registrationXml = responseContent;
                        SetState(State.RegistrationRetrieved);
                        break;

                    case HttpStatusCode.NotModified:
                        var invoiceAvailable = response.Headers.GetValuesOrDefault("X-RegistrationService-Invoice-Available")?.FirstOrDefault();
                        // A missing header or any value that is not "true" or "false"
                        // (case-insensitive) leaves the flag false, so the Get Invoice button
                        // stays hidden. "True" shows it.
                        bool.TryParse(invoiceAvailable, out var invoiceAvailableBool);
                        SetState(State.RegistrationNotModified, null, invoiceAvailableBool);
                        break;

                    case HttpStatusCode.NotFound:
                        var errors1 = response.Headers.GetValuesOrDefault("X-RegistrationService-Service-Error");
                        var errors2 = response.Headers.GetValuesOrDefault("X-RegistrationService-GetRegistration-Error");

                        if (errors1 != null && errors1.Count() > 0)
                        {
                            throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase} - {String.Join(", ", errors1)}");
                        }
                        else if (errors2 != null && errors2.Count() > 0)
                        {
                            // Handled as an answer, not an error: the window shows that no
                            // registration exists for the site.
                            SetState(State.RegistrationNotFound);
                        }
                        else
                        {
                            throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase}");
                        }

                        break;

                    default:
                        throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase} - {GetHttpErrorMessage(responseContent)}");
                }
            }
            catch (OperationCanceledException)
            {
                //nop
            }
            catch (Exception e)
            {
                LogErrors.LogException(e);
                SetState(State.Error, e.InnerException?.Message ?? e.Message);
            }
            finally
            {
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = null;
            }
        }

        private void OpenFile(string fileName)
        {
            // Hands the saved path to the shell, which opens it with whatever program is
            // associated with .pdf files.
            Process.Start(fileName);
        }

        /// <summary>
        /// Submits the user name and email with the digest, site name and version. 200 means the
        /// request was recorded. 400 is shown as "registration is not current", and 404 is split by
        /// the error headers.
        /// </summary>
        private async Task RequestNotificationAsync(string userName, string emailAddress)
        {
            SetState(State.SubmittingNotificationRequest);

            try
            {
                var requestNotificationRequest = new RequestNotificationRequest()
                {
                    EmailAddress = emailAddress,
                    RegistrationDigest = registrationDigest,
                    SiteName = siteName,
                    UserName = userName,
                    Version = Dex.ProductVersion
                };

                cancellationTokenSource = new CancellationTokenSource();
                var wait = new Wait();

                var response = await RegistrationHttpClient.PostAsync("RegistrationService/v4.3/ReportIntegration/RequestNotification", requestNotificationRequest, cancellationTokenSource.Token);

                await wait.WaitUntilAsync(1000);

                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        SetState(State.NotificationRequestSubmitted);
                        break;

                    case HttpStatusCode.BadRequest:
                        SetState(State.NotificationRequestMismatch);
                        break;

                    case HttpStatusCode.NotFound:
                        var errors1 = response.Headers.GetValuesOrDefault("X-RegistrationService-Service-Error");
                        var errors2 = response.Headers.GetValuesOrDefault("X-RegistrationService-RequestNotification-Error");

                        if (errors1 != null && errors1.Count() > 0)
                        {
                            throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase} - {String.Join(", ", errors1)}");
                        }
                        else if (errors2 != null && errors2.Count() > 0)
                        {
                            SetState(State.NotificationRequestNotFound);
                        }
                        else
                        {
                            throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase}");
                        }

                        break;

                    default:
                        var responseContent = await response.Content.ReadAsStringAsync();
                        throw new Exception($"Registration service returned: {response.StatusCode:D} - {response.ReasonPhrase} - {GetHttpErrorMessage(responseContent)}");
                }
            }
            catch (OperationCanceledException)
            {
                //nop
            }
            catch (Exception e)
            {
                LogErrors.LogException(e);
                SetState(State.Error, e.InnerException?.Message ?? e.Message);
            }
            finally
            {
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Asks the user where to save the invoice, with the server's attachment name as the
        /// default. It returns the chosen path after writing the bytes, or null when the dialog is
        /// cancelled.
        /// </summary>
        private string SaveFile(byte[] data, string fileName)
        {
            var saveFileDialog = new SaveFileDialog()
            {
                Filter = "PDF files (*.pdf)|*.pdf",
                FileName = fileName
            };

            if (saveFileDialog.ShowDialog(this) == true)
            {
                File.WriteAllBytes(saveFileDialog.FileName, data);
                return saveFileDialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// currentState is updated before the UI work, so ContinueAsync sees the new state even
        /// while this call is still on the dispatcher. invoiceAvailable only matters for
        /// RegistrationNotModified, and errorMessage only for the default (Error) case.
        /// </summary>
        private void SetState(State state, string errorMessage = null, bool invoiceAvailable = false)
        {
            currentState = state;

            // Invoke runs the update on the window's thread and waits for it, so the screen has
            // changed by the time SetState returns.
            Dispatcher.Invoke(() =>
            {
                // Every optional part is collapsed first, so each state shows only what its case
                // turns back on; SetButtons and ShowMessage rely on this.
                messageContentControl.Visibility = Visibility.Collapsed;
                message2TextBlock.Visibility = Visibility.Collapsed;
                requestNotificationInfoContentControl.Visibility = Visibility.Collapsed;
                errorContentControl.Visibility = Visibility.Collapsed;
                continueButton.Visibility = Visibility.Collapsed;
                invoiceButton.Visibility = Visibility.Collapsed;

                switch (state)
                {
                    case State.RetrievingRegistration:
                        ShowMessage("Retrieving registration . . .");
                        SetButtons("Cancel");
                        break;

                    case State.RegistrationRetrieved:
                        // Setting DialogResult on a modal window closes it, and ShowDialog then
                        // returns registrationXml.
                        DialogResult = true;
                        Close();
                        break;

                    case State.RegistrationNotFound:
                    case State.NotificationRequestNotFound:
                        // Both the registration lookup and the notification request land here when
                        // the service reports the site as unknown.
                        ShowMessage("No registration available for", siteName);
                        SetButtons("Close");
                        break;

                    case State.RegistrationNotModified:
                        ShowMessage("The existing registration is current.", "Would you like to be notified when a new registration is available?");
                        SetButtons("No", "Yes", invoiceAvailable ? "Get Invoice" : null);
                        break;

                    case State.EnterNotificationRequestInfo:
                        requestNotificationInfoContentControl.Visibility = Visibility.Visible;
                        SetButtons("Cancel", "Submit");
                        break;

                    case State.SubmittingNotificationRequest:
                        ShowMessage("Submitting request . . .");
                        SetButtons("Cancel");
                        break;

                    case State.NotificationRequestMismatch:
                        ShowMessage("The existing registration is not current.");
                        SetButtons("Close");
                        break;

                    case State.NotificationRequestSubmitted:
                        ShowMessage("Request successfully submitted.");
                        SetButtons("Close");
                        break;

                    case State.RetrievingInvoice:
                        ShowMessage("Retrieving invoice . . .");
                        SetButtons("Cancel");
                        break;

                    case State.InvoiceNotAvailable:
                        ShowMessage("Invoice not available at this time.");
                        SetButtons("Close", "Back");
                        break;

                    // Reached for State.Error. errorMessage falls back to "Unknown error" when the
                    // caller passes none.
                    default:
                        errorContentControl.Visibility = Visibility.Visible;
                        errorTextBox.Text = errorMessage ?? "Unknown error";
                        SetButtons("Close");
                        break;
                }
            });

            // The close button is always visible and only gets a new caption. The continue and
            // invoice buttons appear only when given a non-blank caption, so passing null keeps
            // them collapsed.
            void SetButtons(string closeButtonCaption, string continueButtonCaption = null, string invoiceButtonCaption = null)
            {
                closeButton.Content = closeButtonCaption;

                if (!string.IsNullOrWhiteSpace(continueButtonCaption))
                {
                    continueButton.Visibility = Visibility.Visible;
                    continueButton.Content = continueButtonCaption;
                }

                if (!string.IsNullOrWhiteSpace(invoiceButtonCaption))
                {
                    invoiceButton.Visibility = Visibility.Visible;
                    invoiceButton.Content = invoiceButtonCaption;
                }
            }

            // The first line is always shown. The second appears only when non-blank; otherwise it
            // stays collapsed from the reset above.
            void ShowMessage(string message1, string message2 = null)
            {
                messageContentControl.Visibility = Visibility.Visible;
                message1TextBlock.Text = message1;

                if (!string.IsNullOrWhiteSpace(message2))
                {
                    message2TextBlock.Visibility = Visibility.Visible;
                    message2TextBlock.Text = message2;
                }
            }
        }
    }
}
