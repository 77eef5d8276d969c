using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Command that forwards Execute and CanExecute to delegates. With no can-execute delegate,
    /// CanExecute is always true.
    /// </summary>
    [DebuggerStepThrough]
    public class DelegateCommand<T> : ICommand
    {
        #region Private Members

        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        #endregion

        /// <summary>
        /// Initializes a new instance of the DelegateCommand class.
        /// </summary>
        /// <param name="executeMethod">The execute method.</param>
        /// <exception cref="ArgumentNullException">executeMethod is null.</exception>
        public DelegateCommand(Action<T> executeMethod)
        {
            // A command with nothing to run is refused at construction, so Execute never has to
            // handle a missing action.
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = null;
        }

        /// <summary>
        /// Initializes a new instance of the DelegateCommand class.
        /// </summary>
        /// <param name="executeMethod">The execute method.</param>
        /// <param name="canExecuteMethod">The can execute method.</param>
        /// <exception cref="ArgumentNullException">executeMethod or canExecuteMethod are null.</exception>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            // This overload demands both delegates; the single-argument constructor is the one
            // that leaves the check out.
            if (canExecuteMethod == null)
            {
                throw new ArgumentNullException("canExecuteMethod");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Raised when OnCanExecuteChanged is called.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Returns whether the command can execute or not.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        /// <returns>True or false.</returns>
        public bool CanExecute(T parameter)
        {
            return this.canExecuteMethod == null || this.canExecuteMethod(parameter);
        }

        /// <summary>
        /// Executes the command with the provided parameter by invoking the execute action.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        public void Execute(T parameter)
        {
            if (this.executeMethod != null)
            {
                this.executeMethod(parameter);
            }
        }

        #region ICommand Members

        /// <summary>
        /// Returns whether the command can execute or not.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        /// <returns>True or false.</returns>
        bool ICommand.CanExecute(object parameter)
        {
            // A parameter of another type, or null, is judged as default(T) rather than throwing,
            // because bindings may query before the parameter is set.
            if (parameter is T)
            {
                return this.CanExecute((T)parameter);
            }

            return this.CanExecute(default(T));
        }

        /// <summary>
        /// Executes the command with the provided parameter by invoking the execute action.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        void ICommand.Execute(object parameter)
        {
            // Unlike CanExecute, this cast is unguarded, so a parameter that is not a T throws
            // InvalidCastException here.
            this.Execute((T)parameter);
        }

        /// <summary>
        /// Raises the CanExecuteChanged event.
        /// </summary>
        public virtual void OnCanExecuteChanged()
        {
            // CanExecuteChanged handlers usually touch UI elements, so the event is marshalled to
            // the UI thread when raised from a background thread.
            Dispatcher dispatcher = Deployment.Current?.Dispatcher;

            // With no dispatcher available the comparison is not false, so the event is raised on
            // the calling thread.
            if (dispatcher?.CheckAccess() == false)
            {
                dispatcher.BeginInvoke(new Action(this.OnCanExecuteChanged));
            }
            else
            {
                this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
