/*
 * Shows an alert popup on this tab when the alert image is hovered or clicked, and closes it when
 * the mouse leaves, when focus moves anywhere in the root visual, or when the approval data
 * changes. The constructor hooks the mouse, focus and view-disposal handlers, but only outside
 * design mode. The view model comes in through the layout root's DataContextChanged, which then
 * calls Startup to watch the Approval object. Disposal of the Main view detaches the handlers the
 * constructor attached and drops the view model.
 */
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
  public partial class ApprovalTabItemControl : TabItemContentBase
  {
    private MainViewModel mainViewModel;

    public ApprovalTabItemControl()
    {
      InitializeComponent();

      if (!App.IsInDesignMode)
      {
        this.alertImage.MouseEnter += AlertImage_MouseEnter;
        this.alertImage.MouseLeave += AlertImage_MouseLeave;
        this.alertImage.MouseLeftButtonUp += AlertImage_MouseLeftButtonUp;
        this.layoutRoot.DataContextChanged += this.LayoutRoot_DataContextChanged;
        App.Current.ViewDisposed += this.App_ViewDisposed;
        App.Current.RootVisual.GotFocus += this.RootVisual_FocusChanged;
        App.Current.RootVisual.LostFocus += this.RootVisual_FocusChanged;
      }
    }

    /// <summary>
    /// Needs mainViewModel to be set first, so it is only reached from
    /// LayoutRoot_DataContextChanged after the assignment.
    /// </summary>
    public void Startup()
    {
      mainViewModel.Approval.PropertyChanged += MainViewModel_Approval_PropertyChanged;
    }

    private void AlertImage_MouseEnter(object sender, MouseEventArgs e)
    {
      this.alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
      this.alertPopupOpen.Begin();
    }

    private void AlertImage_MouseLeave(object sender, MouseEventArgs e)
    {
      this.alertPopupClose.Begin();
    }

    /// <summary>
    /// Click toggles the popup: it closes it if it is open, and otherwise rebinds the items and
    /// opens it, just as hovering does.
    /// </summary>
    private void AlertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if(this.alertPopup.IsOpen)
      {
        this.alertPopupClose.Begin();
      }
      else
      {
        this.alertPopupItems.Rebind(ItemsControl.ItemsSourceProperty);
        this.alertPopupOpen.Begin();
      }
    }

    /// <summary>
    /// Other views are ignored. App.Current and RootVisual keep handler references, so detaching
    /// here stops them reaching this control after the Main view is gone.
    /// </summary>
    private void App_ViewDisposed(object sender, ViewDisposedEventArgs e)
    {
      if (e.View == View.Main)
      {
        this.alertImage.MouseEnter -= AlertImage_MouseEnter;
        this.alertImage.MouseLeave -= AlertImage_MouseLeave;
        this.alertImage.MouseLeftButtonUp -= AlertImage_MouseLeftButtonUp;
        this.layoutRoot.DataContextChanged -= this.LayoutRoot_DataContextChanged;
        App.Current.ViewDisposed -= this.App_ViewDisposed;
        App.Current.RootVisual.GotFocus -= this.RootVisual_FocusChanged;
        App.Current.RootVisual.LostFocus -= this.RootVisual_FocusChanged;
        mainViewModel = null;
      }
    }

    /// <summary>
    /// A null or non-MainViewModel context is ignored, so the previous view model is kept.
    /// </summary>
    private void LayoutRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (e.NewValue is MainViewModel)
      {
        mainViewModel = e.NewValue as MainViewModel;
        Startup();
      }
    }

    /// <summary>
    /// Any property change, whatever its name, closes an open popup.
    /// </summary>
    private void MainViewModel_Approval_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if(this.alertPopup.IsOpen)
      {
        this.alertPopupClose.Begin();
      }
    }

    /// <summary>
    /// The same handler serves both GotFocus and LostFocus.
    /// </summary>
    private void RootVisual_FocusChanged(object sender, RoutedEventArgs e)
    {
      if(this.alertPopup.IsOpen)
      {
        this.alertPopupClose.Begin();
      }
    }
  }
}
