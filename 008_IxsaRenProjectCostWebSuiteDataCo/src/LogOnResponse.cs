using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	/// <summary>
	/// Represents a LogOn response.
	/// </summary>
	[DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02")]
	public class LogOnResponse : Response
	{
		/// <summary>
		/// Gets or sets the company.
		/// </summary>
		/// <value>The company.</value>
		[DataMember]
		public Company Company { get; set; }

		/// <summary>
		/// Gets or sets the pay group.
		/// </summary>
		/// <value>The pay group.</value>
		[DataMember]
		public PayGroup PayGroup { get; set; }

		/// <summary>
		/// Gets or sets the LogOn status.
		/// </summary>
		/// <value>The LogOn status.</value>
		[DataMember]
		public LogOnStatus Status { get; set; }

		/// <summary>
		/// Gets or sets the system settings.
		/// </summary>
		/// <value>The system settings.</value>
		[DataMember]
		public SystemSettings SystemSettings { get; set; }

		/// <summary>
		/// Gets or sets the user.
		/// </summary>
		/// <value>The user.</value>
		[DataMember]
		public User User { get; set; }

		/// <summary>
		/// Gets or sets the user Companies.
		/// </summary>
		/// <value>The user companies.</value>
		[DataMember]
		public Collection<LogOnUserCompany> UserCompanies { get; set; }

		/// <summary>
		/// Gets or sets the user defaults.
		/// </summary>
		/// <value>The user defaults.</value>
		[DataMember]
		public UserDefaults UserDefaults { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="LogOnResponse"/> class.
		/// </summary>
		/// <param name="company">The company.</param>
		/// <param name="user">The user.</param>
		/// <param name="payGroup">The pay group.</param>
		/// <param name="systemSettings">The system settings.</param>
		/// <param name="userCompanies">The user companies.</param>
		/// <param name="userDefaults">The user defaults.</param>
		public LogOnResponse(Company company, User user, PayGroup payGroup, SystemSettings systemSettings,
			Collection<LogOnUserCompany> userCompanies, UserDefaults userDefaults)
		{
			// This is the only constructor that sets Status to Ok and fills the company, user and
			// settings; every other constructor leaves those members null.
			Company = company;
			PayGroup = payGroup;
			Status = LogOnStatus.Ok;
			SystemSettings = systemSettings;
			UserCompanies = userCompanies;
			UserDefaults = userDefaults;
			User = user;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogOnResponse"/> class.
		/// </summary>
		/// <param name="logOnStatus">The LogOn status.</param>
		public LogOnResponse(LogOnStatus logOnStatus)
		{
			// Only the status is set here; Company, User, UserCompanies and SystemSettings stay
			// null, so readers must check Status before touching them.
			Status = logOnStatus;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogOnResponse"/> class.
		/// </summary>
		/// <param name="logOnStatus">The LogOn status.</param>
		/// <param name="message">The message.</param>
		public LogOnResponse(LogOnStatus logOnStatus, string message)
		{
			// Message is inherited from Response and set after Status; the payload members stay
			// null as in the status-only constructor.
			Status = logOnStatus;
			Message = message;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogOnResponse"/> class.
		/// </summary>
		/// <param name="logOnStatus">The LogOn status.</param>
		/// <param name="message">The message.</param>
		/// <param name="passwordRequirements">The password requirements.</param>
		public LogOnResponse(LogOnStatus logOnStatus, string message, PasswordRequirements passwordRequirements)
		{
			// SystemSettings is created here only to carry the password requirements, so on this
			// path every other settings member keeps its default.
			Status = logOnStatus;
			Message = message;
			// The new SystemSettings must exist before the next line assigns into it, or that
			// assignment would throw on null.
			SystemSettings = new SystemSettings();
			SystemSettings.PasswordRequirements = passwordRequirements;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogOnResponse"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public LogOnResponse(string message)
			: base(message)
		{
			// The message goes to the base Response and Status is always UnexpectedError, so this
			// constructor cannot report any other logon outcome.
			Status = LogOnStatus.UnexpectedError;
		}
	}
}
