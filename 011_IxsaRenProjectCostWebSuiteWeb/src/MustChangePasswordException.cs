namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

    /// <summary>
    /// The user's password must be changed before the login can go on; carries the rules the new
    /// password must meet.
    /// </summary>
    [Serializable]
    public class MustChangePasswordException : Exception
    {
        public MustChangePasswordException(PasswordRequirements passwordRequirements)
            : base("Must change password")
        {
            PasswordRequirements = passwordRequirements;
        }

        public PasswordRequirements PasswordRequirements { get; private set; }
    }
}
