/*
 * Builds the reporting web host from ASP.NET Core's default builder and Startup's configuration,
 * then serves requests until the host shuts down.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

namespace IxsaRen.ProjectCost.WebSuite.Reporting
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Run blocks the calling thread until the host stops, so Main returns only at
            // shutdown.
            CreateWebHostBuilder(args).Build().Run();
        }

        public static IWebHostBuilder CreateWebHostBuilder(string[] args) =>
            WebHost.CreateDefaultBuilder(args)
                // Startup routes through UseMvc, which this ASP.NET Core refuses while endpoint
                // routing is on.
                .ConfigureServices(services => services.Configure<MvcOptions>(options => options.EnableEndpointRouting = false))
                .UseStartup<Startup>();
    }
}
