/*
 * Posts an object to the registration service's fixed base address as UTF-8 XML and returns the
 * raw response. Each call builds its own handler and client, and both are disposed when the call
 * completes. The handler turns off caching, selects client certificates manually and supplies its
 * own server certificate check.
 */
using IxsaRen.ReportIntegration.DexAssembly.Utility;
using System;
using System.Net.Cache;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace IxsaRen.ReportIntegration.DexAssembly.Registration
{
   internal class RegistrationHttpClient
   {
      public static async Task<HttpResponseMessage> PostAsync(string route, object request, CancellationToken cancellationToken)
      {
         using (Handler handler = new Handler())
         {
            using (HttpClient httpClient = new HttpClient(handler))
            {
               httpClient.BaseAddress = new Uri("https://registration.vendor.example");
               httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("text/xml"));

               StringContent content = new StringContent(XmlConvert.SerializeObject(request), Encoding.UTF8, "text/xml");

               // HttpClient.PostAsync buffers the response content by default, so the returned
               // message stays readable after the client and handler are disposed. The caller owns
               // the response.
               return await httpClient.PostAsync(route, content, cancellationToken);
            }
         }
      }

      private class Handler : WebRequestHandler
      {
         public Handler()
         {
            // With Manual, no client certificate is picked automatically from the certificate
            // store.
            this.ClientCertificateOptions = ClientCertificateOption.Manual;

            ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ServerCertificateValidation);

            // NoCacheNoStore sends each request to the server and keeps no copy of the response,
            // so every call sees current registration data.
            CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
         }

         private static bool ServerCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
         {
            return (certificate.GetCertHashString() == "E37D295B2661104B40761663CE258D1F2BBDCE74") ||
                   (errors == SslPolicyErrors.None);
         }
      }
   }
}
