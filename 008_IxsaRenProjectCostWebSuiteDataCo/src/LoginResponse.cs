/*
 * Result of a login: a status plus, on success, the company, user, pay group, system settings,
 * user defaults and the companies the user belongs to. Each constructor fits one outcome, and only
 * the full one sets Status to Ok by itself; the others take the status from the caller or imply
 * it.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class LoginResponse : Response
    {
        public LoginResponse(Company company
                            , User user
                            , PayGroup payGroup
                            , SystemSettings systemSettings
                            , Collection<LoginUserCompany> userCompanies
                            , UserDefaults userDefaults)
        {
            Company = company;
            PayGroup = payGroup;
            Status = LoginStatus.Ok;
            SystemSettings = systemSettings;
            UserCompanies = userCompanies;
            UserDefaults = userDefaults;
            User = user;
        }

        public LoginResponse(LoginStatus loginStatus)
        {
            Status = loginStatus;
        }

        public LoginResponse(LoginStatus loginStatus, string message)
        {
            Status = loginStatus;
            Message = message;
        }

        /// <summary>
        /// Creates a fresh SystemSettings only to carry the password requirements. Its other
        /// settings keep their defaults, and Company, User and the rest stay null.
        /// </summary>
        public LoginResponse(LoginStatus loginStatus, string message, PasswordRequirements passwordRequirements)
        {
            Status = loginStatus;
            Message = message;
            SystemSettings = new SystemSettings();
            SystemSettings.PasswordRequirements = passwordRequirements;
        }

        /// <summary>
        /// A bare message means UnexpectedError. Here the text goes through the base constructor,
        /// while the two status constructors above assign Message directly.
        /// </summary>
        public LoginResponse(string message)
            : base(message)
        {
            Status = LoginStatus.UnexpectedError;
        }

        [DataMember]
        public Company Company { get; set; }
        [DataMember]
        public PayGroup PayGroup { get; set; }

        [DataMember]
        public LoginStatus Status { get; set; }

        [DataMember]
        public SystemSettings SystemSettings { get; set; }
        [DataMember]
        public User User { get; set; }
        [DataMember]
        public Collection<LoginUserCompany> UserCompanies { get; set; }

        [DataMember]
        public UserDefaults UserDefaults { get; set; }
    }
}
