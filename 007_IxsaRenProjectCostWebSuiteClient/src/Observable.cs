namespace IxsaRen.ProjectCost.WebSuite.Client
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Encapsulates the INotifyPropertyChanged and INotifyDataErrorInfo interfaces
    ///     to provide a common base for the SDK Model classes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public abstract class Observable : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// This dictionary contains all of the current errors keyed off of
        ///     the name of the property that they are associated with.
        /// </summary>
        private Dictionary<string, List<string>> errors;

        /// <summary>
        /// Event is fired anytime a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event is fired anytime the errors have changed or been removed.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// A list of all current errors and their associated properties.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> AllErrors
        {
            get
            {
                List<KeyValuePair<string, string>> allErrors = new List<KeyValuePair<string, string>>();
                if (errors == null)
                {
                    return allErrors;
                }

                foreach (string property in errors.Keys)
                {
                    foreach (string error in errors[property])
                    {
                        allErrors.Add(new KeyValuePair<string, string>(property, error));
                    }
                }

                return allErrors;
            }
        }

        /// <summary>
        /// Specifies whether or not this class has any current errors.
        /// </summary>
        public virtual bool HasErrors
        {
            get
            {
                return errors?.Count > 0;
            }
        }

        /// <summary>
        /// Gets all of the errors for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>A IEnumerable containing errors for the specified property.</returns>
        public virtual System.Collections.IEnumerable GetErrors(string propertyName)
        {
            string propertyKey = propertyName ?? string.Empty;

            if (errors?.ContainsKey(propertyKey) ?? false)
            {
                // This is the stored list itself, so later additions and removals show through it.
                return errors[propertyKey];
            }

            return null;
        }

        /// <summary>
        /// Adds an error message for the specified property.
        /// </summary>
        /// <param name="propertyName">The property to add the error to.</param>
        /// <param name="errorValue">The error message.</param>
        protected void AddError(string propertyName, string errorValue)
        {
            if (string.IsNullOrWhiteSpace(errorValue))
            {
                throw new ArgumentOutOfRangeException("errorValue"); 
            }

            string propertyKey = propertyName ?? string.Empty;

            if (errors == null)
            {
                errors = new Dictionary<string, List<string>>();
            }

            if (!errors.ContainsKey(propertyKey))
            {
                errors[propertyKey] = new List<string>();
            }

            // Duplicate messages are ignored, and ErrorsChanged is raised only when the list
            // actually grows.
            if (!errors[propertyKey].Contains(errorValue))
            {
                errors[propertyKey].Add(errorValue);
                // The notice carries the caller's name, so a null name is reported as null while
                // the message is stored under the empty key.
                OnErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Raises the ErrorsChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            // HasErrors has no backing field, so its change is announced with every ErrorsChanged.
            OnPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Raises the PropertyChanged event. If we are currently on a
        /// different Thread than the Dispatcher calling property changed
        /// will be done by calling Dispatcher.BeginInvoke.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // A null name becomes the empty string, which bound screens read as "all properties
            // changed".
            OnPropertyChanged(propertyName ?? string.Empty, false);
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="forceUseDispatcher">
        /// When set to true the OnPropertyChanged will be
        /// executed through a Dispatcher.BeginInvoke call even if called from
        /// the Thread that owns the Dispatcher.
        /// </param>
        protected void OnPropertyChanged(string propertyName, bool forceUseDispatcher)
        {
            // Off the UI thread, or when forced, the event is queued and is raised later, not
            // before this method returns.
            if (Deployment.Current.Dispatcher.CheckAccess() && !forceUseDispatcher)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => 
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                });
            }
        }

        /// <summary>
        /// Removes the specified error message from the provided property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="errorValue">The error message.</param>
        protected void RemoveError(string propertyName, string errorValue)
        {
            string propertyKey = propertyName ?? string.Empty;
            string errorKey = errorValue ?? string.Empty;

            // A null or whitespace errorValue removes every error recorded for the property, not
            // just one message.
            if ((errors?.ContainsKey(propertyKey) ?? false) && string.IsNullOrWhiteSpace(errorKey))
            {
                errors.Remove(propertyKey);
                OnErrorsChanged(propertyName);
            }
            else if ((errors?.ContainsKey(propertyKey) ?? false) && errors[propertyKey].Contains(errorKey))
            {
                errors[propertyKey].Remove(errorKey);
                // Empty lists are dropped so that HasErrors, which counts keys, stays true only
                // while some property still has at least one message.
                if (errors[propertyKey].Count == 0)
                {
                    errors.Remove(propertyKey);
                }

                OnErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Removes all of the current errors.
        /// </summary>
        protected void RemoveErrors()
        {
            if (errors != null)
            {
                foreach (var error in errors)
                {
                    // Each list is emptied before its notice so handlers calling GetErrors see no
                    // messages, while HasErrors stays true until the dictionary is cleared after
                    // the loop.
                    error.Value.Clear();
                    OnErrorsChanged(error.Key);

                    // Errors stored under the empty key are also announced with null, so listeners
                    // for object-level errors receive them either way.
                    if (string.IsNullOrWhiteSpace(error.Key))
                    {
                        OnErrorsChanged(null);
                    }
                }

                if (errors.Count > 0)
                {
                    errors.Clear();
                    OnPropertyChanged("HasErrors");
                }
            }
        }
    }
}
