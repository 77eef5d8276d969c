/*
 * Starts the WPF setup application. A static constructor hooks assembly resolution and preloads
 * two assemblies taken from Assemblies before Main runs. Main then runs App and shows any
 * exception that escapes it in a message box. The resolver first reuses a loaded assembly with the
 * exact same full name, and for names starting with IxsaRen it then tries a matching dll in a bin
 * folder under the current directory.
 */
using Microsoft.Web.Administration;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal class Program
    {
        static Program()
        {
            // The handler is registered before the Load calls, so any dependency those loads need
            // can already go through the resolver.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.Load(Assemblies.Xceed_Wpf_Toolkit);
            AppDomain.CurrentDomain.Load(Assemblies.Microsoft_Web_Administration);
        }

        [STAThread]
        internal static void Main()
        {
            try
            {
                using (App application = new App())
                {
                    application.Run();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly resolvedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => (a.FullName == args.Name));
            if (resolvedAssembly != null)
            {
                return resolvedAssembly;
            }
            // Only IxsaRen assemblies are searched for here; returning null lets the runtime's
            // normal failure stand for all others.
            if (!args.Name.StartsWith("IxsaRen"))
            {
                return null;
            }

            // WebSuite.DataContracts Setup 문제
            try
            {
                string assemblyName = new AssemblyName(args.Name).Name;
                // For example, a full name of IxsaRen.Foo, Culture=neutral reduces to IxsaRen.Foo,
                // which gives Environment.CurrentDirectory\bin\IxsaRen.Foo.dll; the path depends
                // on the working directory, not the exe location.
                return Assembly.LoadFile(Path.Combine(Environment.CurrentDirectory, "bin", string.Format("{0}.dll", assemblyName)));
            }
            catch
            {
                return null;
            }
        }
    }
}
