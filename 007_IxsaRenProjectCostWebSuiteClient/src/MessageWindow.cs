using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using IxsaRen.ProjectCost.WebSuite.Client.ChildWindows;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    /// <summary>
    /// This class provides a convenient interface into the message child window.
    /// </summary>
    public static class MessageWindow {
        /// <summary>
        /// Provides a convenience method to display a message.
        /// </summary>
        /// <param name="message">String. The message to display.</param>
        public static void Show(string message) {
            // Passing null for caption, icon, callback and items leaves those choices to
            // MessageChildWindow.
            var cw = new MessageChildWindow(message, null, null, null, null);
            cw.Show();
        }

        /// <summary>
        /// Provides a convenience method to display a message with caption text.
        /// </summary>
        /// <param name="message">String. The message to display.</param>
        /// <param name="caption">String. Sets the child window the caption text.</param>
        public static void Show(string message, string caption) {
            var cw = new MessageChildWindow(message, caption, null, null, null);
            cw.Show();
        }

        /// <summary>
        /// Provides a convenience method to display a message with caption text and an icon.
        /// </summary>
        /// <param name="message">String. The message to display.</param>
        /// <param name="caption">String. Sets the child window caption text.</param>
        /// <param name="iconSource">ImageSource. Sets the child window icon.</param>
        public static void Show(string message, string caption, ImageSource iconSource) {
            var cw = new MessageChildWindow(message, caption, iconSource, null, null);
            cw.Show();
        }

        /// <summary>
        /// Provides a convenience method to display a message and create specific buttons with accompanying return
        /// values.
        /// The MessageWindow button content values are the same as the return values.
        /// </summary>
        /// <param name="message">String. The message to display.</param>
        /// <param name="callback">Action. Action to be performed when the message window is closed.</param>
        /// <param name="items">MessageWindow items. The buttons to with labels to display in the message window.</param>
        public static void Show(string message, Action<object> callback, params MessageWindowItem[] items) {
            // With no caption or icon, only the message and the item buttons are passed on. The
            // callback gets the ReturnValue of whichever item was chosen.
            var cw = new MessageChildWindow(message, null, null, callback, items);
            cw.Show();
        }

        /// <summary>
        /// Provides a convenience method to display a message and create specific buttons with accompanying return
        /// values with a caption text.
        /// The MessageWindow button content values are the same as the return values.
        /// </summary>
        /// <param name="message">String. The message to display.</param>
        /// <param name="caption">String. Sets the message window caption text.</param>
        /// <param name="callback">Action. Action to be performed when the message window is closed.</param>
        /// <param name="items">MessageWindow items. The buttons to with labels to display in the message window.</param>
        public static void Show(string message, string caption, Action<object> callback, params MessageWindowItem[] items) {
            var cw = new MessageChildWindow(message, caption, null, callback, items);
            cw.Show();
        }

        /// <summary>
        /// Provides a convenience method to display a message and create specific buttons with accompanying return
        /// values with an icon.
        /// The MessageWindow button content values are the same as the return values.
        /// </summary>
        /// <param name="message">String. The message to display.</param>
        /// <param name="iconSource">ImageSource. Sets the message window icon.</param>
        /// <param name="callback">Action. Action to be performed when the message window is closed.</param>
        /// <param name="items">MessageWindow items. The buttons to with labels to display in the message window.</param>
        public static void Show(string message, ImageSource iconSource, Action<object> callback, params MessageWindowItem[] items) {
            var cw = new MessageChildWindow(message, null, iconSource, callback, items);
            cw.Show();
        }

        /// <summary>
        /// Provides a convenience method to display a message and create specific buttons with accompanying return
        /// values with a caption text and an icon.
        /// The MessageWindow button content values are the same as the return values.
        /// </summary>
        /// <param name="message">String. The message to display.</param>
        /// <param name="caption">String. Sets the message window caption text.</param>
        /// <param name="iconSource">ImageSource. Sets the message window icon.</param>
        /// <param name="callback">Action. Action to be performed when the message window is closed.</param>
        /// <param name="items">MessageWindow items. The buttons to with labels to display in the message window.</param>
        public static void Show(string message, string caption, ImageSource iconSource, Action<object> callback, params MessageWindowItem[] items) {
            // All the other overloads lead to this same constructor, with null for any argument
            // they leave out.
            var cw = new MessageChildWindow(message, caption, iconSource, callback, items);
            cw.Show();
        }

        /// <summary>
        /// Displays a message window with an error icon and caption and details of the error decribed by 'args'
        /// </summary>
        /// <param name="args">AsyncCompletedEventArgs parameter with a Response object named 'Result'</param>
        public static void ShowResponseErrorMessage(AsyncCompletedEventArgs args) {
            // A null args would only fail later inside reflection, so it is rejected here with a
            // clear exception.
            if (args == null) {
                throw new ArgumentNullException("args");
            }

            // Generated WCF event args are named after their operation, so for example
            // GetProjectsCompletedEventArgs becomes "GetProjects" in the caption.
            string errorType = args.GetType().Name.Replace("CompletedEventArgs", string.Empty);

            string errorMessage = "[UNKNOWN]";
            try {
                // GetProperty returns null when there is no Result member. The dereference below
                // then throws, and the catch turns that into a message.
                PropertyInfo pi = args.GetType().GetProperty("Result");
                // Only a Response, or a type derived from it, carries a Message. Any other Result
                // type gets a fixed text instead.
                if (pi.PropertyType == typeof(Response) || pi.PropertyType.IsSubclassOf(typeof(Response))) {
                    // A null Result makes r null, and r.Message throws into the catch below.
                    Response r = (pi.GetValue(args, null) as Response);
                    errorMessage = r.Message;
                } else {
                    errorMessage = "Not a Response object";
                }
            } catch {
                errorMessage = "Error reflecting args object";
            }

            var cw = new MessageChildWindow(errorMessage, string.Format("Error - {0}", errorType), Images.Alert, null, null);
            cw.Show();
        }
    }

    /// <summary>
    /// A helper class that allows the button and its return value to be passed to 
    /// <see cref="MessageWindow"/>
    /// </summary>
    public class MessageWindowItem {
        /// <summary>
        /// A plain text label serves as both the button content and the value given back to the
        /// callback.
        /// </summary>
        public MessageWindowItem(string buttonLabel)
            : this((object)buttonLabel, (object)buttonLabel) {
        }

        /// <summary>
        /// The caller supplies a ready-made Button. ButtonContent stays null so only one of the two
        /// is ever set.
        /// </summary>
        public MessageWindowItem(Button button, object returnValue) {
            if (button == null) {
                throw new ArgumentNullException("button");
            }

            Button = button;
            ButtonContent = null;
            ReturnValue = returnValue;
        }

        /// <summary>
        /// ReturnValue may be null; only the content is required.
        /// </summary>
        public MessageWindowItem(object buttonContent, object returnValue) {
            if (buttonContent == null) {
                throw new ArgumentNullException("buttonContent");
            }

            Button = null;
            ButtonContent = buttonContent;
            ReturnValue = returnValue;
        }

        public Button Button { get; private set; }
        public object ButtonContent { get; private set; }
        public object ReturnValue { get; private set; }
    }
}
