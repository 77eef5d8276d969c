namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// The libraries bundled inside the setup programs (both setups build this file), which Program loads from
    /// bytes before Main runs. Each is an embedded resource named
    /// IxsaRen.ProjectCost.WebSuite.Setup.Assemblies.&lt;file name&gt;; a library that is not bundled gives null.
    /// </summary>
    internal static class Assemblies
    {
        internal static byte[] Microsoft_Web_Administration => GetObject("Microsoft.Web.Administration.dll");

        internal static byte[] Newtonsoft_Json => GetObject("Newtonsoft.Json.dll");

        internal static byte[] Xceed_Wpf_Toolkit => GetObject("Xceed.Wpf.Toolkit.dll");

        private static byte[] GetObject(string fileName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(Assemblies).FullName + "." + fileName))
            {
                if (stream == null)
                {
                    return null;
                }

                using (var memoryStream = new MemoryStream())
                {
                    stream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }
    }
}
