/*
 * Holds one status message and raises PropertyChanged with the name Message on every assignment,
 * even when the new value equals the old one.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Views
{
    using System.ComponentModel;

    public class StatusUpdate : INotifyPropertyChanged
    {
        private string message;

        public event PropertyChangedEventHandler PropertyChanged;

        public StatusUpdate()
        {
        }

        public string Message
        {
            get => message;
            set
            {
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler unsubscribing on another
            // thread between the null check and the call cannot cause a null invocation.
            var ev = PropertyChanged;
            ev?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
