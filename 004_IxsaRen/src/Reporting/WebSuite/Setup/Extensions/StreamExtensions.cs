/*
 * Reads a whole stream as text from its start.
 */
using System.IO;

namespace IxsaRen.Reporting.WebSuite.Setup.Extensions
{
    [System.Diagnostics.DebuggerStepThrough]
    internal static class StreamExtensions
    {
        internal static string ConvertToString(this Stream stream)
        {
            // Rewinds first, so the stream must be seekable. The reader is not disposed, so the
            // stream stays open.
            stream.Position = 0;

            StreamReader textReader = new StreamReader(stream);
            return textReader.ReadToEnd();
        }
    }
}
