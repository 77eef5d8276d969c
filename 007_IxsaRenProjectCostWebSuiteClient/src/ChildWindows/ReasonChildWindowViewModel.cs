/*
 * View model for the reason dialog. It holds a reason code id and a note, and resolves the id to a
 * ReasonCode in one of two ways: by fetching all codes from App.Data and matching the id ignoring
 * case, or through the lookup. Every change to ReasonCodeId clears the resolved code, and each
 * Validate call raises OkCommand's CanExecuteChanged so the OK button follows isValid. OK passes a
 * new ReasonCode built from the current values to the ok action; Cancel calls the cancel action.
 */
#region Using Directives

using System;
using System.Linq;

using IxsaRen.ProjectCost.WebSuite.DataContracts;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
  public class ReasonChildWindowViewModel : Observable
  {
    #region Member Variables

    #region Error Messages

    protected static class DataErrorMessages
    {
      public const string InvalidReasonCodeId = "Invalid Reason Code";
      public const string ReasonNoteRequired = "Reason Note required";
    }

    #endregion

    #region Other

    Action cancelActionField;
    bool isBusyField;
    /// <summary>
    /// Written only by Validate and read by OkCommandCanExecute.
    /// </summary>
    bool isValid;
    Action<ReasonCode> okActionField;
    /// <summary>
    /// The resolved code. It stays null until a fetch or the lookup finds a match.
    /// </summary>
    ReasonCode reasonCodeField;
    string reasonCodeIdField = string.Empty;
    string reasonNoteField = string.Empty;

    #endregion

    #endregion

    #region Constructors

    public ReasonChildWindowViewModel(Action<ReasonCode> okAction, Action cancelAction)
    {
      this.cancelActionField = cancelAction;
      this.okActionField = okAction;

      CancelCommand = new DelegateCommand(CancelCommandExecute);
      LookupReasonCommand = new DelegateCommand(LookupReasonCommandExecute);
      OkCommand = new DelegateCommand(OkCommandExecute, OkCommandCanExecute);

      // The getter already returns empty here, so this assignment is a no-op. Validate does not
      // run, and isValid stays false.
      ReasonCodeId = string.Empty;
    }
    #endregion

    #region Properties

    public DelegateCommand CancelCommand { get; private set; }

    public bool IsBusy
    {
      get
      {
        return isBusyField;
      }
      set
      {
        if (value != IsBusy)
        {
          isBusyField = value;

          OnPropertyChanged("IsBusy", true);
        }
      }
    }

    public DelegateCommand LookupReasonCommand { get; private set; }

    public DelegateCommand OkCommand { get; private set; }

    public string ReasonCodeDescription
    {
      get
      {
        return reasonCodeField == null ? string.Empty : (reasonCodeField.ReasonCodeDescription ?? string.Empty);
      }
    }

    public string ReasonCodeId
    {
      get
      {
        // Once resolved, the code's own id is shown. For example, typing "abc" that matches "ABC"
        // displays "ABC".
        return reasonCodeField == null ? reasonCodeIdField : (reasonCodeField.ReasonCodeId ?? reasonCodeIdField);
      }
      set
      {
        if (value != ReasonCodeId)
        {
          reasonCodeIdField = value;
          // Clearing the resolved code before Validate makes a non-blank id invalid until the
          // fetch completes.
          reasonCodeField = null;

          Validate();

          // A blank id fetches nothing and clears the note.
          if (!string.IsNullOrWhiteSpace(value))
            GetReasonCode(value);
          else
          {
            ReasonNote = string.Empty;

            Validate();
          }

          OnPropertyChanged("ReasonCodeId", true);
          OnPropertyChanged("ReasonCodeDescription");
        }
      }
    }

    public string ReasonNote
    {
      get
      {
        return reasonNoteField;
      }
      set
      {
        if (value != ReasonNote)
        {
          reasonNoteField = value;

          OnPropertyChanged("ReasonNote");

          Validate();
        }
      }
    }

    #endregion

    #region Methods

    void CancelCommandExecute()
    {
      if (CancelCommand.CanExecute())
      {
        if (cancelActionField != null)
          cancelActionField();
      }
    }

    void GetReasonCode(string reasonCodeId)
    {
      Action<System.Collections.Generic.IEnumerable<ReasonCode>> fetchReasonCodesCallback = (System.Collections.Generic.IEnumerable<ReasonCode> reasonCodes) =>
      {
        // Busy is cleared whether the fetch succeeded or failed.
        IsBusy = false;

        // A null list means the fetch failed. The code stays unresolved, so the invalid-id error
        // set earlier remains.
        if (reasonCodes == null)
        {
          MessageWindow.Show("Error retrieving Reason Codes", "Error", Images.Alert);
        }
        else
        {
          // Matching uses the id captured when this fetch started, not the id current when the
          // result arrives.
          reasonCodeField = reasonCodes.FirstOrDefault(rc => rc.ReasonCodeId.Equals(reasonCodeId, StringComparison.OrdinalIgnoreCase));

          // A matched code's stored note replaces the typed note. With no match, Validate reports
          // an invalid id.
          if (reasonCodeField != null)
            ReasonNote = reasonCodeField.ReasonNote;

          OnPropertyChanged("ReasonCodeId");
          OnPropertyChanged("ReasonCodeDescription");
          OnPropertyChanged("ReasonNote");

          Validate();
        }
      };

      IsBusy = true;

      App.Data.GetReasonCodes(fetchReasonCodesCallback);
    }

    void LookupReasonCommandExecute()
    {
      if (LookupReasonCommand.CanExecute())
      {
        Action<ReasonCode> lookupReasonCodeCallback = (ReasonCode reasonCode) =>
        {
          if (reasonCode != null)
          {
            reasonCodeField = reasonCode;
            // A null lookup result leaves every value unchanged.
            ReasonNote = reasonCodeField.ReasonNote;

            OnPropertyChanged("ReasonCodeId");
            OnPropertyChanged("ReasonCodeDescription");

            Validate();
          }
        };

        Lookup.ReasonCode(ReasonCodeId, lookupReasonCodeCallback);
      }
    }

    bool OkCommandCanExecute()
    {
      return isValid;
    }

    void OkCommandExecute()
    {
      // Validity is checked again here, so execution does nothing while isValid is false.
      if (OkCommand.CanExecute())
      {
        if (okActionField != null)
          okActionField(new ReasonCode() { ReasonCodeId = ReasonCodeId, ReasonCodeDescription = ReasonCodeDescription, ReasonNote = ReasonNote });
      }
    }

    /// <summary>
    /// A blank id is invalid but carries no error. A non-blank but unresolved id gives an id error.
    /// A resolved code with a blank note gives a note error. Only a resolved code with a note is
    /// valid.
    /// </summary>
    void Validate()
    {
      isValid = false;

      RemoveErrors();

      if (!string.IsNullOrWhiteSpace(ReasonCodeId))
      {
        if (reasonCodeField != null)
        {
          if (string.IsNullOrWhiteSpace(ReasonNote))
            AddError("ReasonNote", DataErrorMessages.ReasonNoteRequired);
          else
            isValid = true;
        }
        else
          AddError("ReasonCodeId", DataErrorMessages.InvalidReasonCodeId);
      }

      OkCommand.OnCanExecuteChanged();
    }

    #endregion
  }
}
