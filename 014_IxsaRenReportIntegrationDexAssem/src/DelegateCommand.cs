/*
 * Implements ICommand with delegates that take no parameter. Leaving out the can-execute test
 * makes the command always enabled. OnCanExecuteChanged raises the change event on the WPF UI
 * thread, either at once or queued through the dispatcher.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.ReportIntegration.DexAssembly
{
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
                throw new ArgumentNullException("executeMethod");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = null;
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            if (canExecuteMethod == null)
            {
                throw new ArgumentNullException("canExecuteMethod");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public bool CanExecute()
        {
            return ((this.canExecuteMethod == null) || this.canExecuteMethod.Invoke());
        }

        public void Execute()
        {
            this.executeMethod?.Invoke();
        }

        bool ICommand.CanExecute(object parameter)
        {
            // The command parameter is ignored by both ICommand members, so any binding parameter
            // has no effect.
            return this.CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            this.Execute();
        }

        public virtual void OnCanExecuteChanged()
        {
            // Application.Current must be non-null here. Dex.Load creates an Application when none
            // exists.
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // When called off the UI thread, the raise is queued, so listeners are notified
                // after this call returns.
                dispatcher.InvokeAsync(() => this.CanExecuteChanged?.Invoke(this, EventArgs.Empty));
            }
        }
    }
}
