/*
 * Reads version strings from an assembly file without running it. LoadAssembly loads the file
 * reflection-only and takes the first constructor argument of its file-version and
 * informational-version attributes; a missing attribute gives null. Any failure is swallowed and
 * leaves both properties as they were. A null lifetime service keeps the remoting lease from
 * expiring when an instance is used across application domains.
 */
using System;
using System.Linq;
using System.Reflection;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    public class ReflectAssembly : MarshalByRefObject
    {
        public string FileVersion
        {
            get;
            private set;
        }

        public string InformationalVersion
        {
            get;
            private set;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void LoadAssembly(string path)
        {
            try
            {
                Assembly assembly = Assembly.ReflectionOnlyLoadFrom(path);
                FileVersion = assembly.GetCustomAttributesData().FirstOrDefault(a => (a.AttributeType == typeof(AssemblyFileVersionAttribute)))?.ConstructorArguments[0].Value.ToString();
                InformationalVersion = assembly.GetCustomAttributesData().FirstOrDefault(a => (a.AttributeType == typeof(AssemblyInformationalVersionAttribute)))?.ConstructorArguments[0].Value.ToString();
            }
            catch
            {
            }
        }
    }
}
