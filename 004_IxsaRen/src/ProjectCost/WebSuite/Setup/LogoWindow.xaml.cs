/*
 * Modal dialog for viewing and replacing the logo held by the setup view model. Picking a JPG file
 * copies it into fileMemoryStream and shows a preview; this pending stream is what marks unsaved
 * changes. HandleChanges either passes the stream to SetLogo or drops it. OK, Cancel, a new pick
 * and the Closing prompt all call it. Closing the window disposes the remaining streams.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Controls;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	/// <summary>
	/// Interaction logic for LogoWindow.xaml
	/// </summary>
	internal partial class LogoWindow : Window, IDisposable
	{
		private bool isDisposed;
		private OpenLogoWindowEventArgs args;
		private MemoryStream fileMemoryStream;
		private MemoryStream imageMemoryStream;

		#region Constructors
		private LogoWindow(OpenLogoWindowEventArgs args)
        {
            InitializeComponent();
			this.args = args;

			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				Loaded += (s, e) =>
				{
					try
					{
						logoImage.Source = args.SetupViewModel.Logo;
					}
					catch (Exception X)
					{
						MessageBox.Show(this, X.Message, string.Format("{0}.{1}", nameof(LogoWindow), nameof(Loaded)));
					}
				};

				// A pending pick triggers a prompt: Yes saves it, No discards it, Cancel keeps the
				// window open. OK and Cancel clear the stream before closing, so they skip this
				// prompt.
				Closing += (s, e) => {
					if (fileMemoryStream != null)
                    {
						var result = MessageBox.Show(this, "Save Changes?", "Changed", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
						switch (result)
                        {
							case MessageBoxResult.Cancel:
								e.Cancel = true;
								break;

							case MessageBoxResult.Yes:
								HandleChanges(false);
								break;

							case MessageBoxResult.No:
								HandleChanges(true);
								break;
						}
                    }
                };

				Closed += (s, e) => Dispose();

                Initialize_Buttons();
			}
		}

		public static bool? ShowDialog(Window owner, OpenLogoWindowEventArgs args)
		{
			var retval = new LogoWindow(args) { Owner = owner };
			return retval.ShowDialog();
		}
		#endregion

		#region IDisposable Members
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
					fileMemoryStream?.Dispose();
					imageMemoryStream?.Dispose();
				}

				// Cleared even when not disposing, so later checks see no pending change.
				fileMemoryStream = null;
				imageMemoryStream = null;
				isDisposed = true;
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// File names containing unusual characters make the OpenFileDialog
		/// behave badly (see http://support.microsoft.com/kb/905636).  To get
		/// around this issue, shortly after the dialog opens we send it
		/// keystrokes that select all of the file name text.
		/// </summary>
		private static void FileDialogFix(FileDialog fileDialog)
		{
			var timer = new DispatcherTimer();
			var tickCount = 0;

			// The timer ticks every 70 milliseconds while the dialog is open.
			timer.Interval = new TimeSpan(0, 0, 0, 0, 70);
			timer.Tick += (s, e) =>
			{
				if (fileDialog != null)
				{
					System.Windows.Forms.SendKeys.SendWait("{HOME}");
					System.Windows.Forms.SendKeys.SendWait("^(a)");
					timer.Stop();
				}

				if (++tickCount > 3) timer.Stop();
			};

			timer.Start();
		}

		private void ChangeButton_Click(object sender, RoutedEventArgs e)
		{
			var dlg = new OpenFileDialog();
			dlg.DefaultExt = ".jpg";
			dlg.Filter = "JPG files (*.jpg)|*.jpg";
			dlg.Title = "Select Logo Image";

			FileDialogFix(dlg);

			// Show open file dialog box
			var result = dlg.ShowDialog(this);

			// Process open file dialog box results
			if (result == true)
			{
				try
				{
					// Discards any earlier unsaved pick before the new file is read.
					HandleChanges(true);

					fileMemoryStream = new MemoryStream();

					using (var inputStream = dlg.OpenFile())
					{
						inputStream.CopyTo(fileMemoryStream);
					}

					// CopyTo leaves the position at the end, so the stream is rewound for the
					// bitmap to read the image from the start.
					fileMemoryStream.Position = 0;
					var bitmap = new BitmapImage();
					bitmap.BeginInit();
					// The stream is kept, not disposed, because HandleChanges later passes it to
					// SetLogo.
					bitmap.StreamSource = fileMemoryStream;
					bitmap.EndInit();

					logoImage.Source = bitmap;
				}
				catch (Exception X)
				{
					// Drops the partly read stream so that closing will not offer to save it.
					HandleChanges(true);
					MessageBox.Show( this, string.Format("Error reading image file: {0}", X.Message), "Error", MessageBoxButton.OK,  MessageBoxImage.Error);
				}
			}
		}

		private void HandleChanges(bool discard)
        {
			// Saves only when asked and a pick is pending; the stream is released afterwards in
			// either case.
			if (!discard && fileMemoryStream != null)
            {
				args.SetupViewModel.SetLogo( fileMemoryStream);
            }

			fileMemoryStream?.Dispose();
			fileMemoryStream = null;
		}

		private void Initialize_Buttons()
        {
			cancelButton.Click += (s, e) =>
			{
				HandleChanges(true);
				DialogResult = false;
			};

			changeButton.Click += ChangeButton_Click;

			okButton.Click += (s, e) =>
			{
				// Saving before setting DialogResult clears the pending stream, so Closing does
				// not prompt.
				HandleChanges(false);
				DialogResult = true;
			};
		}
		#endregion
	}
}
