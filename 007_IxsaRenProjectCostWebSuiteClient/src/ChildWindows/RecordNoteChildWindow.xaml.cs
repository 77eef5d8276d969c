/*
 * Views or edits the text of one RecordNote in a window that shows itself from its constructor. An
 * existing note is loaded in the background: the window watches the note's PropertyChanged, asks
 * it to fetch, and keeps a busy indicator up until NoteState becomes Retrieved. Attach and the
 * save prompt copy edited text into the note and mark it Changed, and Delete asks for confirmation
 * first. Closing with unsaved edits is cancelled to show a Save/Discard/Cancel prompt; any other
 * close passes the note to the callback. Closed detaches every handler.
 */
#region Using Directives

using System;

using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
  public partial class RecordNoteChildWindow : ChildWindow
  {
    #region Member Variables

    #region Other

    Action<RecordNote> callbackField;
    RecordNote recordNoteField;

    #endregion

    #endregion

    #region Constructors

    /// <summary>
    /// recordNote is dereferenced here, so it must not be null. Callers only construct the window,
    /// because Show runs below.
    /// </summary>
    public RecordNoteChildWindow(RecordNote recordNote, bool readOnly, Action<RecordNote> callback)
    {
      InitializeComponent();

      recordNoteField = recordNote;

      Closed += new EventHandler(RecordNoteChildWindow_Closed);
      Closing += new EventHandler<CancelEventArgs>(RecordNoteChildWindow_Closing);
      attachButton.Click += new RoutedEventHandler(AttachButton_Click);
      closeButton.Click += new RoutedEventHandler(CloseButton_Click);
      deleteButton.Click += new RoutedEventHandler(DeleteButton_Click);
      wordWrapCheckBox.Checked += new RoutedEventHandler(WordWrapCheckBox_CheckedChanged);
      wordWrapCheckBox.Unchecked += new RoutedEventHandler(WordWrapCheckBox_CheckedChanged);

      // Read-only mode leaves only the close button and locks the text.
      if (readOnly)
      {
        attachButton.Visibility = Visibility.Collapsed;
        closeButton.Visibility = Visibility.Visible;
        deleteButton.Visibility = Visibility.Collapsed;

        noteTextBox.IsReadOnly = true;
      }

      // Only notes in the Exists state are fetched. The handler is attached before GetRecordNote
      // so a state change raised during the call is not missed.
      if (recordNoteField.NoteState == RecordNoteState.Exists)
      {
        recordNoteField.PropertyChanged += new PropertyChangedEventHandler(RecordNote_PropertyChanged);

        recordNoteField.GetRecordNote();

        busyIndicator.IsBusy = true;
      }

      callbackField = callback;

      // For a fetched note this runs again once retrieval finishes.
      CopyToWindow();

      // Going from unchecked to checked raises Checked, and the handler then applies wrapping.
      wordWrapCheckBox.IsChecked = true;

      IsTabStop = false;

      Show();
    }
    #endregion

    #region Methods

    void AttachButton_Click(object sender, RoutedEventArgs e)
    {
      // The note is marked Changed only when the text differs.
      if (!(noteTextBox.Text.Equals(recordNoteField.NoteText)))
      {
        recordNoteField.NoteText = noteTextBox.Text;

        recordNoteField.NoteState = RecordNoteState.Changed;
      }

      // Because DialogResult is true, Closing skips the prompt and calls the callback.
      DialogResult = true;
    }

    void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }

    void CopyToWindow()
    {
      noteTextBox.Text = recordNoteField.NoteText;

      // The format groups thousands, so 1234567 shows as "1,234,567". A value of 0 formats as an
      // empty number.
      noteIdTextBlock.Text = string.Format("Transaction {0:#,#}", recordNoteField.TransactionNumber);
      noteDateTextBlock.Text = recordNoteField.NoteDateTime.HasValue ? recordNoteField.NoteDateTime.Value.ToLongDateString() : string.Empty;
      noteTimeTextBlock.Text = recordNoteField.NoteDateTime.HasValue ? recordNoteField.NoteDateTime.Value.ToLongTimeString() : string.Empty;
    }

    void DeleteButton_Click(object sender, RoutedEventArgs e)
    {
      Action<object> dialogResult = (object returnValue) =>
      {
        bool? confirmation = returnValue as bool?;

        // Only Delete returns true. Cancel returns false and nothing happens.
        if (confirmation != null && confirmation == true)
        {
          recordNoteField.Delete();
          DialogResult = true;
        }
      };

      MessageWindow.Show("Are you sure you want to delete this note?", "Confirm", Images.Question, dialogResult,
          new MessageWindowItem("Delete", true), new MessageWindowItem("Cancel", false));
    }

    void RecordNote_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "NoteState")
      {
        // Every other state is ignored.
        if (recordNoteField.NoteState == RecordNoteState.Retrieved)
        {
          busyIndicator.IsBusy = false;

          CopyToWindow();

          IsTabStop = false;

          noteTextBox.Focus();
        }
      }
    }

    void RecordNoteChildWindow_Closed(object sender, EventArgs e)
    {
      Closed -= new EventHandler(RecordNoteChildWindow_Closed);
      Closing -= new EventHandler<CancelEventArgs>(RecordNoteChildWindow_Closing);
      attachButton.Click -= new RoutedEventHandler(AttachButton_Click);
      closeButton.Click -= new RoutedEventHandler(CloseButton_Click);
      deleteButton.Click -= new RoutedEventHandler(DeleteButton_Click);
      wordWrapCheckBox.Checked -= new RoutedEventHandler(WordWrapCheckBox_CheckedChanged);
      wordWrapCheckBox.Unchecked -= new RoutedEventHandler(WordWrapCheckBox_CheckedChanged);

      if (recordNoteField != null)
        recordNoteField.PropertyChanged -= new PropertyChangedEventHandler(RecordNote_PropertyChanged);
    }

    void RecordNoteChildWindow_Closing(object sender, CancelEventArgs e)
    {
      Action<object> dialogResult = (object returnValue) =>
      {
        if (returnValue != null)
        {
          // Save Changes (true) copies the text and marks the note Changed, and Discard (false)
          // leaves the note as it was. Both then close with DialogResult true, so this handler
          // passes straight through to the callback. Cancel (null) leaves the window open.
          if (((returnValue as bool?) == true) && !(noteTextBox.Text.Equals(recordNoteField.NoteText)))
          {
            recordNoteField.NoteText = noteTextBox.Text;

            recordNoteField.NoteState = RecordNoteState.Changed;
          }

          DialogResult = true;
        }
      };

      // The prompt appears only when the window is closing without DialogResult true, such as from
      // the title bar, and the text differs from the note.
      if (!((bool?)((ChildWindow)sender).DialogResult == true) && !(noteTextBox.Text.Equals(recordNoteField.NoteText)))
      {
        MessageWindow.Show("Changes have not been saved.", "Confirm", Images.Warning, dialogResult,
            new MessageWindowItem("Save Changes", true), new MessageWindowItem("Discard Changes", false), new MessageWindowItem("Cancel", null));

        // This close is stopped. The prompt's handler closes the window again by setting
        // DialogResult.
        e.Cancel = true;
      }
      else if (callbackField != null)
        callbackField(recordNoteField);
    }

    void WordWrapCheckBox_CheckedChanged(object sender, RoutedEventArgs e)
    {
      noteTextBox.TextWrapping = ((bool?)wordWrapCheckBox.IsChecked == true) ? System.Windows.TextWrapping.Wrap : System.Windows.TextWrapping.NoWrap;
    }
    #endregion
  }
}
