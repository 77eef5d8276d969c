/*
 * Tracks failed log-on attempts for an IP address and derives a lockout end that doubles with each
 * further failure.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using System.Net;

    public class FailedLogOnAttempt
    {
        public IPAddress IPAddress { get; set; }
        public DateTime LastAttempt { get; set; }
        public Int32 NumberOfAttempts { get; set; }
        public DateTime LockedOutUntil 
        {
            get
            {
                // Three attempts lock out for 2^3 = 8 seconds after LastAttempt; ten attempts give
                // 1024 seconds.
                return this.LastAttempt.AddSeconds(Math.Pow(2, this.NumberOfAttempts));
            }
        }
    }
}
