/*
 * Finds the IIS site and application whose virtual directory maps to the parent folder of the
 * setup's web.config directory, and shows the site name, application path, authentication state
 * and bindings as name/value rows in a modal window. The rows are built once, in the constructor,
 * from the event arguments. Building them also rebuilds the view model's AllowedOrigins list from
 * the site's HTTP and HTTPS bindings. The view model reference is stored only later, when the
 * window loads. A failure while reading IIS configuration leaves a single error row instead of a
 * partial list.
 */
using Microsoft.Web.Administration;
using IxsaRen.Reporting.WebSuite.Setup.Extensions;
using IxsaRen.Reporting.WebSuite.Setup.Models;
using IxsaRen.Reporting.WebSuite.Setup.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace IxsaRen.Reporting.WebSuite.Setup
{
    /// <summary>
    /// Interaction logic for IISInfoWindow.xaml
    /// </summary>
    internal partial class IISInfoWindow : Window
    {
        /// <summary>
        /// Assigned in the Loaded handler, so it is still unset while the constructor runs
        /// GetIISInfo; that method reads the view model from its argument instead.
        /// </summary>
        private SetupViewModel setupViewModel = null!;
        /// <summary>
        /// Configuration section paths looked up in applicationHost.config for the matched site and
        /// application; only their enabled attribute is read.
        /// </summary>
        private const string AnonymousAuthenticationSection = "system.webServer/security/authentication/anonymousAuthentication";
        private const string WindowsAuthenticationSection = "system.webServer/security/authentication/windowsAuthentication";

        private IISInfoWindow(OpenIISInfoWindowEventArgs args)
        {
            this.InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Loaded += ((object s, RoutedEventArgs e) =>
                {
                    try
                    {
                        this.setupViewModel = args.SetupViewModel;
                    }
                    catch (Exception error)
                    {
                        _ = MessageBox.Show(this, error.Message, "AdvancedWindow.Loaded");
                    }
                });
            }

            // Filled synchronously here, so opening the window waits on reading IIS configuration
            // through ServerManager.
            dataItems.ItemsSource = GetIISInfo(args);
        }

        /// <summary>
        /// Creates the window owned by the caller and shows it modally, returning whatever WPF's
        /// ShowDialog reports when it closes.
        /// </summary>
        public static bool? ShowDialog(Window owner, OpenIISInfoWindowEventArgs args)
        {
            IISInfoWindow window = new(args)
            {
                Owner = owner
            };
            return window.ShowDialog();
        }

        /// <summary>
        /// One label/value row for the dataItems list; both values are fixed through the primary
        /// constructor.
        /// </summary>
        class Data(string name, string value)
        {
            public string DataName { get; private set; } = name;
            public string DataValue { get; private set; } = value;
        }

        /// <summary>
        /// The directory holding web.config is normalized first and then its parent is taken, so if
        /// web.config sits in C:\inetpub\reports\api the search looks for a virtual directory whose
        /// normalized physical path equals C:\inetpub\reports.
        /// </summary>
        private ObservableCollection<Data> GetIISInfo(OpenIISInfoWindowEventArgs args)
        {
            ObservableCollection<Data> data = [];
            try
            {
                string webAppPath = Path.GetDirectoryName(args.SetupViewModel.WebConfigFilePath)!.NormalizePath();
                string parentPath = Directory.GetParent(webAppPath)!.ToString();
                string? siteName = null;
                string? applicationPath = null;
                bool anonAuth = false;
                bool winAuth = false;
                List<Binding> bindings = [];
                List<Binding> bindingsHttps = [];
                using (ServerManager serverManager = new())
                {
                    // Flattens sites into site, application and virtual directory combinations and
                    // keeps the first whose normalized physical path equals parentPath. With
                    // several matches the first in ServerManager's enumeration order wins, and
                    // with none the result is null.
                    var result = serverManager.Sites.SelectMany(site => site.Applications, (site, app) => new { site, app }).SelectMany(a => a.app.VirtualDirectories, (a, dir) => new { a, dir }).Where(a => a.dir.PhysicalPath.NormalizePath() == parentPath).Select(a => new { site = a.a.site, app = a.a.app }).FirstOrDefault();
                    if (result != null)
                    {
                        siteName = result.site.Name;
                        applicationPath = result.app.Path;
                        // Location path in applicationHost.config form: site "Default Web Site"
                        // with application "/Reports" gives "Default Web Site/Reports", and the
                        // root application "/" gives "Default Web Site/".
                        string location = result.site.Name + result.app.Path;
                        // The pattern match is false when the section is missing or enabled is not
                        // a boxed true, so either flag then shows as Disabled.
                        anonAuth = serverManager.GetApplicationHostConfiguration().GetSection(AnonymousAuthenticationSection, location)?["enabled"] is true;
                        winAuth = serverManager.GetApplicationHostConfiguration().GetSection(WindowsAuthenticationSection, location)?["enabled"] is true;
                        // Only bindings whose protocol is exactly "http" or "https" are kept;
                        // others, such as net.tcp, are left out of both the rows and the origins.
                        bindings.AddRange(result.site.Bindings.Where(b => b.Protocol == "http"));
                        bindingsHttps.AddRange(result.site.Bindings.Where(b => b.Protocol == "https"));
                    }
                }
                // siteName is set only inside the match branch, so null here means no virtual
                // directory matched.
                if (siteName != null)
                {
                    data.Add(new Data("IIS Site Name", siteName));
                    data.Add(new Data("Application Path", applicationPath));
                    data.Add(new Data("Anonymous Authentication", anonAuth ? "Enabled" : "Disabled"));
                    data.Add(new Data("Windows Authentication", winAuth ? "Enabled" : "Disabled"));
                    // The origins are rebuilt only when a site matched; if none matches, the
                    // earlier entries are kept.
                    args.SetupViewModel.AllowedOrigins.Clear();
                    if (bindings.Any())
                    {
                        foreach (Binding binding in bindings)
                        {
                            StringBuilder sbAllowedOrigin = new();
                            _ = sbAllowedOrigin.Append("http://");
                            if (string.IsNullOrEmpty(binding.Host))
                                _ = sbAllowedOrigin.Append("localhost");
                            else
                                _ = sbAllowedOrigin.Append(binding.Host);
                            _ = sbAllowedOrigin.Append(":");
                            _ = sbAllowedOrigin.Append(binding.EndPoint.Port);
                            _ = sbAllowedOrigin.Append("/");
                            args.SetupViewModel.AllowedOrigins.Add(sbAllowedOrigin.ToString());
                            // BindingInformation has the form IP:port:host, so "*:80:" shows as
                            // "IP: *, Port: 80" with no host part. An IPv6 address adds colons,
                            // the split then yields more than three parts, and the raw string is
                            // shown instead.
                            string[] values = binding.BindingInformation.Split(':');
                            if (values.Length == 3)
                            {
                                string host = (!string.IsNullOrWhiteSpace(values[2])) ? ", Host: " + values[2] : string.Empty;
                                data.Add(new Data("Http Binding", "IP: " + values[0] + ", Port: " + values[1] + host));
                            }
                            else
                            {
                                data.Add(new Data("Http Binding", binding.BindingInformation));
                            }
                        }
                    }
                    else
                    {
                        data.Add(new Data("Http Binding", "None"));
                    }

                    if (bindingsHttps.Any())
                    {
                        foreach (Binding binding in bindingsHttps)
                        {
                            StringBuilder sbAllowedOrigin = new();
                            _ = sbAllowedOrigin.Append("https://");
                            if (string.IsNullOrEmpty(binding.Host))
                                _ = sbAllowedOrigin.Append("localhost");
                            else
                                _ = sbAllowedOrigin.Append(binding.Host);
                            _ = sbAllowedOrigin.Append(":");
                            _ = sbAllowedOrigin.Append(binding.EndPoint.Port);
                            _ = sbAllowedOrigin.Append("/");
                            args.SetupViewModel.AllowedOrigins.Add(sbAllowedOrigin.ToString());
                            string[] values = binding.BindingInformation.Split(':');
                            if (values.Length == 3)
                            {
                                string host = !string.IsNullOrWhiteSpace(values[2]) ? ", Host: " + values[2] : string.Empty;
                                data.Add(new Data("Https Binding", "IP: " + values[0] + ", Port: " + values[1] + host));
                            }
                            else
                            {
                                data.Add(new Data("Https Binding", binding.BindingInformation));
                            }
                        }
                    }
                    else
                    {
                        data.Add(new Data("Https Binding", "None"));
                    }
                }
                else
                {
                    data.Add(new Data("IIS Site not found for path", webAppPath));
                }
            }
            catch (Exception ex)
            {
                // A fresh collection discards rows added before the failure, so the window shows
                // only the error message.
                data = [];
                data.Add(new Data("Unexpected Error", ex.Message));
            }
            return data;
        }

    }
}
