using System.Windows;
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Service client preconfigured with the binding and address of the hosting site.
    /// </summary>
    public class ProjectCostServiceClient : ProjectCostService.ProjectCostServiceClient
    {
        /// <summary>
        /// Binding and address are built fresh on each construction, so the scheme and location of
        /// the hosting page at that moment decide where calls go.
        /// </summary>
        public ProjectCostServiceClient()
            : base(Binding, Address)
        {
        }

        public static bool IsSecureConnection
        {
            get { return System.Windows.Application.Current.Host.Source.Scheme.Equals("https", System.StringComparison.OrdinalIgnoreCase); }
        }

        private static System.ServiceModel.EndpointAddress Address
        {
            get
            {
                System.ServiceModel.EndpointAddress address = null;
                // The relative URI climbs one level from the XAP location, so the service file is
                // expected in the folder above the one that served the client package.
                address = new System.ServiceModel.EndpointAddress(new System.Uri(System.Windows.Application.Current.Host.Source, new System.Uri("../ProjectCostService.svc", System.UriKind.Relative)));
                return address;
            }
        }

        private static System.ServiceModel.BasicHttpBinding Binding
        {
            get
            {
                // Transport security is chosen only when the page was loaded over https, which
                // keeps the binding scheme matching the address scheme derived from the same
                // source.
                System.ServiceModel.BasicHttpBinding binding = new System.ServiceModel.BasicHttpBinding(IsSecureConnection ? System.ServiceModel.BasicHttpSecurityMode.Transport : System.ServiceModel.BasicHttpSecurityMode.None);
                // Both limits sit at int.MaxValue so large responses are never rejected for size;
                // the two values must stay equal or buffered transfers fail.
                binding.MaxBufferSize = int.MaxValue;
                binding.MaxReceivedMessageSize = 2147483647;
                // All four timeouts are ten minutes, which lets long-running server calls
                // complete.
                binding.CloseTimeout = new System.TimeSpan(0, 10, 0);
                binding.OpenTimeout = new System.TimeSpan(0, 10, 0);
                binding.ReceiveTimeout = new System.TimeSpan(0, 10, 0);
                binding.SendTimeout = new System.TimeSpan(0, 10, 0);
                return binding;
            }        
        }

        /// <summary>
        /// Checks the Cancelled and Error properties of the event args.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>Returns true if the call was not cancelled and there are no errors (Error property is null), otherwise false.</returns>
        public static bool CheckErrors(System.ComponentModel.AsyncCompletedEventArgs args)
        {
            if (args == null)
                throw new System.ArgumentNullException("args");

            // Strips the generated suffix so the message names the operation, e.g.
            // "GetCompaniesCompletedEventArgs" becomes "GetCompanies".
            string callPrefix = args.GetType().Name.Replace("CompletedEventArgs", string.Empty);

            // Check for the cancellation flag, and bail if it's set
            if (args.Cancelled)
            {
                IxsaRen.ProjectCost.WebSuite.Client.MessageWindow.Show(string.Format("{0} : Cancelled", callPrefix), "Service Call Cancelled", Images.Alert);
                return false;
            }

            // Similarly, check the Error property for null.
            if (args.Error != null)
            {
                IxsaRen.ProjectCost.WebSuite.Client.MessageWindow.Show(string.Format("{0} : {1}\r\n{2}", callPrefix, args.Error.GetType().Name, args.Error.Message), "Service Call Error", Images.Alert);
                return false;
            }

            return true;
        }
    }
}
