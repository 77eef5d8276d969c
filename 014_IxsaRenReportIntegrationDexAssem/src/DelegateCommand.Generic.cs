/*
 * Implements ICommand with delegates that take a typed parameter. Execution and the can-execute
 * test are supplied by the caller; leaving the test out means the command is always enabled. The
 * ICommand members convert the untyped parameter to T, and OnCanExecuteChanged raises the change
 * event on the WPF UI thread.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    [DebuggerStepThrough]
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;

        private readonly Func<T, bool> canExecuteMethod;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<T> executeMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = null;
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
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

        public bool CanExecute(T parameter)
        {
            return ((this.canExecuteMethod == null) || this.canExecuteMethod.Invoke(parameter));
        }

        public void Execute(T parameter)
        {
            this.executeMethod?.Invoke(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            // A parameter that is null or of another type is tested as default(T). For example,
            // null with T = int is tested as 0.
            return (parameter is T) ? this.CanExecute((T)parameter) : this.CanExecute(default(T));
        }

        void ICommand.Execute(object parameter)
        {
            // The cast is direct, so a parameter of the wrong type throws InvalidCastException.
            // Null with a value-type T throws NullReferenceException.
            this.Execute((T)parameter);
        }

        public virtual void OnCanExecuteChanged()
        {
            // Requires a WPF Application to exist; Dex.Load creates one when needed.
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // Off the UI thread, the event is queued asynchronously, so handlers may run after
                // this method has returned.
                dispatcher.InvokeAsync(() => this.CanExecuteChanged?.Invoke(this, EventArgs.Empty));
            }
        }
    }
}
