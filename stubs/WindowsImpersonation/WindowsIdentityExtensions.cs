// Stand-in for WindowsIdentity.Impersonate() of .NET Framework, which .NET lacks: the calling
// thread runs as the identity until the result is disposed. Windows only (the SSO route under IIS);
// called by 009 and 012 UserController.Sso.
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace System.Security.Principal
{
    public static class WindowsIdentityExtensions
    {
        public static IDisposable Impersonate(this WindowsIdentity identity)
        {
            if (!ImpersonateLoggedOnUser(identity.AccessToken)) throw new Win32Exception();
            return new Impersonation();
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ImpersonateLoggedOnUser(SafeAccessTokenHandle token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool RevertToSelf();

        private sealed class Impersonation : IDisposable
        {
            public void Dispose() => RevertToSelf();
        }
    }
}
