/*
 * Modal dialog listing how IIS hosts the Web Suite. The list is built in the constructor, so the
 * server query runs before the window is shown. GetIISInfo matches the folder of the view model's
 * web.config path against the physical paths of IIS virtual directories. It turns the first
 * match's site name, application path, authentication settings and bindings into name/value rows.
 * Any exception replaces the list with a single error row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Web.Administration;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	internal partial class IISInfoWindow : Window
	{
		/// <summary>
		/// One label and value row shown in the dataItems list.
		/// </summary>
		private class Data
        {
            #region Constructors
            public Data(string name, string value)
			{
				DataName = name;
				DataValue = value;
			}
			#endregion

			#region Properties
			public string DataName { get; private set; }
			public string DataValue { get; private set; }
            #endregion
        }

        private IISInfoWindow(OpenIISInfoWindowEventArgs args)
		{
            InitializeComponent();

			dataItems.ItemsSource = GetIISInfo(args);
		}

		public static bool? ShowDialog(Window owner, OpenIISInfoWindowEventArgs args)
		{
			var retval = new IISInfoWindow(args) { Owner = owner };
			return retval.ShowDialog();
		}

		const string AnonymousAuthenticationSection = "system.webServer/security/authentication/anonymousAuthentication";
		const string WindowsAuthenticationSection = "system.webServer/security/authentication/windowsAuthentication";

        #region Private Functions
        private static ObservableCollection<Data> GetIISInfo(OpenIISInfoWindowEventArgs args)
		{
			var retval = new ObservableCollection<Data>();

			try
			{
				var webPathname = System.IO.Path.GetDirectoryName(args.SetupViewModel.WebConfigFilePath);
				// Both sides of the comparison go through NormalizePath, so IIS paths and the
				// web.config folder are compared in the same form.
				var path = webPathname.NormalizePath();
                string siteName = null;
                string appPath = null;
				var anonymousAuthentication = false;
				var windowsAuthentication = false;
                var httpBindings = new List<string>();
                var httpsBindings = new List<string>();

#pragma warning disable IDE0068 // Use recommended dispose pattern
                var serverManager = new ServerManager();
#pragma warning restore IDE0068 // Use recommended dispose pattern

                using (serverManager)
                {
                    // Flattens every site, application and virtual directory and keeps the first
                    // one whose normalized physical path equals the web folder; later matches are
                    // ignored.
                    var siteInfo = serverManager.Sites.SelectMany(site => site.Applications,
                                                (site, app) => new { site, app })
                                             .SelectMany(a => a.app.VirtualDirectories, (a, dir) => new { a, dir })
                                             .Where(a => a.dir.PhysicalPath.NormalizePath() == path)
                                             .Select(a => new { site = a.a.site, app = a.a.app })
                                             .FirstOrDefault();

                    if (siteInfo != null)
                    {
                        siteName = siteInfo.site.Name;
                        appPath = siteInfo.app.Path;
                        // Configuration location for the application, e.g. site "Default Web Site"
                        // with application path "/WebSuite" gives "Default Web Site/WebSuite".
                        var path2 = siteInfo.site.Name + siteInfo.app.Path;
                        var section = serverManager.GetApplicationHostConfiguration().GetSection(AnonymousAuthenticationSection, path2);
                        // A missing section, or an enabled value that is not a bool, counts as
                        // disabled.
                        anonymousAuthentication = (section?["enabled"] as bool?) == true;

                        section = serverManager.GetApplicationHostConfiguration().GetSection(WindowsAuthenticationSection, path2);
                        windowsAuthentication = (section?["enabled"] as bool?) == true;

                        httpBindings.AddRange(siteInfo.site.Bindings.Where(b => b.Protocol == "http").Select(b => b.BindingInformation));
                        httpsBindings.AddRange(siteInfo.site.Bindings.Where(b => b.Protocol == "https").Select(b => b.BindingInformation));
                    }
                }

                // siteName stays null when no virtual directory matched, which selects the
                // not-found row.
                if (siteName != null)
				{
                    retval.Add(new Data("IIS Site Name", siteName));
                    retval.Add(new Data("Application Path", appPath));
					retval.Add(new Data("Anonymous Authentication", anonymousAuthentication ? "Enabled" : "Disabled"));
					retval.Add(new Data("Windows Authentication", windowsAuthentication ? "Enabled" : "Disabled"));

                    if (httpBindings.Any())
					{
						foreach (var binding in httpBindings)
						{
							// Binding information has the form IP:port:host. For example,
							// "*:443:shop.example" becomes "IP: *, Port: 443, Host: shop.example",
							// and "*:80:" leaves out the empty host. Any other number of parts is
							// shown unparsed.
							var parts = binding.Split(':');
							if (parts.Length == 3)
							{
                                var host = !string.IsNullOrWhiteSpace(parts[2]) ? $", Host: {parts[2]}" : string.Empty;
                                retval.Add(new Data("Http Binding", $"IP: {parts[0]}, Port: {parts[1]}{host}"));
							}
							else
							{
								retval.Add(new Data("Http Binding", binding));
							}
						}
					}
					else
						retval.Add(new Data("Http Binding", "None"));

					// Formatted the same way as the http bindings.
					if (httpsBindings.Any())
                    {
						foreach ( var binding in httpsBindings)
						{
							var parts = binding.Split(':');
							if (parts.Length == 3)
							{
								var host = !string.IsNullOrWhiteSpace(parts[2]) ? $", Host: {parts[2]}" : string.Empty;
								retval.Add(new Data("Https Binding", $"IP: {parts[0]}, Port: {parts[1]}{host}"));
							}
							else
							{
								retval.Add(new Data("Https Binding", binding));
							}
						}
                    }
                    else
						retval.Add(new Data("Https Binding", "None"));
				}
				else
					retval.Add(new Data("IIS Site not found for path", path));
			}
			catch (Exception X)
			{
				// Rows gathered before the failure are discarded.
				retval = new ObservableCollection<Data>();
				retval.Add(new Data("Unexpected Error", X.Message));
			}

			return retval;
		}
        #endregion
    }
}
