/*
 * Uploads a queue of file attachments, each tied to a transaction number, to the project cost
 * service in fixed-size chunks, one request at a time. Callers queue files with Add and then call
 * Save once. Each successful service reply calls SaveContinue again, so the upload advances as a
 * chain of asynchronous callbacks rather than a loop. For every file, each chunk is sent with a
 * SHA-1 checksum, followed by one closing request carrying the file's metadata and part count.
 * ProgressChanged fires after each accepted chunk, and Completed fires at the end, with a message
 * if the service reports failure.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class SaveAttachments
    {
        /// <summary>
        /// Maximum number of bytes read from a file and sent in one part request; the last part of
        /// a file may be shorter.
        /// </summary>
        public const int PartSize = 8040;

        /// <summary>
        /// Lifecycle states in numeric order None, Adding, Saving, Completed; Add compares with
        /// greater-than, so reordering the members would change which states accept Add.
        /// </summary>
        private enum SaveAttachmentsState
        {
            None,
            Adding,
            Saving,
            Completed
        }

        /// <summary>
        /// Pairs an attachment with the transaction it belongs to, so one run can upload files for
        /// several transactions.
        /// </summary>
        private class TransactionAttachment
        {
            #region Constructor
            public TransactionAttachment(int transactionNumber, Attachment attachment)
            {
                Attachment = attachment;
                TransactionNumber = transactionNumber;
            }
            #endregion

            #region Properties
            public Attachment Attachment { get; private set; }
            public int TransactionNumber { get; private set; }
            #endregion
        }

        #region Constructor
        public SaveAttachments()
        {
            this.attachments = new Collection<TransactionAttachment>();
            this.currentState = SaveAttachmentsState.None;
        }
        #endregion

        #region Events

        public event EventHandler<SaveAttachmentsProgressEventArgs> ProgressChanged;

        public event EventHandler<SaveAttachmentsCompletedEventArgs> Completed;

        #endregion

        #region Methods
        public void Add(int transactionNumber, IEnumerable addedAttachments)
        {
            // Add is accepted only in None and Adding, so no files can join once Save has started
            // or finished.
            if (currentState > SaveAttachmentsState.Adding)
            {
                throw new InvalidOperationException(String.Format("Add operation invalid for SaveAttachments current state: {0}", currentState));
            }
            // The state changes before the argument checks, so a call that then throws still
            // leaves the object in Adding, where Save is accepted.
            currentState = SaveAttachmentsState.Adding;

            if (transactionNumber == 0)
            {
                throw new ArgumentOutOfRangeException("transactionNumber", "Transaction Number cannot be 0");
            }

            if (addedAttachments == null)
            {
                throw new ArgumentNullException("addedAttachments");
            }
            // Each element is cast to Attachment, and an element of another type throws
            // InvalidCastException with the earlier elements of the same call already queued.
            // totalSize sums the declared Size values, not the bytes actually read.
            foreach(Attachment attachment in addedAttachments)
            {
                this.attachments.Add(new TransactionAttachment(transactionNumber, attachment));
                this.totalAttachments++;
                this.totalSize += attachment.Size;
            }
        }

        public void Save()
        {
            // Save is accepted only after Add has been called, and only once; a second call finds
            // Saving or Completed and throws.
            if (currentState != SaveAttachmentsState.Adding)
            {
                throw new InvalidOperationException(String.Format("Save operation invalid for SaveAttachments current state: {0}", currentState));
            }
            currentState = SaveAttachmentsState.Saving;

            currentAttachment = 0;
            currentAttachmentPart = 0;
            // With nothing queued, Completed is raised synchronously before Save returns.
            if (totalAttachments == 0)
            {
                OnCompleted();
                return;
            }
            SaveContinue();
        }

        private static byte[] GetChecksum(byte[] value)
        {
            using (var sha = new SHA1Managed())
            {
                return sha.ComputeHash(value);
            }
        }

        /// <summary>
        /// Sends the next request for the current attachment: a chunk if the stream still has data,
        /// otherwise the closing metadata request. Success callbacks advance currentAttachmentPart
        /// or currentAttachment and call back in, so only one request is outstanding at a time.
        /// </summary>
        private void SaveContinue()
        {
            if (currentState != SaveAttachmentsState.Saving)
            {
                throw new InvalidOperationException(String.Format("SaveContinue operation invalid for SaveAttachments current state: {0}", currentState));
            }

            //Open file only when starting a new attachment
            if ((currentAttachment < totalAttachments) && (currentAttachmentPart == 0))
            {
                // The previous attachment's stream is closed before the next file is opened.
                var fileStream = currentFileStream;
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                try
                {
                    currentFileStream = attachments[currentAttachment].Attachment.FileInfo.OpenRead();
                }
                catch
                {
                    // A file that cannot be opened is reported to the user and skipped; the run
                    // continues with the next file, or completes without an error message if it
                    // was the last.
                    MessageWindow.Show(string.Format("Attachment not saved, error opening file: {0}", attachments[currentAttachment].Attachment.Name), "Error", Images.Alert);
                    currentAttachment++;
                    currentAttachmentPart = 0;
                    if (currentAttachment < totalAttachments)
                    {
                        SaveContinue();
                    }
                    else
                    {
                        OnCompleted();
                    }
                    return;
                }
            }

            var readBytes = new byte[PartSize];
            // Example: a 20,000-byte file is read as 8040, 8040 and 3920 bytes and sent as parts 1
            // to 3; the fourth read returns 0 and leads to the closing request with TotalParts 3.
            // An empty file sends no parts and TotalParts 0.
            var bytesRead = currentFileStream.Read(readBytes, 0, PartSize);
            if(bytesRead > 0)
            {
                var userState = new AsyncUserState();
                // The buffer is trimmed to the bytes actually read, so the payload and checksum
                // cover only real data.
                var acutalBytes = new byte[bytesRead];
                Array.Copy(readBytes, acutalBytes, bytesRead);
                var request = new SaveAttachmentPartRequest
                {
                    AttachmentNumber = currentAttachment + 1,
                    AttachmentPart = acutalBytes,
                    AttachmentPartNumber = currentAttachmentPart + 1,
                    Checksum = GetChecksum(acutalBytes),
                    Context = App.Data.GetEncryptedSessionContext(),
                    TransactionNumber = attachments[currentAttachment].TransactionNumber
                };
                // Added before the reply arrives; OnProgressChanged runs only after success, so
                // the fraction it reports includes this chunk.
                currentTotalSizeCompleted += bytesRead;
                var client = new ProjectCostServiceClient();
                client.SaveAttachmentPartCompleted += (s, e) =>
                {
                    client.CloseAsync((AsyncUserState)e.UserState);
                    client = null;
                    // If the user has logged out, the context has changed, or CheckErrors rejects
                    // the reply, the handler does nothing more: no further request is sent and no
                    // event is raised.
                    if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                    {
                        if (e.Result.Success)
                        {
                            OnProgressChanged();
                            currentAttachmentPart++;
                            SaveContinue();
                        }
                        else
                        {
                            // A failure reported by the service ends the whole run, and the
                            // remaining parts and attachments are not sent.
                            OnCompleted(e.Result.Message);
                        }
                    }
                };
                client.SaveAttachmentPartAsync(request, userState);
            }
            else
            {
                var userState = new AsyncUserState();
                // TotalParts equals the number of parts accepted for this file, because the
                // counter starts at 0 and is incremented after each success.
                var request = new SaveAttachmentRequest
                {
                    AttachmentName = attachments[currentAttachment].Attachment.Name,
                    AttachmentNumber = currentAttachment + 1,
                    AttachmentType = attachments[currentAttachment].Attachment.FileType,
                    Comment = attachments[currentAttachment].Attachment.Comment,
                    Context = App.Data.GetEncryptedSessionContext(),
                    TotalParts = currentAttachmentPart,
                    TransactionNumber = attachments[currentAttachment].TransactionNumber
                };
                var client = new ProjectCostServiceClient();
                client.SaveAttachmentCompleted += (s, e) =>
                {
                    client.CloseAsync((AsyncUserState)e.UserState);
                    client = null;
                    if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                    {
                        if (e.Result.Success)
                        {
                            currentAttachment++;
                            // Resetting the part counter makes the next SaveContinue open the next
                            // file.
                            currentAttachmentPart = 0;
                            if (currentAttachment < totalAttachments)
                            {
                                SaveContinue();
                            }
                            else
                            {
                                OnCompleted();
                            }
                        }
                        else
                        {
                            OnCompleted(e.Result.Message);
                        }
                    }
                };
                client.SaveAttachmentAsync(request, userState);
            }
        }

        /// <summary>
        /// Completed is raised before the open stream is closed, so handlers run while the last
        /// file is still open.
        /// </summary>
        private void OnCompleted()
        {
            currentState = SaveAttachmentsState.Completed;
            var handler = Completed;
            if (handler != null)
            {
                handler(this, new SaveAttachmentsCompletedEventArgs());
            }
            var fileStream = currentFileStream;
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }

        private void OnCompleted(string errorMessage)
        {
            currentState = SaveAttachmentsState.Completed;
            var handler = Completed;
            if (handler != null)
            {
                handler(this, new SaveAttachmentsCompletedEventArgs(errorMessage));
            }
            var fileStream = currentFileStream;
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }

        private void OnProgressChanged()
        {
            // CurrentAttachment is reported 1-based, and the last argument is a fraction of the
            // declared total rather than a value out of 100: with totalSize 20,000 and 8,040 bytes
            // done it is 0.402. A declared total of zero reports 1.
            var args = new SaveAttachmentsProgressEventArgs(currentAttachment+ 1, totalAttachments, totalSize != 0 ? ((double)currentTotalSizeCompleted) / totalSize : 1);
            var handler = ProgressChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion
        private Collection<TransactionAttachment> attachments;
        /// <summary>
        /// Index into attachments; requests carry it plus one as AttachmentNumber, counted across
        /// all transactions in the run.
        /// </summary>
        private int currentAttachment;
        private int currentAttachmentPart;
        private FileStream currentFileStream;
        private SaveAttachmentsState currentState;
        private int currentTotalSizeCompleted;
        private int totalAttachments;
        private int totalSize;
    }
}
