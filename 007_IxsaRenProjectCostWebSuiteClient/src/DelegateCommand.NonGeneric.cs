/*
 * Wraps a parameterless Action, and optionally a Func<bool> guard, as an ICommand. Bindings reach
 * the delegates through the explicit interface methods, and code can call CanExecute and Execute
 * directly. Any command parameter is ignored. Nothing here watches the guard, so callers must call
 * OnCanExecuteChanged themselves whenever its result may have changed.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    [DebuggerStepThrough]
    public class DelegateCommand : ICommand {
        private readonly Action executeMethod = null;
        private readonly Func<bool> canExecuteMethod = null;

        public DelegateCommand(Action executeMethod) {
            if (executeMethod == null) {
                throw new ArgumentNullException("executeMethod");
            }
            this.executeMethod = executeMethod;
            this.canExecuteMethod = null;
        }

        /// <summary>
        /// Both delegates are required here; use the one-argument constructor for a command that
        /// can always run.
        /// </summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod) {
            if (executeMethod == null) {
                throw new ArgumentNullException("executeMethod");
            }
            if (canExecuteMethod == null) {
                throw new ArgumentNullException("canExecuteMethod");
            }
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        #region ICommand Members
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// With no guard the result is true; with one, the guard runs on every query.
        /// </summary>
        public bool CanExecute() {
            return (canExecuteMethod == null) || canExecuteMethod();
        }

        public void Execute() {
            if (executeMethod != null) {
                executeMethod();
            }
        }

        bool ICommand.CanExecute(object parameter) {
            return this.CanExecute();
        }

        void ICommand.Execute(object parameter) {
            this.Execute();
        }

        /// <summary>
        /// Raises the event on the UI thread. Off that thread, the method queues itself through
        /// BeginInvoke and returns, and the queued call then raises the event. With no Deployment
        /// or dispatcher, the null-conditional comparison is false, so the event is raised on the
        /// current thread.
        /// </summary>
        public virtual void OnCanExecuteChanged() {
            Dispatcher threadingDispatcher = Deployment.Current?.Dispatcher;
            if (threadingDispatcher?.CheckAccess() == false) {
                threadingDispatcher.BeginInvoke(new Action(this.OnCanExecuteChanged));
            } else {
                if (CanExecuteChanged != null) {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion
    }
}
