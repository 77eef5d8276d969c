/*
 * Loads the enabled Windows user accounts the setup can pick from, taken from the computer's
 * domain or from the local machine, and only when that source matches the configured domain value.
 * The constructor does all the querying and fills Users once. IsCorrectDomain reports whether the
 * match succeeded, and the lookup methods search the loaded list. With a blank configured domain
 * nothing is queried, Users stays empty and IsCorrectDomain is false.
 */
using System;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Principal;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    public class WindowsUsers
    {
        private readonly string webSuiteDomainField;
        private readonly string computerDomainField;

        internal WindowsUsers(string webSuiteDomain)
        {
            webSuiteDomainField = webSuiteDomain;
            Users = new Collection<WindowsUser>();

            if (!string.IsNullOrWhiteSpace(webSuiteDomainField))
            {
                // A non-blank DNS domain name for the host is taken as domain membership;
                // otherwise local machine accounts are used.
                if (!string.IsNullOrWhiteSpace(IPGlobalProperties.GetIPGlobalProperties().DomainName))
                {
                    using (var domain = Domain.GetComputerDomain())
                    {
                        using (var context = new PrincipalContext(ContextType.Domain, domain.Name))
                        {
                            using (var directoryEntry = domain.GetDirectoryEntry())
                            {
                                using (var group = new GroupPrincipal(context))
                                {
                                    using (var principalSearcher = new PrincipalSearcher())
                                    {
                                        using (var user = new UserPrincipal(context))
                                        {
                                            // The domain is identified by its directory GUID in
                                            // braced form, such as
                                            // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}, so the
                                            // configured value must equal that text for any users
                                            // to load.
                                            computerDomainField = directoryEntry.Guid.ToString("B");

                                            if (IsCorrectDomain)
                                            {
                                                // Collects the account names of the fixed group's
                                                // direct members; if the group is not found, every
                                                // user gets IsGroupMember false. Contains later
                                                // compares these names case-sensitively.
                                                Collection<string> groupUsers = new Collection<string>();
                                                group.Name = "Olympic Report Integration";
                                                principalSearcher.QueryFilter = group;

                                                using (var foundGroup = (GroupPrincipal) principalSearcher.FindOne())
                                                {
                                                    if (foundGroup != null)
                                                    {
                                                        foreach (var member in foundGroup.GetMembers())
                                                        {
                                                            groupUsers.Add(member.SamAccountName);
                                                        }
                                                    }
                                                }

                                                // In this query by example, each "*" matches any
                                                // value, so only enabled users with a name, user
                                                // principal name, given name and surname set are
                                                // returned.
                                                user.Enabled = true;
                                                user.Name = "*";
                                                user.UserPrincipalName = "*";
                                                user.GivenName = "*";
                                                user.Surname = "*";

                                                using (var found = new PrincipalSearcher(user))
                                                {
                                                    foreach (var systemUser in found.FindAll().Cast<UserPrincipal>())
                                                    {
                                                        Users.Add(new WindowsUser(systemUser, groupUsers.Contains(systemUser.SamAccountName)));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    using (var context = new PrincipalContext(ContextType.Machine, Environment.MachineName))
                    {
                        using (var user = new UserPrincipal(context))
                        {
                            // On a local machine the compared value is the context name, which is
                            // the machine name.
                            computerDomainField = context.Name;

                            if (IsCorrectDomain)
                            {
                                // Local accounts must have a name and a display name to be
                                // returned, and all of them are marked as group members because no
                                // group is consulted.
                                user.Enabled = true;
                                user.Name = "*";
                                user.DisplayName = "*";

                                using (var found = new PrincipalSearcher(user))
                                {
                                    foreach (var systemUser in found.FindAll().Cast<UserPrincipal>())
                                    {
                                        Users.Add(new WindowsUser(systemUser, true));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A blank configured domain always yields false; otherwise the comparison with the value
        /// the constructor stored ignores case.
        /// </summary>
        public bool IsCorrectDomain => !string.IsNullOrWhiteSpace(webSuiteDomainField) &&
                                       string.Equals(computerDomainField, webSuiteDomainField, StringComparison.OrdinalIgnoreCase);

        public Collection<WindowsUser> Users { get; private set; }

        /// <summary>
        /// Matches the account name ignoring case and returns null when no user matches.
        /// </summary>
        public WindowsUser GetUserByAccountName(string accountName)
        {
            return Users.FirstOrDefault(u => u.AccountName.Equals(accountName, StringComparison.OrdinalIgnoreCase));
        }

        public WindowsUser GetUserByWindowsId(string windowsId)
        {
            WindowsUser user;

            // Parsing happens inside the lambda, once per user, so a parse failure or a null
            // windowsId lands in the catch and returns null; with no users loaded the lambda never
            // runs and malformed text also returns null.
            try
            {
                // Text starting with an uppercase S is parsed as a SID and can match only local
                // users; anything else is parsed as a Guid and can match only domain users.
                if (windowsId.StartsWith("S"))
                {
                    user = Users.FirstOrDefault(u => u.Sid == new SecurityIdentifier(windowsId));
                }
                else
                {
                    user = Users.FirstOrDefault(u => u.Guid == new Guid(windowsId));
                }
            }
            catch
            {
                return null;
            }

            return user;
        }
    }
}
