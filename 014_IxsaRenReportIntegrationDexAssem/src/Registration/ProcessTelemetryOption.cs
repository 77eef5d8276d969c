/*
 * Tracks the telemetry choice: not yet set, declined, accepted, or done.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.Registration
{
    internal enum ProcessTelemetryOption
    {
        #region Public Fields

        NotSet = 0,
        No = 1,
        Yes = 2,
        Done = 3

        #endregion Public Fields
    }
}
