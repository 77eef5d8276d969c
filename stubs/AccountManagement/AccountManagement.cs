// Stand-in for System.DirectoryServices.AccountManagement (not in Mono), written from 011's
// ProjectCostService.GetProjectCostUserFromWindowsIdentity: a context names the machine or domain,
// and an identity is looked up in it. This machine has no Windows account store, so a lookup finds
// no principal, and Windows sign-in maps no user.
using System.Security.Principal;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2
    }

    public enum IdentityType
    {
        SamAccountName = 0,
        Name = 1,
        UserPrincipalName = 2,
        DistinguishedName = 3,
        Sid = 4,
        Guid = 5
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name)
        {
            ContextType = contextType;
            Name = name;
        }

        public ContextType ContextType { get; private set; }

        public string Name { get; private set; }

        public void Dispose()
        {
        }
    }

    public abstract class Principal : IDisposable
    {
        public Guid? Guid { get; protected set; }

        public SecurityIdentifier Sid { get; protected set; }

        public void Dispose()
        {
        }
    }

    public abstract class AuthenticablePrincipal : Principal
    {
    }

    public class UserPrincipal : AuthenticablePrincipal
    {
        /// <summary>No account store is reachable here, so no identity is found.</summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            return null;
        }
    }
}
