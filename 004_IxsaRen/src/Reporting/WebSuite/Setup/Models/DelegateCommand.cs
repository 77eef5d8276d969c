/*
 * Adapts parameterless delegates to the WPF ICommand interface. The command parameter is ignored,
 * and CanExecute is true whenever no predicate was given. Nothing hooks CanExecuteChanged to
 * CommandManager, so it fires only when OnCanExecuteChanged is called. Owners must call
 * OnCanExecuteChanged after any state the predicate reads has changed.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    /// <summary>
    /// The debugger steps over these members instead of into them.
    /// </summary>
    [DebuggerStepThrough]
    public class DelegateCommand : ICommand
    {
        private readonly Action executeMethod;
        private readonly Func<bool> canExecuteMethod;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action executeMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException(nameof(executeMethod));
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = null;
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException(nameof(executeMethod));
            }

            if (canExecuteMethod == null)
            {
                throw new ArgumentNullException(nameof(canExecuteMethod));
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        bool ICommand.CanExecute(object parameter) => CanExecute();

        void ICommand.Execute(object parameter) => Execute();

        public bool CanExecute()
        {
            return (this.canExecuteMethod == null || this.canExecuteMethod());
        }

        public void Execute()
        {
            this.executeMethod?.Invoke();
        }

        public virtual void OnCanExecuteChanged()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            var eventHandler = this.CanExecuteChanged;
            if (eventHandler != null)
            {
                // On the UI thread, handlers run at once. From any other thread they are queued
                // with BeginInvoke and run later, so this call does not wait for them.
                // Application.Current must be non-null here.
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    eventHandler(this, EventArgs.Empty);
                }
                else
                {
                    Action executeEventHandler = () => eventHandler(this, EventArgs.Empty);
                    Application.Current.Dispatcher.BeginInvoke(executeEventHandler);
                }
            }
        }
    }
}
