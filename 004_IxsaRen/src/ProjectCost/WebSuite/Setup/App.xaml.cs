/*
 * Startup for the setup tool: it finds the Web Suite folder, checks it and opens the main window.
 * OnStartup first tries the parent of the executable's folder. If that fails validation, it hands
 * ValidateLocation and Continue to a folder-picker window as callbacks. Continue validates again,
 * makes the folder the current directory and shows SetupMainWindow, which Dispose later releases.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using System.Security.Policy;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	internal partial class App : Application, IDisposable
	{
		/// <summary>
		/// These paths are relative and resolve against the current directory, which Continue sets
		/// to the validated folder.
		/// </summary>
		public const string SessionKeyPathname = "bin\\SessionKey.xml";
		public const string WebConfigPathname = "Web.Config";
		public const string WebDllPathname = "bin\\IxsaRen.ProjectCost.WebSuite.Web.dll";
		public const string XapPathname = "ClientBin\\WebSuiteClient.xap";

		/// <summary>
		/// Null until IsInDesignMode is first read, then cached for the rest of the process.
		/// </summary>
		private static bool? isInDesignModeField;
		private bool isDisposed;
		private SetupMainWindow setupMainWindow;

		public static bool IsInDesignMode
		{
			get
			{
				if (!isInDesignModeField.HasValue)
				{
					var prop = System.ComponentModel.DesignerProperties.IsInDesignModeProperty;
					// Uses the default metadata value of the design-mode property as registered
					// for FrameworkElement, not the value of a live element.
					isInDesignModeField = (bool)System.ComponentModel.DependencyPropertyDescriptor.FromProperty(prop, typeof(FrameworkElement)).Metadata.DefaultValue;
				}

				return isInDesignModeField.Value;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!isDisposed)
			{
				if (disposing)
				{
					setupMainWindow?.Dispose();
				}

				isDisposed = true;
			}
		}

		protected override void OnExit(ExitEventArgs e)
		{
			base.OnExit(e);
		}

		protected override void OnStartup(StartupEventArgs args)
		{
			base.OnStartup(args);

			Current.DispatcherUnhandledException += (s, e) =>
			{
				MessageBox.Show(e.Exception.ToString());
			};

			AppDomain.CurrentDomain.UnhandledException += (s, e) =>
			{
				MessageBox.Show(e.ExceptionObject.ToString());
			};

			// The folder above the executable's folder, e.g. an executable in C:\Site\Setup gives
			// C:\Site.
			string pathname = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;

			if (ValidateLocation(pathname))
				Continue(pathname);
			else
			{
				LocateWorkingFolderWindow locateWorkingFolderWindow = new LocateWorkingFolderWindow();
				locateWorkingFolderWindow.SetValidateAndContinue(ValidateLocation, Continue);
				locateWorkingFolderWindow.ShowDialog();
			}
		}

		private void Continue(string pathname)
        {
			// Validated again here because this method is also reached through the folder picker's
			// callback.
			if (ValidateLocation(pathname))
			{
                // Set before the main window is created, so relative paths such as the constants
                // above resolve under this folder.
                Directory.SetCurrentDirectory(pathname);

                setupMainWindow = new SetupMainWindow();
				setupMainWindow.Show();
			}
            else
                MessageBox.Show("Invalid Working Directory");
        }

		private bool ValidateLocation(string pathname)
		{
			string message;
			// The explanatory message is discarded; only the verdict is used.
			return ValidateLocation(pathname, out message);
		}

		private bool ValidateLocation(string pathname, out string message)
		{
			message = string.Empty;

			bool webConfigFound = false;
			bool versionMatches = false;
			bool xapFound = false;

			if (!string.IsNullOrWhiteSpace(pathname))
			{
				xapFound = File.Exists(Path.Combine(pathname, XapPathname));
				webConfigFound = File.Exists(Path.Combine(pathname, WebConfigPathname));

				AppDomain domain = null;

				try
				{
					var domainSetup = AppDomain.CurrentDomain.SetupInformation;
					var evidence = AppDomain.CurrentDomain.Evidence;
					// The web DLL is loaded through a ReflectAssembly proxy inside a separate
					// domain, so the finally block can unload it instead of it staying in this
					// process.
					domain = AppDomain.CreateDomain("ValidateDomain", evidence, domainSetup);
					var ra = (ReflectAssembly)domain.CreateInstanceAndUnwrap(typeof(ReflectAssembly).
							 Assembly.FullName, typeof(ReflectAssembly).FullName);

					ra.LoadAssembly(Path.Combine(pathname, WebDllPathname));

					string webFileVersion = ra.FileVersion;
					string webInformationalVersion = ra.InformationalVersion;

					var assemblyFileVersion = Assembly.GetExecutingAssembly().GetCustomAttributes().OfType<AssemblyFileVersionAttribute>().FirstOrDefault()?.Version;
					var assemblyInformationalVersion = Assembly.GetExecutingAssembly().GetCustomAttributes().OfType<AssemblyInformationalVersionAttribute>().FirstOrDefault()?.InformationalVersion;

					// Both the file version and the informational version of the web DLL must
					// equal those of this executable.
					if (webFileVersion == assemblyFileVersion && webInformationalVersion == assemblyInformationalVersion)
						versionMatches = true;

					// Affects only the message; a missing component takes precedence over a
					// version mismatch.
					if (string.IsNullOrWhiteSpace(webFileVersion) || string.IsNullOrWhiteSpace(webInformationalVersion) || !xapFound || !webConfigFound)
						message = $"Web Suite components not found at this location.";
					else if (!versionMatches)
						message = "Setup version does not match Web Suite version.";
				}
				catch (Exception X)
				{
					// On failure versionMatches stays false, so the location is rejected.
					MessageBox.Show(X.Message);
				}
				finally
				{
					if (domain != null)
						AppDomain.Unload(domain);
				}

			}

			// True only when web.config and the xap exist and both versions match; a blank path
			// returns false with an empty message.
			return webConfigFound && versionMatches && xapFound;
		}
	}
}
