// Stand-in for Mono's xsp4 (the ASP.NET development web server), which no longer starts on this
// machine's Mono 6.8. Same command line: --address, --port, --root (the site folder), --nonstop.
// It hosts the site with System.Web's own ApplicationHost and HttpRuntime, as xsp4 does, and takes
// the HTTP requests from HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Xsp4Host
{
    [Serializable]
    public class RequestData
    {
        public string Method, Path, Query, RawUrl, Protocol, RemoteAddress, LocalAddress;
        public int RemotePort, LocalPort;
        public byte[] Body;
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
    }

    [Serializable]
    public class ResponseData
    {
        public int Status = 200;
        public string StatusDescription = "OK";
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public byte[] Body;
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var address = "127.0.0.1";
            var port = 9000;
            var root = Directory.GetCurrentDirectory();
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--address": address = args[++i]; break;
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--root": root = Path.GetFullPath(args[++i]); break;
                    // The flag is accepted and ignored. This stub never waits for a key press and
                    // runs until killed, which xsp4 does only with --nonstop.
                    case "--nonstop": break;
                }
            }

            // The host class must load in the site's domain, whose probing path is the site's bin.
            var self = typeof(Program).Assembly.Location;
            // Unlike xsp4, this writes its own assembly into the site's bin folder, overwriting
            // any copy there. The bin folder must already exist or File.Copy throws.
            File.Copy(self, Path.Combine(root, "bin", Path.GetFileName(self)), true);
            siteRoot = root;
            host = CreateHost();

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://{address}:{port}/");
            listener.Start();
            Console.WriteLine($"Listening on address: {address}, port: {port}, root: {root}");
            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private static string siteRoot;
        private static SiteHost host;

        private static SiteHost CreateHost() => (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", siteRoot);

        /// <summary>ASP.NET unloads the site's domain when its files change; a new one is made then.</summary>
        private static ResponseData Process(RequestData data)
        {
            var current = host;
            try
            {
                return current.Process(data);
            }
            catch (AppDomainUnloadedException)
            {
                lock (typeof(Program))
                {
                    if (host == current)
                    {
                        host = CreateHost();
                    }
                }

                return host.Process(data);
            }
        }

        private static void Serve(HttpListenerContext context)
        {
            try
            {
                var request = context.Request;
                var data = new RequestData
                {
                    Method = request.HttpMethod,
                    Path = Uri.UnescapeDataString(request.Url.AbsolutePath),
                    Query = request.Url.Query.TrimStart('?'),
                    RawUrl = request.RawUrl,
                    Protocol = "HTTP/" + request.ProtocolVersion,
                    RemoteAddress = request.RemoteEndPoint.Address.ToString(),
                    RemotePort = request.RemoteEndPoint.Port,
                    LocalAddress = request.LocalEndPoint.Address.ToString(),
                    LocalPort = request.LocalEndPoint.Port,
                };
                foreach (string name in request.Headers)
                {
                    data.Headers.Add(new KeyValuePair<string, string>(name, request.Headers[name]));
                }

                using (var body = new MemoryStream())
                {
                    request.InputStream.CopyTo(body);
                    data.Body = body.ToArray();
                }

                var result = Process(data);
                var response = context.Response;
                response.StatusCode = result.Status;
                response.StatusDescription = result.StatusDescription ?? string.Empty;
                foreach (var header in result.Headers)
                {
                    if (header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) || header.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    response.Headers.Add(header.Key, header.Value);
                }

                response.ContentLength64 = result.Body.Length;
                response.OutputStream.Write(result.Body, 0, result.Body.Length);
                response.Close();
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
                try { context.Response.StatusCode = 500; context.Response.Close(); } catch { }
            }
        }
    }

    /// <summary>Lives in the site's application domain and runs each request through HttpRuntime.</summary>
    public class SiteHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService() => null;

        public ResponseData Process(RequestData data)
        {
            var worker = new WorkerRequest(data);
            HttpRuntime.ProcessRequest(worker);
            worker.Done.WaitOne();
            // Nothing of the request's call context goes back across the domain boundary.
            System.Runtime.Remoting.Messaging.CallContext.FreeNamedDataSlot("c");
            return worker.Response;
        }
    }

    internal class WorkerRequest : HttpWorkerRequest
    {
        private readonly RequestData data;
        private readonly string filePath;
        private readonly MemoryStream body = new MemoryStream();
        internal readonly ManualResetEvent Done = new ManualResetEvent(false);
        internal readonly ResponseData Response = new ResponseData();

        public WorkerRequest(RequestData data)
        {
            this.data = data;
            // As xsp4 splits it: the path up to the first file of the site, and the rest as path info (Handler.ashx/name).
            filePath = data.Path;
            for (var end = data.Path.IndexOf('/', 1); end > 0; end = data.Path.IndexOf('/', end + 1))
            {
                if (File.Exists(MapPath(data.Path.Substring(0, end))))
                {
                    filePath = data.Path.Substring(0, end);
                    break;
                }
            }
        }

        public override string GetUriPath() => data.Path;
        public override string GetQueryString() => data.Query;
        public override string GetRawUrl() => data.RawUrl;
        public override string GetHttpVerbName() => data.Method;
        public override string GetHttpVersion() => data.Protocol;
        /// <summary>
        /// Plain HTTP only: the protocol is always http and the HTTPS variable is always off, while
        /// xsp4 can also serve HTTPS.
        /// </summary>
        public override string GetProtocol() => "http";
        public override string GetRemoteAddress() => data.RemoteAddress;
        public override int GetRemotePort() => data.RemotePort;
        public override string GetLocalAddress() => data.LocalAddress;
        public override int GetLocalPort() => data.LocalPort;
        public override string GetServerName() => data.LocalAddress;
        public override string GetAppPath() => HttpRuntime.AppDomainAppVirtualPath;
        public override string GetAppPathTranslated() => HttpRuntime.AppDomainAppPath;
        public override string GetFilePath() => filePath;
        public override string GetFilePathTranslated() => MapPath(filePath);
        public override string GetPathInfo() => data.Path.Substring(filePath.Length);
        public override string MapPath(string virtualPath) =>
            Path.Combine(HttpRuntime.AppDomainAppPath, (virtualPath ?? string.Empty).TrimStart('~').TrimStart('/').Replace('/', Path.DirectorySeparatorChar));

        public override byte[] GetPreloadedEntityBody() => data.Body;
        public override int GetPreloadedEntityBodyLength() => data.Body.Length;
        public override int GetTotalEntityBodyLength() => data.Body.Length;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int ReadEntityBody(byte[] buffer, int size) => 0;

        public override string GetKnownRequestHeader(int index) => GetUnknownRequestHeader(GetKnownRequestHeaderName(index));

        public override string GetUnknownRequestHeader(string name) =>
            data.Headers.Where(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();

        public override string[][] GetUnknownRequestHeaders() =>
            data.Headers.Where(h => GetKnownRequestHeaderIndex(h.Key) < 0).Select(h => new[] { h.Key, h.Value }).ToArray();

        public override string GetServerVariable(string name)
        {
            switch (name)
            {
                case "SERVER_PROTOCOL": return data.Protocol;
                case "HTTPS": return "off";
                case "REQUEST_METHOD": return data.Method;
                default: return null;
            }
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Response.Status = statusCode;
            Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value) =>
            Response.Headers.Add(new KeyValuePair<string, string>(GetKnownResponseHeaderName(index), value));

        public override void SendUnknownResponseHeader(string name, string value) =>
            Response.Headers.Add(new KeyValuePair<string, string>(name, value));

        public override void SendResponseFromMemory(byte[] data, int length) => body.Write(data, 0, length);

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                SendResponseFromFile(file.SafeFileHandle.DangerousGetHandle(), offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (var file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length < 0 ? file.Length - offset : length];
                var read = file.Read(buffer, 0, buffer.Length);
                body.Write(buffer, 0, read);
            }
        }

        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            Response.Body = body.ToArray();
            Done.Set();
        }
    }
}
