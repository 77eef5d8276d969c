/*
 * Carries a message-box request from a view model to a window. Each constructor validates its
 * strings and records in showType which MessageBox.Show overload to use. ShowMessage later calls
 * that overload on the owner's dispatcher and stores the pressed button in Result. The message,
 * and the caption whenever one is given, must contain non-whitespace text.
 */
using System;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    public class ShowMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Holds how many values were supplied, from 1 to 6, and picks the MessageBox.Show overload
        /// with that many extra arguments, so fields that were never set are never passed.
        /// </summary>
        private int showType;
        private string message;
        private string caption;
        private MessageBoxButton button;
        private MessageBoxImage image;
        private MessageBoxResult defaultResult;
        private MessageBoxOptions options;

        public ShowMessageEventArgs(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                // Empty or whitespace-only text also raises ArgumentNullException, not only null.
                throw new ArgumentNullException("message");
            }

            showType = 1;
            this.message = message;
        }

        public ShowMessageEventArgs(string message, string caption)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentNullException("message");
            }
            if (string.IsNullOrWhiteSpace(caption))
            {
                throw new ArgumentNullException("caption");
            }

            showType = 2;
            this.message = message;
            this.caption = caption;
        }

        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentNullException("message");
            }
            if (string.IsNullOrWhiteSpace(caption))
            {
                throw new ArgumentNullException("caption");
            }

            // Fields not given here (image, defaultResult, options) keep their enum defaults, but
            // overload 3 never reads them.
            showType = 3;
            this.message = message;
            this.caption = caption;
            this.button = button;
        }

        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentNullException("message");
            }
            if (string.IsNullOrWhiteSpace(caption))
            {
                throw new ArgumentNullException("caption");
            }

            showType = 4;
            this.message = message;
            this.caption = caption;
            this.button = button;
            this.image = image;
        }

        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentNullException("message");
            }
            if (string.IsNullOrWhiteSpace(caption))
            {
                throw new ArgumentNullException("caption");
            }

            showType = 5;
            this.message = message;
            this.caption = caption;
            this.button = button;
            this.image = image;
            this.defaultResult = defaultResult;
        }

        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentNullException("message");
            }
            if (string.IsNullOrWhiteSpace(caption))
            {
                throw new ArgumentNullException("caption");
            }

            showType = 6;
            this.message = message;
            this.caption = caption;
            this.button = button;
            this.image = image;
            this.defaultResult = defaultResult;
            this.options = options;
        }

        /// <summary>
        /// Stays at MessageBoxResult.None, the enum default, until ShowMessage has run.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        public void ShowMessage(Window owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            // The lambda captures owner and sets Result itself, so the result is stored by the
            // time Invoke returns.
            Action action = new Action(() =>
            {
                switch (showType)
                {
                    case 1:
                        Result = MessageBox.Show(owner, message);
                        return;
                    case 2:
                        Result = MessageBox.Show(owner, message, caption);
                        return;
                    case 3:
                        Result = MessageBox.Show(owner, message, caption, button);
                        return;
                    case 4:
                        Result = MessageBox.Show(owner, message, caption, button, image);
                        return;
                    case 5:
                        Result = MessageBox.Show(owner, message, caption, button, image, defaultResult);
                        return;
                    case 6:
                        Result = MessageBox.Show(owner, message, caption, button, image, defaultResult, options);
                        return;
                    default:
                        // Not reachable through the constructors, since each one sets a value from
                        // 1 to 6.
                        throw new InvalidOperationException("showType is invalid");
                }
            });
            // Dispatcher.Invoke runs the box on the owner's UI thread and blocks the caller until
            // it closes; from the UI thread itself it runs at once. Either way, the raiser can
            // read Result right after the event handler returns.
            owner.Dispatcher.Invoke(action);
        }
    }
}
