using System;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// UIElement
    /// </summary>
    public static class UIElementService
    {
        #region Fields

        /// <summary>
        /// The Attached Property.
        /// </summary>
        public static readonly DependencyProperty DoubleClickCommandProperty =
            DependencyProperty.RegisterAttached("DoubleClickCommand", typeof(DelegateCommand),
            typeof(UIElementService), new PropertyMetadata(OnDoubleClickCommandChanged));

        #endregion Fields

        #region Methods

        /// <summary>
        /// Gets the command to run when this control is double clicked
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <returns></returns>
        public static DelegateCommand GetDoubleClickCommand(DependencyObject dependencyObject)
        {
            // A null target is rejected here rather than failing inside GetValue.
            if (dependencyObject == null)
            {
                throw new ArgumentNullException("dependencyObject");
            }
            return (DelegateCommand)dependencyObject.GetValue(DoubleClickCommandProperty);
        }

        /// <summary>
        /// Sets the command to run when this control is double clicked
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <param name="delegateCommand"></param>
        public static void SetDoubleClickCommand(DependencyObject dependencyObject, DelegateCommand delegateCommand)
        {
            if (dependencyObject == null)
            {
                throw new ArgumentNullException("dependencyObject");
            }
            dependencyObject.SetValue(DoubleClickCommandProperty, delegateCommand);
        }

        /// <summary>
        /// On MouseLeftButtonDown, if it's a double click, executes the DelegateCommand
        /// </summary>
        /// <param name="sender">Control that was clicked</param>
        /// <param name="e">EventArguments</param>
        private static void DoubleClick_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var control = sender as UIElement;
            // Only the second click of a sequence runs the command. A third rapid click reports a
            // ClickCount of 3 and does nothing.
            if (control != null && e.ClickCount == 2)
            {
                // Get the DelegateCommand that is associated with the control's attached DoubleClickCommandProperty
                DelegateCommand dc = GetDoubleClickCommand(control);
                // A null command and a command whose CanExecute is false are both ignored
                // silently.
                if (dc?.CanExecute() == true)
                {
                    dc.Execute();
                }
            }
        }

        /// <summary>
        /// Called when the property on the control is changed
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnDoubleClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The old handler is removed before the new one is added, so changing commands never
            // attaches the handler twice. Setting the property to null detaches it completely. The
            // handler reads the current value when it runs, so switching from one command to
            // another needs no rewiring.
            var control = d as UIElement;

            if ((DelegateCommand)e.OldValue != null) // if old value is null we are setting it up for the first time
            {
                control.MouseLeftButtonDown -= DoubleClick_MouseLeftButtonDown;
            }

            if ((DelegateCommand)e.NewValue != null)
            {
                control.MouseLeftButtonDown += DoubleClick_MouseLeftButtonDown;
            }
        }

        #endregion Methods
    }
}
