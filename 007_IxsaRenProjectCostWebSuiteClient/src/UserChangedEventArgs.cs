using System;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Chanaged the user.
    /// </summary>
    public class UserChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the UserChangedEventArgs class.
        /// </summary>
        /// <param name="newUserId">New UserId.</param>
        public UserChangedEventArgs(string newUserId)
        {
            // The id is stored as given; null or empty is not rejected. The private setter fixes
            // it once the instance is constructed.
            NewUserId = newUserId;
        }

        /// <summary>
        /// Gets the new User Id.
        /// </summary>
        public string NewUserId { get; private set; }
    }
}
