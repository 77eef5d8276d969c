/*
 * Helpers for reading HTTP responses: one pulls a downloaded file's name from the content headers,
 * and the other looks up a response header's values by case-insensitive name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
   [DebuggerStepThrough]
   public static class HttpExtensions
   {
      public static string GetAttachmentName(this HttpResponseMessage response)
      {
         // A missing ContentType or ContentDisposition header is null and throws here. The empty
         // catch turns that into a null result, and any other media or disposition type also gives
         // null.
         try
         {
            // Determine response header for attached file
            if (response.Content.Headers.ContentType.MediaType.Equals("application/octet-stream", StringComparison.OrdinalIgnoreCase) &&
                response.Content.Headers.ContentDisposition.DispositionType.Equals("attachment", StringComparison.OrdinalIgnoreCase))
            {
               // Return attachment file name
               return response.Content.Headers.ContentDisposition.FileName;
            }
         }
         catch
         { }

         return null;
      }

      /// <summary>
      /// When no header matches, FirstOrDefault yields a default pair whose Value is null, so
      /// callers get null rather than an empty sequence.
      /// </summary>
      public static IEnumerable<string> GetValuesOrDefault(this HttpResponseHeaders headers, string headerName)
      {
         return headers.FirstOrDefault(h => h.Key.Equals(headerName, StringComparison.OrdinalIgnoreCase)).Value;
      }
   }
}
