/*
 * Captures the account details of one Windows user as read from a UserPrincipal, together with a
 * group-membership flag supplied by the caller.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    public class WindowsUser
    {
        internal WindowsUser(UserPrincipal user, bool isGroupMember)
        {
            AccountName = user.SamAccountName;
            DisplayName = user.DisplayName;
            IsGroupMember = isGroupMember;

            // Domain accounts get an e-mail address (empty when unset) and a Guid but leave Sid
            // null; machine accounts get only Sid and leave EmailAddress and Guid null.
            if (user.ContextType == ContextType.Domain)
            {
                EmailAddress = user.EmailAddress ?? string.Empty;
                Guid = user.Guid;
            }
            else
            {
                Sid = user.Sid;
            }
        }

        public string AccountName { get; private set; }
        public string DisplayName { get; private set; }
        public string EmailAddress { get; private set; }
        public Guid? Guid { get; private set; }
        public bool IsGroupMember { get; private set; }
        public SecurityIdentifier Sid { get; private set; }
    }
}
