/*
 * Results of the system user setup calls, each derived from Response. One constructor carries the
 * successful result; the other passes a message and exception to the base for a failure and leaves
 * the result members at their defaults: null for references, zero for numbers and false for flags.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    public class EncryptPasswordResponse : Response
    {
        /// <summary>
        /// The array is stored as given, not copied.
        /// </summary>
        public EncryptPasswordResponse(byte[] encryptedPassword)
        {
            EncryptedPassword = encryptedPassword;
        }

        public EncryptPasswordResponse(string message, Exception e) : base(message, e) { }

        /// <summary>
        /// Null in a response built from the failure constructor.
        /// </summary>
        public byte[] EncryptedPassword { get; private set; }
    }

    public class GetPasswordControlSettingsResponse : Response
    {
        public GetPasswordControlSettingsResponse(short expireDays, short minimumLength, short minimumNumeric, short minimumPunctuation, bool requireMixedCase)
        {
            ExpireDays = expireDays;
            MinimumLength = minimumLength;
            MinimumNumeric = minimumNumeric;
            MinimumPunctuation = minimumPunctuation;
            RequireMixedCase = requireMixedCase;
        }

        public GetPasswordControlSettingsResponse(string message, Exception e) : base(message, e) { }

        /// <summary>
        /// A failed response gives zero in all four numbers and false in RequireMixedCase, which
        /// reads the same as a policy with no limits.
        /// </summary>
        public short ExpireDays { get; private set; }
        public short MinimumLength { get; private set; }
        public short MinimumNumeric { get; private set; }
        public short MinimumPunctuation { get; private set; }
        public bool RequireMixedCase { get; private set; }
    }

    public class GetWindowsUsersResponse : Response
    {
        public GetWindowsUsersResponse(WindowsUsers windowsUsers)
        {
            WindowsUsers = windowsUsers;
        }

        public GetWindowsUsersResponse(string message, Exception e) : base(message, e) { }

        /// <summary>
        /// Null in a response built from the failure constructor.
        /// </summary>
        public WindowsUsers WindowsUsers { get; private set; }
    }
}
