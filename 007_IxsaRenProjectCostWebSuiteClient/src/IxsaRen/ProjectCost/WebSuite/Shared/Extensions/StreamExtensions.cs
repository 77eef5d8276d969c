using System.Diagnostics;
using System.IO;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class StreamExtensions
    {

        #region Internal Methods

        /// <summary>
        /// The stream must be seekable, because Position is set before reading. The reader is not
        /// disposed here, so the stream stays open for the caller.
        /// </summary>
        internal static string ConvertToString(this Stream stream)
        {
            // Reset the position of the stream to ensure the full content is read
            stream.Position = 0;

            // Read data in from the stream
            StreamReader reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        #endregion Internal Methods

    }
}
