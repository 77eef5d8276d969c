/*
 * Process entry point. A static constructor registers an assembly resolver and loads three library
 * assemblies from data held in an Assemblies class before Main runs. Main then runs the WPF App
 * inside a using block, so the App is disposed on exit, and shows any escaping exception in a
 * message box. The resolver first returns an already loaded assembly with the exact requested full
 * name, which lets the preloaded libraries satisfy later references.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using IxsaRen.Reporting.WebSuite.Setup.Models;
using IxsaRen.Reporting.WebSuite.Setup.ViewModels;
using System;
using System.DirectoryServices;
using System.Linq;
using System.Windows;

namespace IxsaRen.Reporting.WebSuite.Setup {
    class Program {
        static Program() {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.Load(IxsaRen.ProjectCost.WebSuite.Setup.Assemblies.Xceed_Wpf_Toolkit);
            AppDomain.CurrentDomain.Load(IxsaRen.ProjectCost.WebSuite.Setup.Assemblies.Microsoft_Web_Administration);
            AppDomain.CurrentDomain.Load(IxsaRen.ProjectCost.WebSuite.Setup.Assemblies.Newtonsoft_Json);
        }

        /// <summary>
        /// WPF needs the UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        internal static void Main() {
            try {
                using (var application = new App()) {
                    application.Run();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Serves a loaded assembly by exact full name; otherwise only "IxsaRen" assemblies are
        /// looked for, under the "bin" folder of the current directory.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) {
            var loadedassembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == args.Name);
            if (loadedassembly != null) {
                return loadedassembly;
            }

            // Names not starting with "IxsaRen" are left to the default resolution.
            if (!args.Name.StartsWith("IxsaRen")) {
                return null;
            }

            try {
                var name = new System.Reflection.AssemblyName(args.Name).Name;
                // The lookup depends on the current directory, which App.Continue sets to the Web
                // Suite folder; a missing or unloadable file gives null.
                return System.Reflection.Assembly.LoadFile(System.IO.Path.Combine(Environment.CurrentDirectory, "bin", name + ".dll"));
            }
            catch {
                return null;
            }
        }
    }
}
