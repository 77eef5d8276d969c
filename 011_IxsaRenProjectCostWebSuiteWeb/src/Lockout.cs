/*
 * Tracks failed logins per client IP address in ASP.NET application state so that repeated wrong
 * passwords lock that address out for a growing time. IncorrectPassword and CorrectPassword first
 * purge records older than the configured window. Then, when lockout features are enabled, they
 * add to or remove the address's record; LockedOut only reads it. GetRecord, SaveRecord,
 * DeleteRecord and CleanUp are the only code that touches the shared list, each holds one static
 * lock, and each needs HttpContext.Current to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public class FailedLoginAttempt
    {
        public FailedLoginAttempt()
        {
        }

        public IPAddress IPAddress
        {
            get;
            set;
        }

        public DateTime LastAttempt
        {
            get;
            set;
        }

        public int NumberOfAttempts
        {
            get;
            set;
        }

        /// <summary>
        /// The lockout length doubles with each failure: 2^N seconds after the last attempt, so 4
        /// attempts give 16 seconds and 5 give 32.
        /// </summary>
        public DateTime LockedOutUntil
        {
            get
            {
                return LastAttempt.AddSeconds(Math.Pow(2, NumberOfAttempts));
            }
        }
    }

    public static class Lockout
    {
        /// <summary>
        /// Application-state key under which the whole List of records is stored; the key is absent
        /// when no records remain.
        /// </summary>
        private const string FailedLoginAttemptsKey = "FailedLoginAttempts";

        /// <summary>
        /// One lock for every request, because application state is shared process-wide and
        /// List&lt;T&gt; itself is not thread-safe.
        /// </summary>
        private static readonly object SyncRoot = new object();

        internal static void IncorrectPassword(string internetAddress)
        {
            // Purging runs even when lockout features are off, so records left from when they were
            // on still expire.
            CleanUp(DataAccess.AppSettings.LockoutWindowMinutes);

            if (!DataAccess.AppSettings.LockoutFeaturesEnabled)
            {
                return;
            }

            // IPAddress.Parse throws FormatException for text that is not an address, so the
            // caller must pass a valid one.
            FailedLoginAttempt failedAttempt = GetRecord(IPAddress.Parse(internetAddress));

            if (failedAttempt == null)
            {
                failedAttempt = new FailedLoginAttempt();
                failedAttempt.IPAddress = IPAddress.Parse(internetAddress);
                // The new record is stored before its count is set; because the list holds the
                // same object, the increment below still updates the stored record, starting it at
                // 1.
                SaveRecord(failedAttempt);
            }

            failedAttempt.NumberOfAttempts++;
            // LastAttempt feeds both LockedOutUntil and the window purge in CleanUp.
            failedAttempt.LastAttempt = DateTime.Now;
        }

        internal static void CorrectPassword(string internetAddress)
        {
            CleanUp(DataAccess.AppSettings.LockoutWindowMinutes);

            if (!DataAccess.AppSettings.LockoutFeaturesEnabled)
            {
                return;
            }

            FailedLoginAttempt failedAttempt = GetRecord(IPAddress.Parse(internetAddress));

            if (failedAttempt != null)
            {
                // A successful login clears the address's history, so its next failure starts
                // counting from 1 again.
                DeleteRecord(failedAttempt);
            }
        }

        /// <summary>
        /// Returns true only after more than 3 recorded failures and while the doubling delay has
        /// not run out; e.g. a 4th failure at 10:00:00 locks until 10:00:16. The ?. operators make
        /// a missing record compare as false.
        /// </summary>
        internal static Boolean LockedOut(string internetAddress)
        {
            FailedLoginAttempt failedAttempt = GetRecord(IPAddress.Parse(internetAddress));

            if (failedAttempt?.NumberOfAttempts > 3 && failedAttempt?.LockedOutUntil > DateTime.Now)
            {
                return true;
            }

            return false;
        }

        private static FailedLoginAttempt GetRecord(IPAddress internetAddress)
        {
            lock (SyncRoot)
            {
                var httpApplicationState = HttpContext.Current.Application;
                var failedAttempts = httpApplicationState[FailedLoginAttemptsKey] as List<FailedLoginAttempt>;

                /* return null if there are no failed login attempts */
                if (failedAttempts == null)
                {
                    return null;
                }

                // IPAddress.Equals compares address values, so a fresh Parse of the same text
                // finds the record.
                var matchingAttempt = failedAttempts.FirstOrDefault(fa => fa.IPAddress.Equals(internetAddress));

                return matchingAttempt;
            }
        }

        private static void SaveRecord(FailedLoginAttempt failedLoginAttempt)
        {
            lock (SyncRoot)
            {
                var httpApplicationState = HttpContext.Current.Application;
                var failedAttempts = httpApplicationState[FailedLoginAttemptsKey] as List<FailedLoginAttempt>;

                // The first failure creates the list; writing it back under the key is what stores
                // it.
                if (failedAttempts == null)
                {
                    failedAttempts = new List<FailedLoginAttempt>();
                }

                failedAttempts.Add(failedLoginAttempt);

                httpApplicationState[FailedLoginAttemptsKey] = failedAttempts;
            }
        }

        private static void DeleteRecord(FailedLoginAttempt failedLoginAttempt)
        {
            lock (SyncRoot)
            {
                var httpApplicationState = HttpContext.Current.Application;
                var failedAttempts = httpApplicationState[FailedLoginAttemptsKey] as List<FailedLoginAttempt>;

                if (failedAttempts != null)
                {
                    for (var i = 0; i < failedAttempts.Count; i++)
                    {
                        if (failedAttempts[i].IPAddress.Equals(failedLoginAttempt.IPAddress))
                        {
                            failedAttempts.RemoveAt(i);
                        }
                    }

                    // An emptied list is removed rather than kept, so GetRecord sees null again.
                    if (failedAttempts.Count > 0)
                    {
                        httpApplicationState[FailedLoginAttemptsKey] = failedAttempts;
                    }
                    else
                    {
                        httpApplicationState.Remove(FailedLoginAttemptsKey);
                    }
                }
            }
        }

        private static void CleanUp(int minutes)
        {
            lock (SyncRoot)
            {
                var httpApplicationState = HttpContext.Current.Application;
                var failedAttempts = httpApplicationState[FailedLoginAttemptsKey] as List<FailedLoginAttempt>;

                if (failedAttempts != null)
                {
                    // Drops records whose last attempt is older than the window; with a 15-minute
                    // window, a record last touched at 10:00 goes once the time passes 10:15.
                    failedAttempts.RemoveAll(fa => fa.LastAttempt.AddMinutes(minutes) < DateTime.Now);
                    if (failedAttempts.Count > 0)
                    {
                        httpApplicationState[FailedLoginAttemptsKey] = failedAttempts;
                    }
                    else
                    {
                        httpApplicationState.Remove(FailedLoginAttemptsKey);
                    }
                }
            }
        }
    }
}
