// Run-time stand-in for WPF's System.Windows.MessageBox (PresentationFramework), which Mono lacks. A headless
// host has no one to answer, so the message goes to the error output and the answer is None, as when a message
// box is closed without a choice.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    public enum MessageBoxImage
    {
        None = 0,
        Hand = 16,
        Stop = 16,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, string.Empty);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            Console.Error.WriteLine(string.IsNullOrEmpty(caption) ? messageBoxText : caption + ": " + messageBoxText);
            return MessageBoxResult.None;
        }
    }
}
