/*
 * Small helpers for Web API code. AddRange appends a sequence to a Collection, optionally clearing
 * it first. ReadAllRawAsync renders an incoming HttpRequest or an outgoing HttpResponseMessage as
 * raw HTTP text: start line, headers, blank line, then body. The ApiController extensions build
 * responses from the controller's current Request and wrap them in ResponseMessageResult so
 * actions can return them as action results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class CollectionExtensions
    {
        internal static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            if (items == null)
                throw new ArgumentNullException("items");

            // Both overloads check their arguments, so this one simply delegates with clear set to
            // false.
            AddRange(collection, items, false);
        }

        internal static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items, bool clear)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            if (items == null)
                throw new ArgumentNullException("items");

            // Clearing happens before items is enumerated, so a lazy query over this same
            // collection would then yield nothing.
            if (clear)
                collection.Clear();

            foreach (var item in items)
                collection.Add(item);
        }
    }

    [DebuggerStepThrough]
    internal static class HttpExtensions
    {
        internal static async Task<string> ReadAllRawAsync(this HttpRequest request, Func<string, string> filter = null)
        {
            using (var writer = new StringWriter())
            {
                // The start line is the method, the full absolute URL and the server protocol
                // variable, e.g. POST, the URL, then HTTP/1.1.
                await writer.WriteLineAsync(request.HttpMethod + " " + request.Url.AbsoluteUri + " " + request.ServerVariables["SERVER_PROTOCOL"]);

                foreach (var key in request.Headers.AllKeys)
                    await writer.WriteLineAsync(key + ": " + request.Headers[key]);

                await writer.WriteLineAsync();

                // The body is read only when the declared length is positive; the stream is
                // rewound to 0 so it is read whole, and its old position is restored in finally so
                // later readers of the body are unaffected by the dump.
                if (request.ContentLength > 0)
                {
                    var position = request.InputStream.Position;

                    try
                    {
                        request.InputStream.Position = 0;

                        using (var input = new MemoryStream())
                        {
                            request.InputStream.CopyTo(input);
                            input.Position = 0;

                            using (var reader = new StreamReader(input))
                            {
                                writer.WriteLine(await reader.ReadToEndAsync());
                            }
                        }
                    }
                    finally
                    {
                        request.InputStream.Position = position;
                    }
                }

                // The filter, when given, receives the whole text and its result is returned in
                // its place.
                return filter == null
                           ? writer.ToString()
                           : filter(writer.ToString());
            }
        }

        internal static async Task<string> ReadAllRawAsync(this HttpResponseMessage response)
        {
            using (var writer = new StringWriter())
            {
                // Needs a current HttpContext for the protocol; the D format writes the status as
                // its number, e.g. NotFound gives 404.
                await writer.WriteLineAsync(string.Format("{0} {1:D} {2}", HttpContext.Current.Request.ServerVariables["SERVER_PROTOCOL"], response.StatusCode, response.ReasonPhrase));

                // Multiple values of one header are joined with a space, and content headers
                // follow the response headers.
                foreach (var header in response.Headers)
                    await writer.WriteLineAsync(header.Key + ": " + string.Join(" ", header.Value));

                if (response.Content != null)
                {
                    foreach (var header in response.Content.Headers)
                        await writer.WriteLineAsync(header.Key + ": " + string.Join(" ", header.Value));
                }

                await writer.WriteLineAsync();

                // The body follows the blank line only when content exists; without content the
                // text ends after the headers.
                if (response.Content != null)
                    writer.WriteLine(await response.Content.ReadAsStringAsync());

                return writer.ToString();
            }
        }

        /// <summary>
        /// These builders use controller.Request, so they work only once the controller has a
        /// request; each result wraps the built message unchanged.
        /// </summary>
        internal static ResponseMessageResult CreatePlainTextResponse(this ApiController controller, HttpStatusCode statusCode, string text)
        {
            var result = controller.Request.CreateResponse(statusCode);
            // The body is sent as UTF-8 with a text/plain content type.
            result.Content = new StringContent(text, Encoding.UTF8, "text/plain");

            return new ResponseMessageResult(result);
        }

        internal static ResponseMessageResult CreateResponse(this ApiController controller, HttpStatusCode statusCode)
        {
            return new ResponseMessageResult(controller.Request.CreateResponse(statusCode));
        }

        internal static ResponseMessageResult CreateResponse<T>(this ApiController controller, HttpStatusCode statusCode, T value)
        {
            return new ResponseMessageResult(controller.Request.CreateResponse(statusCode, value));
        }

        internal static ResponseMessageResult CreateErrorResponse(this ApiController controller, HttpStatusCode statusCode, string message)
        {
            var result = controller.Request.CreateErrorResponse(statusCode, message);
            return new ResponseMessageResult(result);
        }

        internal static ResponseMessageResult CreateErrorResponse(this ApiController controller, HttpStatusCode statusCode, HttpError httpError)
        {
            var result = controller.Request.CreateErrorResponse(statusCode, httpError);
            return new ResponseMessageResult(result);
        }
    }
}
