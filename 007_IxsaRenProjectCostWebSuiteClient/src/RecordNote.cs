/*
 * Tracks one transaction's note for data binding and loads its text from the service on request.
 * Setting NoteText marks the note Changed, Delete marks it Deleted, and IsChanged compares the
 * text against the last loaded text. GetRecordNote must follow NoteState being set to Exists and a
 * nonzero TransactionNumber. Clear returns every field to its starting value.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using IxsaRen.ProjectCost.WebSuite.DataContracts;
    using System;

    public class RecordNote : Observable
    {
        int transactionNumber;
        DateTime? noteDateTime;
        bool notePreviouslyExisted;
        RecordNoteState noteState;
        string noteText;
        string originalNoteText;
        bool retrievingNote;

        public RecordNote()
        {
            noteDateTime = null;
            noteState = RecordNoteState.None;
            noteText = string.Empty;
            originalNoteText = string.Empty;
        }

        /// <summary>
        /// True when a note that existed is now deleted, or when the text differs from the loaded
        /// text. For example, Delete on an existing note empties the text and sets Deleted, so this
        /// is true.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if ((notePreviouslyExisted && NoteState == RecordNoteState.Deleted) || (!noteText.Equals(originalNoteText)))
                {
                    return true;
                }

                return false;
            }
        }

        public DateTime? NoteDateTime
        {
            get { return noteDateTime; }
            set
            {
                if (value != noteDateTime)
                {
                    noteDateTime = value;
                    OnPropertyChanged("NoteDateTime");
                }
            }
        }

        public RecordNoteState NoteState
        {
            get { return noteState; }
            set
            {
                // This raises NoteState even when the value is unchanged.
                noteState = value;

                // Exists records that a stored note exists and resets the comparison text until
                // GetRecordNote loads it.
                if (value == RecordNoteState.Exists)
                {
                    notePreviouslyExisted = true;
                    originalNoteText = string.Empty;
                }

                OnPropertyChanged("NoteState");
            }
        }

        public string NoteText
        {
            get { return noteText; }
            set
            {
                if (value != noteText)
                {
                    noteText = value;
                    // Any edit, including an empty value from Delete, moves the state to Changed.
                    NoteState = RecordNoteState.Changed;
                    OnPropertyChanged("NoteText");
                }
            }
        }

        public int TransactionNumber
        {
            get { return transactionNumber; }
            set
            {
                if (value != transactionNumber)
                {
                    transactionNumber = value;
                    OnPropertyChanged("TransactionNumber");
                }
            }
        }

        /// <summary>
        /// Writes the fields directly, so no per-property notifications are raised, then raises a
        /// single notification with a null name.
        /// </summary>
        public void Clear()
        {
            transactionNumber = 0;
            noteDateTime = null;
            notePreviouslyExisted = false;
            noteState = RecordNoteState.None;
            noteText = string.Empty;
            originalNoteText = string.Empty;
            retrievingNote = false;

            OnPropertyChanged(null);
        }

        public void Delete()
        {
            // The text is cleared first, which sets Changed, so Deleted must be assigned last to
            // stay the final state.
            NoteText = string.Empty;
            NoteDateTime = null;
            NoteState = RecordNoteState.Deleted;
        }

        /// <summary>
        /// Get the record note text.
        /// </summary>
        public void GetRecordNote()
        {
            // The retrievingNote flag blocks a second request while one is pending, and a zero
            // transaction number means there is nothing to fetch.
            if ((NoteState == RecordNoteState.Exists) && (transactionNumber != 0) && (retrievingNote == false))
            {
                retrievingNote = true;
                var userState = new AsyncUserState();
                var request = new GetRecordNoteRequest { Context = App.Data.GetEncryptedSessionContext(), TransactionNumber = transactionNumber };
                var service = new ProjectCostServiceClient();

                // The handler is attached before GetRecordNoteAsync is called so the completion is
                // not missed.
                service.GetRecordNoteCompleted += (s, e) =>
                {
                    service.CloseAsync(e.UserState);
                    service = null;
                    // The flag is reset before the checks, so a failed or ignored reply still
                    // allows a later retry.
                    retrievingNote = false;

                    // The reply is dropped if the user logged out, the stored user state is no
                    // longer the current context, or errors were reported.
                    if (App.LoggedIn && userState.IsCurrentContext() && ProjectCostServiceClient.CheckErrors(e))
                    {
                        if (e.Result.Success)
                        {
                            // The fields are assigned directly because the NoteText setter would
                            // mark the note Changed, and matching text makes IsChanged false.
                            noteDateTime = e.Result.RecordNote.NoteDateTime;
                            noteText = e.Result.RecordNote.NoteText;
                            originalNoteText = e.Result.RecordNote.NoteText;
                            NoteState = RecordNoteState.Retrieved;
                            OnPropertyChanged("NoteDateTime");
                            OnPropertyChanged("NoteState");
                            OnPropertyChanged("NoteText");
                        }
                        else
                        {
                            MessageWindow.ShowResponseErrorMessage(e);
                        }
                    }
                };

                service.GetRecordNoteAsync(request, userState);
            }
        }
    }
}
