/*
 * Hosts the whole client: outside the designer, the constructor wires the startup, exit and
 * unhandled-exception handlers and creates the two module event hubs. Startup makes a busy overlay
 * the root visual and puts a progress indicator inside it; the progress indicator's Content holds
 * the current view. ChangeView swaps views, raising ViewDisposed for the outgoing one before it
 * builds a new control. Busy and NotBusy share a counter so nested callers use one overlay, and
 * they and InProgress remember the focused control so it can be restored. A LoginUserId init
 * parameter starts an automatic session-key-then-login sequence; without it the login view is
 * shown.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public partial class App : Application
	{
		private const string DefaultBusyContent = "Working...";

		/// <summary>
		/// Filled on the first read of IsInDesignMode and reused after that.
		/// </summary>
		private static bool? isInDesignModeField;

		/// <summary>
		/// Busy calls not yet matched by NotBusy; the overlay hides only when this drops below 1.
		/// </summary>
		private int busyCount = 0;
		private BusyIndicator busyIndicator;
		private ProgramData data;
		private ProgressIndicator progressIndicator;
		/// <summary>
		/// The control that had focus when the overlay or progress was raised; Busy, NotBusy and
		/// InProgress share it, so the most recent capture wins.
		/// </summary>
		private Control lastFocusedBeforeBusy;
		/// <summary>
		/// The current view; ChangeView reports it through ViewDisposed when it replaces it.
		/// </summary>
		private View view;

		public App()
		{
			InitializeComponent();

			// The designer gets only InitializeComponent; resources, modules and event handlers
			// are set up only at run time.
			if (!IsInDesignMode)
			{
				AppResources.Initialize();

				this.InitParams = new Dictionary<string, string>();

				this.ApprovalWebSuiteModule = new AppApprovalWebSuiteModule();
				this.TimeExpenseWebSuiteModule = new AppTimeExpenseWebSuiteModule();

				this.Startup += this.Application_Startup;
				this.Exit += this.Application_Exit;
				this.UnhandledException += this.Application_UnhandledException;

				this.ShutdownManager = new ShutdownManager();
			}
		}

		public event EventHandler<ViewDisposedEventArgs> ViewDisposed;

		public event EventHandler<WebSuiteModuleSelectedEventArgs> WebSuiteModuleSelected;

		public static App Current
		{
			get
			{
				return Application.Current as App;
			}
		}

		/// <summary>
		/// Null until Application_Startup runs; ClearData replaces the instance, so callers should
		/// not keep it across a clear.
		/// </summary>
		public static ProgramData Data
		{
			get
			{
				return Current.data;
			}
		}

		public static bool IsInDesignMode
		{
			get
			{
				if (!isInDesignModeField.HasValue)
				{
					isInDesignModeField = DesignerProperties.IsInDesignTool;
				}
				return isInDesignModeField.Value;
			}
		}

		/// <summary>
		/// False while Data is null, for example before startup.
		/// </summary>
		public static bool LoggedIn
		{
			get
			{
				return Data?.LoggedIn ?? false;
			}
		}

		public AppApprovalWebSuiteModule ApprovalWebSuiteModule
		{
			get;
			private set;
		}

		/// <summary>
		/// busyIndicator and progressIndicator are created in Application_Startup, so this and the
		/// wrappers below throw NullReferenceException if used earlier.
		/// </summary>
		public object BusyContent
		{
			get
			{
				return busyIndicator.BusyContent;
			}
			set
			{
				busyIndicator.BusyContent = value;
			}
		}

		public object Content
		{
			get
			{
				return progressIndicator.Content;
			}
		}

		public Dictionary<string, string> InitParams
		{
			get;
			private set;
		}

		public bool InProgress
		{
			get
			{
				return progressIndicator.InProgress;
			}
			// True records the focused control before the indicator shows; false puts focus back
			// on it before hiding.
			set
			{
				if (value)
				{
					lastFocusedBeforeBusy = FocusManager.GetFocusedElement() as Control;
				}
				else
				{
					lastFocusedBeforeBusy?.Focus();
				}
				progressIndicator.InProgress = value;
			}
		}

		public TimeSpan ProgressCompletedDelay
		{
			get
			{
				return progressIndicator.CompletedDelay;
			}
			set
			{
				progressIndicator.CompletedDelay = value;
			}
		}

		public object ProgressContent
		{
			get
			{
				return progressIndicator.ProgressContent;
			}
			set
			{
				progressIndicator.ProgressContent = value;
			}
		}

		public double ProgressValue
		{
			get
			{
				return progressIndicator.ProgressValue;
			}
			set
			{
				progressIndicator.ProgressValue = value;
			}
		}

		public ShutdownManager ShutdownManager
		{
			get;
			private set;
		}

		public AppTimeExpenseWebSuiteModule TimeExpenseWebSuiteModule
		{
			get;
			private set;
		}

		public static void Beep()
		{
			// Pausing and rewinding first lets a second call restart the sound from the beginning
			// even while it is still playing.
			MediaElement beepMediaElement = AppResources.BeepMediaElement;
			beepMediaElement.Pause();
			beepMediaElement.Volume = 1;
			beepMediaElement.Position = TimeSpan.Zero;
			beepMediaElement.Play();
		}

		public void Busy()
		{
			this.Busy(DefaultBusyContent);
		}

		public void Busy(object busyContent)
		{
			// Only the first Busy of a nested series records focus, so inner calls do not
			// overwrite the control focused before the overlay appeared; the content is replaced
			// on every call, so the latest message shows.
			if (!busyIndicator.IsBusy)
			{
				lastFocusedBeforeBusy = FocusManager.GetFocusedElement() as Control;
			}
			busyIndicator.IsBusy = true;
			busyIndicator.BusyContent = busyContent;
			// Example: Busy, Busy, NotBusy leaves the count at 1 and the overlay visible; a second
			// NotBusy hides it.
			busyCount += 1;
		}

		public void ChangeViewToChangePassword(string userId, string currentPassword, PasswordRequirements passwordRequirements)
		{
			ChangeView(View.ChangePassword, userId, currentPassword, passwordRequirements, null);
		}

		public void ChangeViewToError(string errorMessage)
		{
			ChangeView(View.Error, null, null, null, errorMessage);
		}

		public void ChangeViewToLogin()
		{
			ChangeView(View.Login, null, null, null, null);
		}

		public void ChangeViewToMain()
		{
			ChangeView(View.Main, null, null, null, null);
		}

		public void ChangeViewToNone()
		{
			ChangeView(View.None, null, null, null, null);
		}

		public void ClearData()
		{
			this.data = new ProgramData();
		}

		public void NotBusy()
		{
			busyCount -= 1;
			if (busyCount < 1)
			{
				busyIndicator.IsBusy = false;
				busyIndicator.BusyContent = string.Empty;
				// If the saved control refuses focus now, one retry is posted to the dispatcher; a
				// null control skips both tries because null is not equal to false.
				if (lastFocusedBeforeBusy?.Focus() == false)
				{
					Action delayedSetFocus = () =>
					{
						lastFocusedBeforeBusy?.Focus();
					};
					Deployment.Current.Dispatcher.BeginInvoke(delayedSetFocus);
				}
			}
		}

		public void OnWebSuiteModuleSelected(object sender, WebSuiteModule webSuiteModule)
		{
			WebSuiteModuleSelected?.Invoke(sender, new WebSuiteModuleSelectedEventArgs(webSuiteModule));
		}

		private void Application_Exit(object sender, EventArgs e)
		{
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// Makes ShutdownManager callable from the page's JavaScript under that name.
			HtmlPage.RegisterScriptableObject("ShutdownManager", this.ShutdownManager);

			// Keys and values are URL-unescaped; Add throws if two keys unescape to the same text.
			foreach (KeyValuePair<string, string> initParam in e.InitParams)
			{
				InitParams.Add(Uri.UnescapeDataString(initParam.Key), Uri.UnescapeDataString(initParam.Value));
			}
			string loginUserId = null;
			// loginUserId stays null when the parameter is absent, which leads to the login view
			// below.
			InitParams.TryGetValue("LoginUserId", out loginUserId);

			this.data = new ProgramData();

			this.busyIndicator = new BusyIndicator();
			this.busyIndicator.Style = AppResources.BusyIndicatorStyle;
			// With a 500 ms DisplayAfter, operations that finish sooner never show the overlay.
			this.busyIndicator.DisplayAfter = new TimeSpan(0, 0, 0, 0, 500);
			this.busyIndicator.HorizontalAlignment = HorizontalAlignment.Stretch;
			this.busyIndicator.VerticalAlignment = VerticalAlignment.Stretch;
			this.RootVisual = this.busyIndicator;

			this.progressIndicator = new ProgressIndicator();
			this.progressIndicator.Style = AppResources.ProgressIndicatorStyle;
			this.progressIndicator.CompletedDelay = new TimeSpan(0, 0, 0, 1);
			this.progressIndicator.DisplayAfter = new TimeSpan(0, 0, 0, 0, 500);
			this.progressIndicator.HorizontalAlignment = HorizontalAlignment.Stretch;
			this.progressIndicator.VerticalAlignment = VerticalAlignment.Stretch;
			this.progressIndicator.IsTabStop = false;
			// Nesting is busy overlay, then progress indicator, then the view control set by
			// ChangeView.
			this.busyIndicator.Content = this.progressIndicator;

			if (!string.IsNullOrWhiteSpace(loginUserId))
			{
				// Runs when Login completes and matches the Busy call below with one NotBusy.
				// MustChangePassword passes a null current password, so ChangePasswordControl
				// keeps its current-password row visible.
				Action<LoginResponse> loginCallback = (LoginResponse loginResponse) =>
				{
                    Current.NotBusy();
					if (loginResponse != null)
					{
						switch (loginResponse.Status)
						{
							case LoginStatus.MustChangePassword:
								Current.ChangeViewToChangePassword(loginUserId, null, loginResponse.SystemSettings.PasswordRequirements);
								break;
							case LoginStatus.Ok:
								Current.ChangeViewToMain();
								break;
							case LoginStatus.InvalidCredentials:
								MessageWindow.Show("Single Sign-On failed: Credentials are invalid");
								Current.ChangeViewToLogin();
								break;
							default:
								MessageWindow.Show(loginResponse.Message);
								Current.ChangeViewToLogin();
								break;
						}
					}
					else
					{
						// A null response falls back to the login view with no message.
						Current.ChangeViewToLogin();
					}
				};

				Action<string> getSessionKeyCallback = (string errorMessage) =>
				{
					// An empty error means the session key was obtained; login follows, and
					// NotBusy is left to loginCallback so the Busy is released only once.
					if (string.IsNullOrWhiteSpace(errorMessage))
					{
						// "{WindowsIdentity}" is sent as the user id, with empty password fields.
						Data.Login("{WindowsIdentity}", string.Empty, string.Empty, loginCallback);
					}
					else
					{
						Current.NotBusy();
						Current.ChangeViewToError(errorMessage);
					}
				};
				Data.GetSessionKey(getSessionKeyCallback);

				// The overlay covers both the session-key request and the login request; every
				// path through the two callbacks calls NotBusy once.
				Current.Busy("Logging In...");
			}
			else
			{
				ChangeViewToLogin();
			}

			// Builds an accelerator string from the modifiers and key. Example: Ctrl and Alt with
			// key P gives "CTRL-ALT-P". Shift counts only together with Ctrl or Alt, so shifted
			// typing alone never matches.
			this.RootVisual.KeyUp += delegate (object s, KeyEventArgs keyArgs)
			{
				char keyChar = keyArgs.GetAsciiKey(true);
				List<string> modifierList = new List<string>();
				if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
				{
					modifierList.Add("CTRL");
				}
				if ((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
				{
					modifierList.Add("ALT");
				}
				if (modifierList.Count > 0 && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
				{
					modifierList.Add("SHFT");
				}

				if (modifierList.Count > 0 && keyChar != '\0')
				{
					// Only a TabItem match is acted on: it is selected and the key event is marked
					// handled.
					if (this.RootVisual.FindChildByAcceleratorKey(string.Format("{0}-{1}", string.Join("-", modifierList), keyChar)) is TabItem tabItem)
					{
						tabItem.IsSelected = true;
						keyArgs.Handled = true;
					}
				}
			};
		}

		private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs args)
		{
			// The exception is marked handled, then sent to the service's LogClientError; when
			// that call completes, the page body is replaced with an error banner.
			args.Handled = true;
			try
			{
				LogClientErrorRequest request = new LogClientErrorRequest();
				request.Context = Data.GetEncryptedSessionContext();

				request.ErrorMessage = args.ExceptionObject.ToString();

				ProjectCostServiceClient client = new ProjectCostServiceClient();
				client.LogClientErrorCompleted += (object s, LogClientErrorCompletedEventArgs e) =>
				{
					// The message stays empty unless the service reports success, so the error
					// number appears only when logging worked; any exception while reading the
					// result is swallowed.
					string message = string.Empty;

					try
					{
						client.CloseAsync();
						client = null;

						if (!e.Cancelled && e.Error == null && e.Result.Success)
						{
							message = string.Format("Check Error Log (Error Number: {0})", e.Result.ErrorNumber);
						}
					}
					catch { }

					Action delayedEvalDocument = () =>
					{
						HtmlPage.Window.Eval(string.Format("this.document.body.innerHTML = \"<div style='text-align:center'><h2>Unhandled Error in Silverlight Application</h2></div><div style='text-align:center'>{0}</div>\"", message));
					};
					Deployment.Current.Dispatcher.BeginInvoke(delayedEvalDocument);
				};
				client.LogClientErrorAsync(request);
			}
			catch { }
		}

		private void ChangeView(View newView, string userId, string currentPassword, PasswordRequirements passwordRequirements, string errorMessage)
		{
			// ViewDisposed fires with the outgoing view before Content is replaced.
			OnViewDisposed(this.view);
			this.view = newView;
			switch (newView)
			{
				// None and any unlisted value leave the indicator empty.
				case View.None:
				default:
					progressIndicator.Content = null;
					break;
				case View.Login:
					progressIndicator.Content = new LoginControl();
					break;
				case View.ChangePassword:
					progressIndicator.Content = new ChangePasswordControl(userId, currentPassword, passwordRequirements);
					break;
				case View.Main:
					progressIndicator.Content = new MainControl();
					break;
				case View.Error:
					progressIndicator.Content = new ErrorControl(errorMessage);
					break;
			}
			// Each view switch hands keyboard focus back to the plugin.
			HtmlPage.Plugin.Focus();
		}

		private void OnViewDisposed(View viewDisposed)
		{
			ViewDisposed?.Invoke(this, new ViewDisposedEventArgs(viewDisposed));
		}
	}
}
