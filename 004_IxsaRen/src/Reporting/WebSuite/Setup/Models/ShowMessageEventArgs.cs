/*
 * Packages a MessageBox request so that a view model can raise it and a window can show it. Each
 * constructor stores only the arguments it takes and records which of six MessageBox.Show
 * overloads they match. ShowMessage later calls that overload on the owner window's dispatcher and
 * keeps the user's choice in Result. Every field except Result is readonly, so the request cannot
 * change after construction.
 */
using System;
using System.Windows;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    public class ShowMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Each constructor sets a value from 1 to 6, one per overload, so fields that a
        /// constructor did not set are never passed to MessageBox.Show.
        /// </summary>
        private readonly int showType;
        private readonly string message;
        private readonly string caption;
        private readonly MessageBoxButton button;
        private readonly MessageBoxImage image;
        private readonly MessageBoxResult defaultResult;
        private readonly MessageBoxOptions options;

        public ShowMessageEventArgs(string message)
        {
            // In every constructor, a null, empty or whitespace-only message throws
            // ArgumentNullException, and a caption is checked the same way wherever one is taken.
            if (string.IsNullOrWhiteSpace(message)) { throw new ArgumentNullException(nameof(message)); }

            this.showType = 1;
            this.message = message;
        }

        public ShowMessageEventArgs(string message, string caption)
        {
            if (string.IsNullOrWhiteSpace(message)) { throw new ArgumentNullException(nameof(message)); }
            if (string.IsNullOrWhiteSpace(caption)) { throw new ArgumentNullException(nameof(caption)); }

            this.showType = 2;
            this.message = message;
            this.caption = caption;
        }

        /// <summary>
        /// The button, image, default result and options arguments are enum values and are stored
        /// without validation.
        /// </summary>
        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button)
        {
            if (string.IsNullOrWhiteSpace(message)) { throw new ArgumentNullException(nameof(message)); }
            if (string.IsNullOrWhiteSpace(caption)) { throw new ArgumentNullException(nameof(caption)); }

            this.showType = 3;
            this.message = message;
            this.caption = caption;
            this.button = button;
        }

        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            if (string.IsNullOrWhiteSpace(message)) { throw new ArgumentNullException(nameof(message)); }
            if (string.IsNullOrWhiteSpace(caption)) { throw new ArgumentNullException(nameof(caption)); }

            this.showType = 4;
            this.message = message;
            this.caption = caption;
            this.button = button;
            this.image = image;
        }

        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            if (string.IsNullOrWhiteSpace(message)) { throw new ArgumentNullException(nameof(message)); }
            if (string.IsNullOrWhiteSpace(caption)) { throw new ArgumentNullException(nameof(caption)); }

            this.showType = 5;
            this.message = message;
            this.caption = caption;
            this.button = button;
            this.image = image;
            this.defaultResult = defaultResult;
        }

        public ShowMessageEventArgs(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            if (string.IsNullOrWhiteSpace(message)) { throw new ArgumentNullException(nameof(message)); }
            if (string.IsNullOrWhiteSpace(caption)) { throw new ArgumentNullException(nameof(caption)); }

            this.showType = 6;
            this.message = message;
            this.caption = caption;
            this.button = button;
            this.image = image;
            this.defaultResult = defaultResult;
            this.options = options;
        }

        /// <summary>
        /// Stays at the default MessageBoxResult.None until ShowMessage has run.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        /// <summary>
        /// owner must be non-null, and the message box is shown as modal to that window.
        /// </summary>
        public void ShowMessage(Window owner)
        {
            if (owner == null) { throw new ArgumentNullException(nameof(owner)); }

            Action executeShowMessage = () =>
            {
                // For example, the four-argument constructor sets showType 4, which selects
                // Show(owner, message, caption, button, image) and ignores defaultResult and
                // options.
                switch (this.showType)
                {
                    case 1:
                        this.Result = MessageBox.Show(owner, this.message);
                        break;
                    case 2:
                        this.Result = MessageBox.Show(owner, this.message, this.caption);
                        break;
                    case 3:
                        this.Result = MessageBox.Show(owner, this.message, this.caption, this.button);
                        break;
                    case 4:
                        this.Result = MessageBox.Show(owner, this.message, this.caption, this.button, this.image);
                        break;
                    case 5:
                        this.Result = MessageBox.Show(owner, this.message, this.caption, this.button, this.image, this.defaultResult);
                        break;
                    case 6:
                        this.Result = MessageBox.Show(owner, this.message, this.caption, this.button, this.image, this.defaultResult, this.options);
                        break;
                    default:
                        throw new InvalidOperationException("showType is invalid");
                }
            };

            // Dispatcher.Invoke runs the call synchronously on the owner's UI thread, so this
            // method may be called from any thread and Result is set by the time it returns. An
            // exception thrown inside the delegate reaches the caller.
            owner.Dispatcher.Invoke(executeShowMessage);
        }
    }
}
