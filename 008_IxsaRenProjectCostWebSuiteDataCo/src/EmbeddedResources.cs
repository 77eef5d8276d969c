/*
 * Reads the blocked file types from a text resource embedded in this assembly on first access, one
 * entry per line, and caches them in a static field for later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    public static class EmbeddedResources
    {
        /// <summary>
        /// Null until the first read of BlockedFileTypes; after that, the same array is returned
        /// every time.
        /// </summary>
        private static string[] blockedFileTypes;
        private const string BlockedFileTypesResourceKey = "BlockedFileTypes.txt";

        public static string[] BlockedFileTypes
        {
            get
            {
                if (blockedFileTypes == null)
                {
                    var extensions = new List<string>();
                    var assembly = typeof(EmbeddedResources).Assembly;
                    //override InvariantCulture, we have a fixed set of known values for this key only.
                    var resourceKey = assembly.GetManifestResourceNames().FirstOrDefault(resName => resName.EndsWith(BlockedFileTypesResourceKey, StringComparison.OrdinalIgnoreCase));
                    // The resource is matched by name suffix because manifest resource names carry
                    // a namespace prefix. When no resource matches, nothing is read and an empty
                    // array is cached.
                    if (resourceKey != null)
                    {
                        using (var blockedFileTypesResource = assembly.GetManifestResourceStream(resourceKey))
                        {
                            using (var reader = new StreamReader(blockedFileTypesResource))
                            {
                                string resLine;
                                while ((resLine = reader.ReadLine()) != null)
                                {
                                    // Takes the leading run of non-space characters, lower-cased,
                                    // so "EXE  program" yields "exe". A line that starts with a
                                    // space, or is blank, gives an empty match and is skipped, as
                                    // are repeated extensions.
                                    var extensionToken = Regex.Match(resLine, @"^\S*").Value.ToLowerInvariant();
                                    if (!String.IsNullOrWhiteSpace(extensionToken) && !extensions.Contains(extensionToken))
                                    {
                                        extensions.Add(extensionToken);
                                    }
                                }
                            }
                        }
                    }
                    blockedFileTypes = extensions.ToArray();
                }
                return blockedFileTypes;
            }
        }
    }
}
