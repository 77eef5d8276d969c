using System.IO;
using System.Reflection;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    /// <summary>
    /// The add-in's own SQL scripts, embedded beside this class (Sql/*.sql).
    /// </summary>
    internal static class Sql
    {
        internal static string LogError => GetString("LogError");

        internal static string GetString(string resourceName) => ReadText("IxsaRen.ReportIntegration.DexAssembly.Sql." + resourceName + ".sql");

        /// <summary>
        /// The text of a manifest resource of this assembly; null when there is none.
        /// </summary>
        internal static string ReadText(string manifestResourceName)
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestResourceName))
            {
                if (stream == null)
                {
                    return null;
                }
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }

    /// <summary>
    /// Text resources embedded in EmbeddedResources/.
    /// </summary>
    internal static class EmbeddedResources
    {
        /// <summary>
        /// The default credentials e-mail: the subject on the first line, the message after it.
        /// </summary>
        internal static string UserCredentialsEmailTemplate => Sql.ReadText("IxsaRen.ReportIntegration.DexAssembly.EmbeddedResources.UserCredentialsEmailTemplate.txt");
    }
}
