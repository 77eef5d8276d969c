/*
 * Shows a message with an optional icon and a row of buttons, and reports which button was pressed
 * by passing that button's return value to a callback. The constructor builds each button from its
 * item: a supplied Button is reused, otherwise one is made from the item's content. It records
 * each button's return value in a dictionary that the shared click handler reads. The message text
 * can be copied with Ctrl+C, the copy menu item or a double-click. OnClosed detaches the handlers
 * and drops the callback and the dictionary.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
  public partial class MessageChildWindow : ChildWindow
  {
    #region Member Variables

    #region Other

    /// <summary>
    /// Called with the pressed button's return value just before the window closes. It is null
    /// after OnClosed.
    /// </summary>
    Action<object> callbackField;
    /// <summary>
    /// Keyed by button. Adding the same Button instance twice throws, because Dictionary rejects
    /// duplicate keys.
    /// </summary>
    Dictionary<Button, object> buttonObjects;

    #endregion

    #endregion

    #region Constructors

    internal MessageChildWindow(string message, string caption, ImageSource iconSource, Action<object> callback, params MessageWindowItem[] items)
    {
      InitializeComponent();

      buttonObjects = new Dictionary<Button, object>();

      // A message that is null, empty or only whitespace throws before any button is built.
      if (string.IsNullOrWhiteSpace(message))
        throw new ArgumentNullException("message");

      if (iconSource != null)
        iconImage.Source = iconSource;
      else
        iconImage.Visibility = Visibility.Collapsed;

      if (string.IsNullOrWhiteSpace(caption))
        Title = " ";
      else
        Title = caption;

      List<Button> buttons = new List<Button>();

      // With no items, or a null array, a single OK button is made and its return value is null.
      if ((items != null) && (items.Count() > 0))
      {
        foreach (var item in items)
        {
          // A supplied Button keeps its own appearance and only gets the shared click handler.
          if (item.Button != null)
          {
            item.Button.Click += new RoutedEventHandler(Button_Click);

            buttons.Add(item.Button);

            buttonObjects.Add(item.Button, item.ReturnValue);
          }
          else
          {
            // create button

            Button button = new Button();
            button.Click += new RoutedEventHandler(Button_Click);
            button.Content = item.ButtonContent;
            button.Height = 24;
            button.Margin = new Thickness(3, 0, 3, 0);
            button.MinWidth = 60;
            button.Padding = new Thickness(10, 0, 10, 0);

            buttons.Add(button);

            buttonObjects.Add(button, item.ReturnValue);
          }
        }
      }
      else
      {
        // create default OK button

        Button button = new Button();
        button.Click += new RoutedEventHandler(Button_Click);
        button.Content = "OK";
        button.Height = 24;
        button.Margin = new Thickness(3, 0, 3, 0);
        button.MinWidth = 60;
        button.Padding = new Thickness(10, 0, 10, 0);

        buttons.Add(button);

        buttonObjects.Add(button, null);
      }

      callbackField = callback;

      messageTextBlock.Text = message;
      // Buttons appear in the order the items were given.
      buttonItemsControl.ItemsSource = buttons;

      KeyDown += new KeyEventHandler(ChildWindow_KeyDown);
      copyMenuItem.Click += new RoutedEventHandler(CopyMenuItem_Click);
      messageTextBlock.MouseLeftButtonDown += new MouseButtonEventHandler(MessageTextBlock_MouseLeftButtonDown);
      messageTextBlock.SizeChanged += new SizeChangedEventHandler(MessageTextBlock_SizeChanged);
    }
    #endregion

    #region Methods

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);

      // Removing through a new delegate instance works because delegates compare equal by target
      // and method.
      KeyDown -= new KeyEventHandler(ChildWindow_KeyDown);
      copyMenuItem.Click -= new RoutedEventHandler(CopyMenuItem_Click);
      messageTextBlock.MouseLeftButtonDown -= new MouseButtonEventHandler(MessageTextBlock_MouseLeftButtonDown);
      messageTextBlock.SizeChanged -= new SizeChangedEventHandler(MessageTextBlock_SizeChanged);

      // A click arriving after close skips the callback, because callbackField is checked before
      // buttonObjects is used.
      callbackField = null;
      buttonObjects = null;
    }

    void Button_Click(object sender, RoutedEventArgs e)
    {
      // A sender missing from the map yields the default pair, so the callback then receives null.
      if (callbackField != null)
        callbackField(buttonObjects.FirstOrDefault(bo => bo.Key.Equals(sender)).Value);

      // Every button closes the window the same way; the returned value is the only thing that
      // tells them apart.
      DialogResult = true;
    }

    void ChildWindow_KeyDown(object sender, KeyEventArgs e)
    {
      // Only the Control bit is tested, so Ctrl+Shift+C also copies.
      if ((e.Key == Key.C) && ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
      {
        try
        {
          // If clipboard access is refused, the SecurityException skips the beep and is ignored,
          // so nothing is copied.
          Clipboard.SetText(messageTextBlock.Text);

          App.Beep();
        }
        catch (System.Security.SecurityException)
        {
          ;
        }
      }
    }

    void CopyMenuItem_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        Clipboard.SetText(messageTextBlock.Text);

        App.Beep();
      }
      catch (System.Security.SecurityException)
      {
        ;
      }
    }

    void MessageTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Only a double-click copies the text.
      if (e.ClickCount == 2)
      {
        try
        {
          Clipboard.SetText(messageTextBlock.Text);

          App.Beep();
        }
        catch (System.Security.SecurityException)
        {
          ;
        }
      }
    }

    void MessageTextBlock_SizeChanged(object sender, EventArgs e)
    {
      // Text under 50 pixels tall is centred and taller text is left-aligned. For example, text 40
      // high is centred and text 80 high is left-aligned.
      messageTextBlock.TextAlignment = messageTextBlock.ActualHeight < 50 ? TextAlignment.Center : TextAlignment.Left;
    }
    #endregion
  }
}
