using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	/// <summary>
	/// This class allows delegating the commanding logic to methods passed as parameters,
	/// and enables a View to bind commands to objects that are not part of the element tree.
	/// </summary>
	/// <typeparam name="T">Type of the parameter passed when calling execute.</typeparam>
	[DebuggerStepThrough]
	internal class DelegateCommand<T> : ICommand
	{
		#region Attributes
		readonly Action<T> executeMethod = null;

		readonly Func<T, bool> canExecuteMethod = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor where Command logic will execute all the time.
		/// </summary>
		/// <param name="executeMethod">The logic to be called on execute.</param>
		public DelegateCommand(Action<T> executeMethod)
		{
			if (executeMethod == null)
				throw new ArgumentNullException("executeMethod");

			this.executeMethod = executeMethod;
		}

		/// <summary>
		/// Construct a DelegateCommand that knows how to execute and when the command should execute.
		/// </summary>
		/// <param name="executeMethod">The logic to be called on execute.</param>
		/// <param name="canExecuteMethod">The logic to determine when the command should execute.</param>
		public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
		{
			if (executeMethod == null)
				throw new ArgumentNullException("executeMethod");

			this.executeMethod = executeMethod;

			// executeMethod is already known to be non-null here, so this branch always runs and a
			// null canExecuteMethod always throws.
			if (canExecuteMethod != null || executeMethod != null)
			{
				if (canExecuteMethod == null)
				{
					throw new ArgumentNullException("canExecuteMethod");
				}

				this.canExecuteMethod = canExecuteMethod;
			}
		}
		#endregion

		#region Event Handlers
		public event EventHandler CanExecuteChanged;
		#endregion

		#region Functions
		/// <summary>
		/// Defines the method that determines whether the command can execute in its current state.
		/// </summary>
		/// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to a null reference</param>
		/// <returns></returns>
		bool ICommand.CanExecute(object parameter)
		{
			// A parameter of the wrong type, or null, is evaluated as default(T) instead of
			// throwing.
			if (parameter is T)
				return this.CanExecute((T)parameter);
			else
				return this.CanExecute(default(T));
		}

		/// <summary>
		/// Defines the method to be called when the command is invoked.
		/// </summary>
		/// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to a null reference</param>
		void ICommand.Execute(object parameter)
		{
			// This cast throws InvalidCastException for a parameter of the wrong type, and for
			// null when T is a value type.
			this.Execute((T)parameter);
		}

		/// <summary>
		/// Method to determine if the command can be executed.
		/// </summary>
		public bool CanExecute(T parameter)
		{
			return canExecuteMethod == null || canExecuteMethod(parameter) == true;
		}

		/// <summary>
		/// Execution of the command.
		/// </summary>
		public void Execute(T parameter)
		{
			if (executeMethod != null)
				executeMethod(parameter);
		}

		/// <summary>
		/// Raises the CanExecuteChaged event.
		/// </summary>
		public virtual void OnCanExecuteChanged()
		{
			var handler = CanExecuteChanged;

			if (handler != null)
			{
				// Handlers must run on the UI thread, so calls from other threads re-post
				// themselves through the dispatcher.
				var dispatcher = Application.Current.Dispatcher;

				if (dispatcher.CheckAccess() == true)
					handler(this, EventArgs.Empty);
				else
					dispatcher.BeginInvoke(new Action(OnCanExecuteChanged));
			}
		}
		#endregion
	}
}
