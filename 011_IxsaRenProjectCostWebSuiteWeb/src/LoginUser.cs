/*
 * Holds one user's sign-in record: ids, name, email, Windows id, encrypted password and whether a
 * password change is required. Every value is set once through the constructor, while Companies
 * starts empty and is filled afterwards.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System.Collections.ObjectModel;
    using IxsaRen.ProjectCost.WebSuite.DataContracts;

    public class LoginUser
    {
        /// <summary>
        /// Stores each argument as given, without validation, so any of the strings may be null or
        /// empty.
        /// </summary>
        public LoginUser(string userId, string userName, string emailAddress, bool mustChangePassword, string windowsId, string encryptedPassword)
        {
            this.EmailAddress = emailAddress;
            this.EncryptedPassword = encryptedPassword;
            this.MustChangePassword = mustChangePassword;
            this.UserId = userId;
            this.UserName = userName;
            this.WindowsId = windowsId;
        }

        /// <summary>The companies the user may sign in to (filled when the user signs in).</summary>
        public Collection<LoginUserCompany> Companies { get; } = new Collection<LoginUserCompany>();

        public string EmailAddress { get; private set; }
        public string EncryptedPassword { get; private set; }
        public bool MustChangePassword { get; private set; }
        public string UserId { get; private set; }
        public string UserName { get; private set; }
        public string WindowsId { get; private set; }
    }
}
