using System;
using System.Windows.Browser;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Intergrates with HTML wrapper so we can run some clean-up code before the browser window closes.
    /// </summary>
    [ScriptableType]
    public class ShutdownManager
    {
        /// <summary>Fires when the ShutdownManager's Shutdown method is called.</summary>
        public event EventHandler<ShutdownEventArgs> ShuttingDown;

        /// <summary>
        /// Does a clean shutdown if possible.
        /// </summary>
        /// <returns>Returns a shutdown result.</returns>
        [ScriptableMember]
        public ShutdownResult Shutdown()
        {
            // Handlers set Cancel and Message on the shared args, and the result is read only
            // after every subscriber has run.
            ShutdownEventArgs e = new ShutdownEventArgs();
            this.OnShuttingDown(e);

            if (e.Cancel)
            {
                // With no subscribers Cancel stays false, so the browser is always allowed to
                // close.
                return new ShutdownResult(e.Message);
            }

            return new ShutdownResult();
        }

        public void OnShuttingDown(ShutdownEventArgs e)
        {
            this.ShuttingDown?.Invoke(this, e);
        }
    }
}
