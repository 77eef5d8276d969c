/*
 * Sets up hosting: option binding, singleton services, JWT bearer authentication, a Windows
 * authentication policy, optional tracing, CORS, MVC routing and the Angular SPA. The constructor
 * fills the static JwtConfiguration from App:JwtSigningKey and App:JwtExpiryInMinutes. AuthService
 * reads that configuration to sign and refresh tokens. The same TokenValidationParameters instance
 * validates bearer tokens, while AuthService clones it so that refresh can accept expired tokens.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SpaServices.AngularCli;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.IdentityModel.Tokens;
using IxsaRen.Reporting.WebSuite.Models;
using IxsaRen.Reporting.WebSuite.Services;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Reflection;
using System.Text;

namespace IxsaRen.Reporting.WebSuite
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;

            JwtConfiguration = new JwtConfig();
            // One symmetric key both signs and validates tokens, so changing App:JwtSigningKey
            // invalidates every issued token, including ones waiting to be refreshed.
            var signingKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(configuration.GetValue<string>("App:JwtSigningKey")));
            JwtConfiguration.TokenValidationParameters = GetTokenValidationParameters(signingKey);
            JwtConfiguration.SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.HmacSha256Signature);
            JwtConfiguration.TokenValidator = new JwtSecurityTokenHandler();
            JwtConfiguration.JwtExpiryMinutes = Configuration.GetValue<int>("App:JwtExpiryInMinutes");
        }

        public IConfiguration Configuration { get; }

        /// <summary>
        /// Static so that AuthService can reach the signing settings without a reference to
        /// Startup; creating another Startup replaces it.
        /// </summary>
        internal static JwtConfig JwtConfiguration { get; private set; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddOptions();
            services.Configure<ConnectionConfig>(Configuration.GetSection("ConnectionStrings"));
            services.Configure<AppConfig>(Configuration.GetSection("App"));
            services.AddSingleton<IHttpContextAccessor, HttpContextAccessor>();
            services.AddSingleton<IFileProvider>(new ManifestEmbeddedFileProvider(Assembly.GetEntryAssembly()));

            //Services
            services.AddSingleton<IConnectionService, ConnectionService>();
            // Every service here is a singleton, so each is created once and keeps the
            // configuration it read at construction for the life of the process.
            services.AddSingleton<ISqlService, SqlService>();
            services.AddSingleton<IErrorService, ErrorService>();
            services.AddSingleton<IAuthService, AuthService>();

            services.AddCors();

            // Configure the application to use the Windows authentication protocol while hosting on IIS  
            services.Configure<IISServerOptions>(options =>
            {
                // With automatic authentication off, the IIS Windows identity is applied only
                // where the WindowsAuth policy asks for that scheme; elsewhere the Bearer scheme
                // applies.
                options.AutomaticAuthentication = false;
                options.AuthenticationDisplayName = Configuration.GetValue<string>("App:Title");
            });

            //Add JWT verification
            services.AddAuthentication("Bearer").AddJwtBearer(options =>
            {
                // Bearer tokens are checked with the same key AuthService signs with, and lifetime
                // is enforced with zero clock skew.
                options.TokenValidationParameters = JwtConfiguration.TokenValidationParameters;
            });

            //Policy for enforcing Windows Auth on actions/controllers
            services.AddAuthorization(options =>
            {
                // Actions using this policy authenticate through the IIS Windows scheme instead of
                // the default Bearer scheme.
                options.AddPolicy("WindowsAuth", policy =>
                {
                    policy.AuthenticationSchemes.Add(Microsoft.AspNetCore.Server.IISIntegration.IISDefaults.AuthenticationScheme);
                    policy.RequireAuthenticatedUser();
                });
            });

            // Trace capture is registered only when App:TraceEnabled is set. Its filter keeps only
            // Trace-level entries, which are shown at /trace.
            if (Configuration.GetValue<bool>("App:TraceEnabled"))
            {
                services.AddApplicationInsightsTelemetry(Configuration);
                services.AddElm(options => {
                    options.Filter = (name, level) => level.Equals(Microsoft.Extensions.Logging.LogLevel.Trace);
                    options.Path = "/trace";
                });
            }

            services.AddMvc().SetCompatibilityVersion(Microsoft.AspNetCore.Mvc.CompatibilityVersion.Version_2_2);

            services.AddSpaStaticFiles(configuration => {
                configuration.RootPath = "ClientApp/dist";
            });
        }

        public void Configure(IApplicationBuilder app, IHostingEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else{
                app.UseExceptionHandler("/Error");
                // HSTS is added only outside development and only when App:SecureHttpOnly is set.
                if (Configuration.GetValue<bool>("App:SecureHttpOnly"))
                {
                    app.UseHsts();
                }
            }

            if (Configuration.GetValue<bool>("App:HttpsEnabled"))
            {
                app.UseHttpsRedirection();
            }

            // When remote tracing is off, the trace page middleware runs only for same-machine
            // requests. Other requests to /trace pass on to later middleware.
            if (Configuration.GetValue<bool>("App:TraceEnabled"))
            {
                //Local trace requests only
                if (!Configuration.GetValue<bool>("App:RemoteTraceEnabled"))
                {
                    app.UseWhen(context => HttpContextFilters.IsLocalRequest(context), configuration =>
                    {
                        configuration.UseElmPage();
                    });
                }
                else//Remote Trace Requests
                {
                    app.UseElmPage();
                }

                //Middleware to capture and store Exceptions
                app.UseElmCapture();
            }

            //Error handling middleware
            app.UseMiddleware<Middleware.ExceptionMiddleware>();

            // Static files and the built SPA bundle are served before CORS and authentication, so
            // they never need a token.
            app.UseStaticFiles();
            app.UseSpaStaticFiles();

            // Only origins listed under App:AllowedOrigins are accepted, and entries may use
            // wildcard subdomains. Credentials are allowed, which is why origins are listed
            // explicitly rather than allowing any origin.
            var allowedOrigins = Configuration.GetSection("App:AllowedOrigins").Get<List<string>>();
            app.UseCors(options =>
            {
                options.WithOrigins(allowedOrigins.ToArray())
                    .SetIsOriginAllowedToAllowWildcardSubdomains()
                    .AllowAnyMethod()
                    .AllowAnyHeader()
                    .AllowCredentials()
                    .Build();
            });


            // Authentication comes after CORS, so preflight requests are answered first. It comes
            // before MVC, so controllers see the bearer user.
            app.UseAuthentication();

            // A path of /X/Y/5 maps to controller X, action Y, id 5. A path of /X alone uses
            // action Index.
            app.UseMvc(routes =>
            {
                routes.MapRoute(
                    name: "default",
                    template: "{controller}/{action=Index}/{id?}");
            });

            // Requests left unhandled fall through to the SPA, which serves its index page. In
            // development they are proxied to the Angular CLI server started by the npm start
            // script.
            app.UseSpa(spa => {
                spa.Options.SourcePath = "ClientApp";

                if (env.IsDevelopment())
                {
                    spa.UseAngularCliServer(npmScript: "start");
                }
            });
        }

        /// <summary>
        /// Only the signature and lifetime are validated, not issuer or audience. Zero ClockSkew
        /// means a token is rejected as soon as its expiry time passes.
        /// </summary>
        private TokenValidationParameters GetTokenValidationParameters(SymmetricSecurityKey key)
        {

            return new TokenValidationParameters()
            {
                IssuerSigningKey = key,
                ValidateIssuerSigningKey = true,
                ValidateLifetime = true,
                ClockSkew = System.TimeSpan.Zero,
                ValidateIssuer = false,
                ValidateAudience = false
            };
        }

    }
}
