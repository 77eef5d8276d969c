/*
 * Configures the ASP.NET Core host. It builds a static JwtConfig from the App settings, which
 * AuthService reads when signing and re-validating tokens. It registers the application services
 * as singletons and sets up bearer authentication plus a "WindowsAuth" policy on the IIS scheme.
 * It assembles a request pipeline that serves MVC controllers and an Angular SPA under the
 * "/reporting" path base. Application Insights, the ELM trace page, HSTS and HTTPS redirection are
 * switched by App configuration flags, and HttpContextFilters limits the trace page to local
 * requests.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics.Elm;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SpaServices.AngularCli;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Server.IISIntegration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using IxsaRen.ProjectCost.WebSuite.Reporting.Middleware;
using IxsaRen.ProjectCost.WebSuite.Reporting.Models;
using IxsaRen.ProjectCost.WebSuite.Reporting.Services;

namespace IxsaRen.ProjectCost.WebSuite.Reporting
{
    public class Startup
    {
        /// <summary>
        /// One SymmetricSecurityKey, built from the UTF-8 bytes of App:JwtSigningKey, backs both
        /// the validation parameters and the HMAC-SHA256 signing credentials. Tokens signed in
        /// AuthService.BuildToken therefore validate in the bearer middleware and in
        /// GetPrincipalFromExpiredToken.
        /// </summary>
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
            JwtConfiguration = new JwtConfig();
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(configuration.GetValue<string>("App:JwtSigningKey")));
            JwtConfiguration.TokenValidationParameters = GetTokenValidationParameters(key);
            JwtConfiguration.SigningCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256Signature);
            JwtConfiguration.TokenValidator = new JwtSecurityTokenHandler();
            JwtConfiguration.JwtExpiryMinutes = Configuration.GetValue<int>("App:JwtExpiryInMinutes");
        }

        public IConfiguration Configuration { get; }
        /// <summary>
        /// This is static, so it is replaced each time a Startup is constructed, and AuthService
        /// reads it without injection.
        /// </summary>
        internal static JwtConfig JwtConfiguration { get; private set; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddOptions();
            services.Configure<ConnectionConfig>(Configuration.GetSection("ConnectionStrings"));
            services.Configure<AppConfig>(Configuration.GetSection("App"));
            services.AddSingleton<IHttpContextAccessor, HttpContextAccessor>();
            services.AddSingleton<IFileProvider>(new ManifestEmbeddedFileProvider(Assembly.GetEntryAssembly()));
            services.AddSingleton<IConnectionService, ConnectionService>();
            services.AddSingleton<ISqlService, SqlService>();
            services.AddSingleton<IErrorService,ErrorService>();
            // AuthService and every service it takes are registered as singletons, so no
            // shorter-lived service is captured by it.
            services.AddSingleton<IAuthService,AuthService>();
            services.AddCors();
            services.Configure<IISServerOptions>(options => 
            {
              // With automatic authentication off, IIS does not fill HttpContext.User on its own.
              // The Windows identity is authenticated only where the IIS scheme is requested, as
              // the WindowsAuth policy does.
              options.AutomaticAuthentication = false;
              options.AuthenticationDisplayName = Configuration.GetValue<string>("App:Title");
            }); 
            services.AddAuthentication("Bearer")
                 .AddJwtBearer(options =>
                    {
                        // The bearer handler shares the same parameters object that AuthService
                        // clones, so its zero clock skew and lifetime check apply to every
                        // request.
                        options.TokenValidationParameters = JwtConfiguration.TokenValidationParameters;
                    });
            services.AddAuthorization(options =>
            {
              options.AddPolicy("WindowsAuth", policy => 
              {
                
                policy.AuthenticationSchemes.Add(IISDefaults.AuthenticationScheme);
                policy.RequireAuthenticatedUser();
              });
            });

            if(Configuration.GetValue<bool>("App:TraceEnabled")) {
              services.AddApplicationInsightsTelemetry(Configuration);
              services.AddElm(options =>
              {
                  // Only Trace-level messages are kept by the ELM capture and shown on the
                  // "/trace" page.
                  options.Filter = (loggerName, logLevel) =>
                  {
                      if (logLevel.Equals(LogLevel.Trace))
                      {
                          return true;
                      }

                      return false;
                  };

                  options.Path = "/trace";
              });
            }

            services.AddMvc().SetCompatibilityVersion(CompatibilityVersion.Version_2_2);

            // In production, the Angular files will be served from this directory
            services.AddSpaStaticFiles(configuration =>
            {
                configuration.RootPath = "ClientApp/dist";
            });
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IHostingEnvironment env)
        {
            // Registered first so that every later middleware, the MVC routes and the SPA see
            // request paths with "/reporting" removed.
            app.UsePathBase("/reporting");
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Error");   
            }

            if(Configuration.GetValue<bool>("App:SecureHttpOnly")) 
            {
              app.UseHsts();
            }

            if(Configuration.GetValue<bool>("App:HttpsEnabled"))
            {
              app.UseHttpsRedirection();
            }

            if(Configuration.GetValue<bool>("App:TraceEnabled"))
            {
              if(Configuration.GetValue<bool>("App:RemoteTraceEnabled"))
              {
                app.UseElmPage();
              } 
              else
              {
                // Unless remote tracing is enabled, the trace page answers only local requests,
                // while capture below still records every request.
                app.UseWhen(HttpContextFilters.IsLocalRequest, configuration => configuration.UseElmPage());
              }

              app.UseElmCapture();
            }

            // Placed ahead of static files, CORS, authentication, MVC and the SPA, so it wraps all
            // of them in the pipeline.
            app.UseMiddleware<ExceptionMiddleware>();
            app.UseStaticFiles();
            app.UseSpaStaticFiles();
            
            var allowedOrigins = Configuration.GetSection("App:AllowedOrigins").Get<List<string>>();
            // Origins containing "*." also match subdomains, and credentials are allowed together
            // with any method and header.
            app.UseCors(options => options.WithOrigins(allowedOrigins.ToArray())
                                            .SetIsOriginAllowedToAllowWildcardSubdomains()
                                            .AllowAnyMethod().AllowAnyHeader().AllowCredentials()
                                            .Build());

            // Must come before UseMvc so that controllers see the user from the bearer token.
            app.UseAuthentication();

            app.UseMvc(routes =>
            {
                routes.MapRoute(
                    name: "default",
                    template: "{controller}/{action=Index}/{id?}");
            });

            // Registered last, so it catches every request not handled earlier. In development
            // those requests are served by the Angular CLI through the npm "start" script.
            app.UseSpa(spa =>
            {
                spa.Options.SourcePath = "ClientApp";

                if (env.IsDevelopment())
                {
                    spa.UseAngularCliServer(npmScript: "start");
                }
            });
        }

        /// <summary>
        /// Issuer and audience are not validated because BuildToken sets neither. A ClockSkew of
        /// zero removes the default five-minute tolerance, so a token is rejected right at its
        /// expiry.
        /// </summary>
        private TokenValidationParameters GetTokenValidationParameters(SymmetricSecurityKey key)
        {
            return new TokenValidationParameters
            {
                IssuerSigningKey = key,
                ValidateIssuerSigningKey = true,
                ValidateLifetime = true,
                ClockSkew = TimeSpan.Zero,
                ValidateIssuer = false,
                ValidateAudience = false
            };
        }
    }

    public static class HttpContextFilters
    {
        public static bool IsLocalRequest(HttpContext context)
        {
            if (context.Connection.RemoteIpAddress.Equals(context.Connection.LocalIpAddress))
            {
                return true;
            }

            if (System.Net.IPAddress.IsLoopback(context.Connection.RemoteIpAddress))
            {
                return true;
            }

            return false;
        }
    }
}
