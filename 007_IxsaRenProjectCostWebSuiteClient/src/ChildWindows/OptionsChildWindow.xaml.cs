/*
 * Opens a modal options dialog that its view model closes through the DialogResult action passed
 * to it; the caller's callback runs once the window has closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
  public partial class OptionsChildWindow : ChildWindow
  {
    Action callbackField;
    private readonly OptionsChildWindowViewModel optionsChildWindowViewModel;

    private OptionsChildWindow()
    {
      this.InitializeComponent();

      Action<bool> onClosedAction = dialogResult => { this.DialogResult = dialogResult; };
      this.optionsChildWindowViewModel = new OptionsChildWindowViewModel(onClosedAction);
      this.DataContext = this.optionsChildWindowViewModel;
    }

    public static void Show(Action callback)
    {
      var optionsChildWindow = new OptionsChildWindow { callbackField = callback };
      optionsChildWindow.Show();
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
      // The callback receives no dialog result, so the caller cannot tell confirm from cancel.
      if (this.callbackField != null)
      { this.callbackField(); }
    }
  }
}
