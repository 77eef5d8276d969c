using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace IxsaRen.ReportIntegration.DexAssembly.Utility
{
    /// <summary>
    /// Keeps a busy state on screen for a minimum time: started when created, WaitUntilAsync
    /// returns once the given milliseconds have passed since then.
    /// </summary>
    public class Wait
    {
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public Task WaitUntilAsync(int milliseconds)
        {
            var remaining = milliseconds - stopwatch.ElapsedMilliseconds;
            return remaining > 0 ? Task.Delay(TimeSpan.FromMilliseconds(remaining)) : Task.CompletedTask;
        }
    }
}
