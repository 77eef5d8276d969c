namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Windows;
	using System.Windows.Controls;
	using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
	using IxsaRen.ProjectCost.WebSuite.DataContracts;
	using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
	using Attachment = IxsaRen.ProjectCost.WebSuite.Client.Attachment;
	using ProjectCostServiceClient = IxsaRen.ProjectCost.WebSuite.Client.ProjectCostServiceClient;

	public partial class AttachmentsChildWindow : ChildWindow
	{
		#region Fields

		private AllowAttachmentTypes? allowAttachmentTypes;
		private string[] attachmentTypeList;
		private AttachmentsCollection attachmentsField;
		private Action<AttachmentsCollection> callbackField;
		private OpenFileDialog openFileDialog;
		private FileStream receiveFileStream;
		private bool receiveFileStreamHasErrors;
		private bool retrievingFile;
		private SaveFileDialog saveFileDialog;
		private int transactionNumber;

		#endregion
		
		/// <summary>
		/// Throws on a null attachments collection, and only after InitializeComponent has run.
		/// readOnly hides Add and Remove and locks the grid.
		/// </summary>
		public AttachmentsChildWindow(AttachmentsCollection attachments, int transactionNumber, bool readOnly, Action<AttachmentsCollection> callback)
		{
			InitializeComponent();

			if (attachments == null)
			{
				throw new ArgumentNullException("attachments");
			}

			this.transactionNumber = transactionNumber;

			this.attachmentsField = attachments;

			if (readOnly)
			{
				this.addButton.Visibility = Visibility.Collapsed;
				this.removeButton.Visibility = Visibility.Collapsed;
			}

			this.attachmentListDataGrid.IsReadOnly = readOnly;

			this.callbackField = callback;

			this.IsTabStop = false;

			// Events.
			this.Closing += this.AttachmentsChildWindow_Closing;
			this.Closed += this.AttachmentsChildWindow_Closed;
			this.addButton.Click += this.AddButton_Click;
			this.attachmentListDataGrid.SelectionChanged += this.AttachmentListDataGrid_SelectionChanged;
			this.downloadButton.Click += this.DownloadButton_Click;
			this.okButton.Click += this.OKButton_Click;
			this.removeButton.Click += this.RemoveButton_Click;

			// Initialize file dialogs.
			this.openFileDialog = new OpenFileDialog();
			this.saveFileDialog = new SaveFileDialog();

			// Initialize attachment list.
			if (attachments.AttachmentsState == AttachmentsState.Exists &&
				this.transactionNumber != 0)
			{
				this.GetAttachmentList();
			}

			this.attachmentListDataGrid.ItemsSource = this.attachmentsField;

			this.UpdateWindowState();

			this.okButton.Focus();
		}
		
		private void AddButton_Click(object sender, RoutedEventArgs e)
		{
			// Open the file dialog.
			this.openFileDialog.Filter = "All Files (*.*)|*.*";
			this.openFileDialog.FilterIndex = 1;
			this.openFileDialog.Multiselect = true;

			bool? selected = null;
			try
			{
				selected = this.openFileDialog.ShowDialog();
			}
			catch (System.Security.SecurityException)
			{
				MessageWindow.Show("Security restrictions are preventing this action", "Warning", Images.Warning);
			}
			catch (InvalidOperationException exception)
			{
				MessageWindow.Show(string.Format("Unexpected exception trying to open SaveFileDialog: {0}", exception.Message), "Error", Images.Alert);
			}

			if (selected == true)
			{
				var sizeError = false;
				var fileTypeError = false;
				var errorOpeningFile = false;
				foreach (var fileInfo in this.openFileDialog.Files)
				{
					// Add the selected file to the list of attachments.
					bool addFile = true;
					var attachment = new Attachment(fileInfo);

					// Ensure we can open the file.
					try
					{
						using (fileInfo.OpenRead())
						{
						}
					}
					catch
					{
						errorOpeningFile = true;
						addFile = false;
					}
					
					// Ensure file does not exceed size limit.
					if (fileInfo.Length > App.Data.SystemSettings.MaxAttachmentSize)
					{
						sizeError = true;
						addFile = false;
					}

					// Ensure the file type is not restricted.
					if (!this.IsAllowedFileType(attachment.FileType))
					{
						fileTypeError = true;
						addFile = false;
					}

					// Ensure no duplicates.
					if (addFile && !this.attachmentsField.Contains(attachment))
					{
						this.attachmentsField.Add(attachment);
					}
				}

				if (sizeError || fileTypeError || errorOpeningFile)
				{
					MessageWindow.Show(string.Format("One or more files were not added:{0}{1}{2}", sizeError ? " Exceeds maximum allowed size." : string.Empty, fileTypeError ? " File type not allowed." : string.Empty, errorOpeningFile ? " Error opening file." : string.Empty), "Warning", Images.Warning);
				}
			}

			this.UpdateWindowState();
		}

		private void AttachmentListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.UpdateWindowState();
		}

		private void AttachmentsChildWindow_Closed(object sender, EventArgs e)
		{
			// Detaches every handler hooked up in the constructor.
			this.Closed -= this.AttachmentsChildWindow_Closed;
			this.Closing -= this.AttachmentsChildWindow_Closing;
			this.addButton.Click -= this.AddButton_Click;
			this.attachmentListDataGrid.SelectionChanged -= this.AttachmentListDataGrid_SelectionChanged;
			this.downloadButton.Click -= this.DownloadButton_Click;
			this.okButton.Click -= this.OKButton_Click;
			this.removeButton.Click -= this.RemoveButton_Click;
		}

		/// <summary>
		/// When the window closes by any means but DialogResult true during a download, the close
		/// is cancelled and the user is asked. If they choose to cancel the download, DialogResult
		/// is set to true, which closes the window again and runs the callback.
		/// </summary>
		private void AttachmentsChildWindow_Closing(object sender, CancelEventArgs e)
		{
			// If this window is being closed by a means other than the DialogResult being set (i.e.via clicking the Close button) while downloading, cancel the close
			if (this.DialogResult != true)
			{
				// Determine whether there are any ongoing file operations, i.e.downloading attachments.
				if (this.retrievingFile)
				{
					Action<object> messageWindowCallback = returnValue =>
					{
						// If the user has decided to cancel file downloading and close this window, do so.
						if (returnValue as bool? == true)
						{
							this.retrievingFile = false;
							this.busyIndicator.IsBusy = false;
							this.progressIndicator.IsBusy = false;

							this.DialogResult = true;
						}
					};

					MessageWindowItem[] buttons = new MessageWindowItem[] 
					{
						new MessageWindowItem("Continue Downloading", false),
						new MessageWindowItem("Cancel Download", true)
					};

					MessageWindow.Show("Download is not complete.", "Warning", Images.Warning, messageWindowCallback, buttons);
					e.Cancel = true;

					return;
				}
			}

			// Invoke callback.
			if (this.callbackField != null)
			{
				this.callbackField(this.attachmentsField);
			}
		}

		private void DownloadButton_Click(object sender, RoutedEventArgs e)
		{
			// Make sure we only have one file selected, just do not allow bulk downloading at this point.
			List<Attachment> selectedAttachments = this.attachmentListDataGrid.SelectedItems.Cast<Attachment>().ToList();
			if (selectedAttachments.Count == 1)
			{
				// Open the Save Dialog.
				bool? selected = null;
				this.saveFileDialog.Filter = string.Format("{0} Files|*.{1}", selectedAttachments[0].FileType.ToUpper(), selectedAttachments[0].FileType);
				this.saveFileDialog.DefaultFileName = string.Format("{0}.{1}", selectedAttachments[0].Name, selectedAttachments[0].FileType); 

				try
				{
					selected = this.saveFileDialog.ShowDialog();
				}
				catch (System.Security.SecurityException)
				{
					MessageWindow.Show("Security restrictions are preventing this action", "Warning", Images.Warning);
				}
				catch (InvalidOperationException exception)
				{
					MessageWindow.Show(string.Format("Unexpected exception trying to open SaveFileDialog: {0}", exception.Message), "Error", Images.Alert);
				}

				if (selected == true)
				{
					// Start downloading the file.
					this.progressIndicator.ProgressContent = "Downloading file...";
					this.progressIndicator.InProgress = true;
					
					AttachmentPart attachmentPart = new AttachmentPart()
					{
						Number = selectedAttachments[0].Number,
						PartNumber = 0,
						TransactionNumber = selectedAttachments[0].TransactionNumber,
					};

					this.GetAttachmentPart(attachmentPart);
				}
			}
		}
		
		/// <summary>
		/// Asks the service for the part after the given one. Pass PartNumber 0 to start a
		/// download, and it fetches part 1.
		/// </summary>
		private void GetAttachmentPart(AttachmentPart attachmentPart)
		{
			// Indicate we are retrieving the file.
			retrievingFile = true;

			// Setup the async call to retrieve data attachment part, keep recursively calling this function in the async callback until all the data has been retreived.
			GetAttachmentPartRequest request = new GetAttachmentPartRequest()
			{
				Context = App.Data.GetEncryptedSessionContext(),
				Number = attachmentPart.Number,
				PartNumber = attachmentPart.PartNumber + 1, // Call for the next part.
				TransactionNumber = attachmentPart.TransactionNumber
			};

			AsyncUserState userState = new AsyncUserState();
			ProjectCostServiceClient client = new ProjectCostServiceClient();
			client.GetAttachmentPartCompleted += (s, e) =>
			{
				client.CloseAsync(e.UserState);
				client = null;

				// Replies that come after logout, or for a context that is no longer current, are
				// dropped without touching the file stream.
				if (!App.LoggedIn || !userState.IsCurrentContext()) return;

				if (!ProjectCostServiceClient.CheckErrors(e)) return;

				if (e.Result.Success)
				{
					this.ProcessRetrievedAttachmentPart(e.Result.AttachmentPart);
				}
				else
				{
					MessageWindow.ShowResponseErrorMessage(e);
				}
			};

			client.GetAttachmentPartAsync(request, userState);
		}
		
		private void GetAttachmentList()
		{
			// Setup the async call to retrieve the attachment list.
			GetAttachmentListRequest request = new GetAttachmentListRequest()
			{
				Context = App.Data.GetEncryptedSessionContext(),
				TransactionNumber = this.transactionNumber
			};

			AsyncUserState userState = new AsyncUserState();
			ProjectCostServiceClient client = new ProjectCostServiceClient();
			client.GetAttachmentListCompleted += (s, e) =>
			{
				client.CloseAsync(e.UserState);
				client = null;
				// The busy indicator is cleared before the login and error checks, so it never
				// stays on after a failed call.
				this.busyIndicator.IsBusy = false;

				if (!App.LoggedIn || !userState.IsCurrentContext()) return;

				if (!ProjectCostServiceClient.CheckErrors(e)) return;

				if (e.Result.Success)
				{
					this.ProcessRetrievedAttachmentList(e.Result.AttachmentList);
				}
				else
				{
					MessageWindow.ShowResponseErrorMessage(e);
				}
			};

			client.GetAttachmentListAsync(request, userState);
			this.busyIndicator.BusyContent = "Retrieving attachment list";
			this.busyIndicator.IsBusy = true;
		}

		private bool IsAllowedFileType(string fileType)
		{
			// Check to see if the file type is always blocked.
			if (!App.Data.SystemSettings.BlockedFileTypesOverride.Any(b => b.Equals(fileType, StringComparison.OrdinalIgnoreCase)) &&
				EmbeddedResources.BlockedFileTypes.Any(t => t.Equals(fileType, StringComparison.OrdinalIgnoreCase)))
			{
				return false;
			}

			// Check for allowed file types.
			if (!this.allowAttachmentTypes.HasValue)
			{
				this.allowAttachmentTypes = App.Data.SystemSettings.AllowAttachmentTypes;
			}

			if (this.attachmentTypeList == null)
			{
				this.attachmentTypeList = App.Data.SystemSettings.AttachmentTypeList;
			}

			// With AllowListed, a null or empty list refuses every type. With DenyListed, an empty list
			// allows every type.
			switch (this.allowAttachmentTypes.Value)
			{
				// Only listed file types are allowed.
				case AllowAttachmentTypes.AllowListed:
					return this.attachmentTypeList.Any(t => t.Equals(fileType, StringComparison.OrdinalIgnoreCase));
				// Anything but listed file types are allowed.
				case AllowAttachmentTypes.DenyListed:
					return !this.attachmentTypeList.Any(t => t.Equals(fileType, StringComparison.OrdinalIgnoreCase));
				// All file types except otherwise restricted are allowed.
				case AllowAttachmentTypes.All:
				default:
					return true;
			}
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			// Close the window, setting the result to true. This will close window, and invoke callback.
			this.DialogResult = true;
		}

		private void ProcessRetrievedAttachmentList(IEnumerable<DataContracts.Attachment> attachmentList)
		{
			// Add the attachments.
			foreach (DataContracts.Attachment attachment in attachmentList)
			{
				// Add the attachment.
				this.attachmentsField.Add((Attachment)attachment);
			}

			// Marks the list as retrieved, so the caller does not fetch it again once the
			// collection comes back.
			this.attachmentsField.AttachmentsState = AttachmentsState.Retrieved;
		}

		/// <summary>
		/// Handles one downloaded part. Each reply asks for the next part only while retrievingFile
		/// is still true, so setting it false on close makes the next reply truncate and close the
		/// file instead of writing it.
		/// </summary>
		private void ProcessRetrievedAttachmentPart(AttachmentPart attachmentPart)
		{
			// If we are not retrieving the file, close out the stream and return.
			if (!this.retrievingFile)
			{
				this.receiveFileStream?.SetLength(0);
				this.receiveFileStream?.Flush();
				this.receiveFileStream?.Close();

				this.progressIndicator.IsBusy = false;

				return;
			}

			// Cancel any more data parts from being sent.
			this.retrievingFile = false;
			byte[] receiveBuffer = attachmentPart.Data;

			// Retrieve the data.
			if (attachmentPart.PartNumber == 1)
			{
				// Open the file.
				this.receiveFileStream = (FileStream)this.saveFileDialog.OpenFile();
				this.receiveFileStreamHasErrors = false;
			}

			// Compare the checksum, irregardless if it is the last part or not. since we take checksums of every attachment part.
			if (attachmentPart.Checksum.Length > 0)
			{
				// Create a checksum proxy.
				using (SHA1Managed sha1 = new SHA1Managed())
				{
					if (!sha1.ComputeHash(receiveBuffer).ArrayEquals(attachmentPart.Checksum))
					{
						// Record that we have issues downloading the file.
						this.receiveFileStreamHasErrors = true;
					}
				}
			}

			this.receiveFileStream.Write(receiveBuffer, 0, receiveBuffer.Length);

			// Determine if this was not the last part. If not, recursively call this function.
			if (!attachmentPart.LastPart)
			{
				// Retrieve the next data part.
				this.GetAttachmentPart(attachmentPart);

				// Update the progress indicator.
				var fullSize = ((Attachment)this.attachmentListDataGrid.SelectedItem).Size;
				var currentSize = this.receiveFileStream.Length;

				// Make sure we do not break on divide by zero.
				if (fullSize != 0)
				{
					this.progressIndicator.ProgressValue = ((double)currentSize / fullSize) * 100;
				}
			}
			else
			{
				// Close the file stream.
				this.receiveFileStream.Flush();
				this.receiveFileStream.Close();
				this.receiveFileStream = null;
				this.progressIndicator.ProgressContent = "Downloaded";
				this.progressIndicator.InProgress = false;

				if (this.receiveFileStreamHasErrors)
				{
					MessageWindow.Show("The downloaded file failed one or more checksums, the file may be corrupt", "Warning", Images.Warning);
				}
			}
		}

		private void RemoveButton_Click(object sender, RoutedEventArgs e)
		{
			List<Attachment> selectedAttachments = this.attachmentListDataGrid.SelectedItems.Cast<Attachment>().ToList();

			// Determine if we are selecting mostly removed or mostly unremoved items, so toggling selected items does not toggle them back to original state.
			bool markAllRemoved =
				selectedAttachments.Where(item => item.TransactionNumber != 0 && item.Number != 0 && item.Removed).Count() > 0 &&
				selectedAttachments.Where(item => item.TransactionNumber != 0 && item.Number != 0 && !item.Removed).Count() > 0;

			foreach (Attachment attachment in selectedAttachments)
			{
				// Do not allow removing a file that was just attached, but not added yet.
				if (attachment.TransactionNumber != 0 && attachment.Number != 0)
				{
					// If checkbox is checked, mark the item for removal.
					attachment.Removed = markAllRemoved || !attachment.Removed;
				}
				else
				{
					this.attachmentsField.Remove(attachment);
				}
			}

			this.UpdateWindowState();
		}

		private void UpdateWindowState()
		{
			// With nothing selected, both Download and Remove stay disabled.
			if (this.attachmentListDataGrid.SelectedItems.Count == 0)
			{
				this.downloadButton.IsEnabled = false;
				this.removeButton.IsEnabled = false;
				return;
			}

			bool savedAttachmentSelected = false;
			bool unsavedAttachmentSelected = false;

			// Determine which attachments are saved on the Host and which are not.
			foreach (Attachment attachment in this.attachmentListDataGrid.SelectedItems.Cast<Attachment>())
			{
				if (attachment.TransactionNumber != 0 &&
					attachment.Number != 0)
				{
					savedAttachmentSelected = true;
				}
				else
				{
					unsavedAttachmentSelected = true;
				}
			}

			// Allow downloading only one selected attachment. Do not allow downloading unsaved attachments. We do not allow "batch downlaods".
			this.downloadButton.IsEnabled = this.attachmentListDataGrid.SelectedItems.Count == 1 && savedAttachmentSelected;

			// Allow removing attachments. Allow removing multiple attachments at once.
			this.removeButton.IsEnabled = savedAttachmentSelected || unsavedAttachmentSelected;
		}
	}
}
