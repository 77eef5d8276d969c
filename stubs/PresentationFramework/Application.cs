// Run-time stand-in for WPF's System.Windows.Application (PresentationFramework), which Mono lacks: the
// application object of the AppDomain. As in WPF, the first one made is Application.Current and a second one
// cannot be made. There is no message loop or markup reader here: nothing raises Startup or loads resources.
namespace System.Windows
{
    using System.Windows.Threading;

    public class Application : DispatcherObject
    {
        private static readonly object Sync = new object();
        private static Application current;

        public Application()
        {
            lock (Sync)
            {
                if (current != null)
                {
                    throw new InvalidOperationException("Cannot create more than one System.Windows.Application instance in the same AppDomain.");
                }

                current = this;
            }
        }

        public static Application Current
        {
            get { return current; }
        }
    }
}
