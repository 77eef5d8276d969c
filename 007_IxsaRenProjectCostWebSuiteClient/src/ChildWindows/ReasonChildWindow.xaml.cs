/*
 * Asks for a reason code and note, then hands a ReasonCode to the callback on OK or null on
 * cancel. The view model is given OkAction and CancelAction so that its commands can reach the
 * window. GetReason creates a window, stores the callback and shows it.
 */
#region Using Directives

using System;

using IxsaRen.ProjectCost.WebSuite.DataContracts;

using System.Windows.Controls;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
  public partial class ReasonChildWindow : ChildWindow
  {
    #region Member Variables

    #region Other

    Action<ReasonCode> getReasonCallbackField;
    ReasonChildWindowViewModel reasonChildWindowViewModel;

    #endregion

    #endregion

    #region Constructors

    public ReasonChildWindow()
    {
      InitializeComponent();

      reasonChildWindowViewModel = new ReasonChildWindowViewModel(OkAction, CancelAction);

      DataContext = reasonChildWindowViewModel;
    }

    #endregion

    #region Methods

    #region Static

    public static void GetReason(Action<ReasonCode> getReasonCallback)
    {
      ReasonChildWindow reasonChildWindow = new ReasonChildWindow();
      reasonChildWindow.getReasonCallbackField = getReasonCallback;
      reasonChildWindow.Show();
    }
    #endregion

    #region Other

    void CancelAction()
    {
      if (getReasonCallbackField != null)
        getReasonCallbackField(null);

      // The callback runs before DialogResult is set, and setting DialogResult is what closes the
      // window.
      DialogResult = false;
    }

    void OkAction(ReasonCode reasonCode)
    {
      if (getReasonCallbackField != null)
        getReasonCallbackField(reasonCode);

      DialogResult = true;
    }
    #endregion

    #endregion
  }
}
