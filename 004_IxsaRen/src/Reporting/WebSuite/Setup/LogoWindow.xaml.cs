/*
 * Shows a modal window where the user picks a JPG file that is copied into memory and previewed in
 * logoImage. A non-null fileMemoryStream marks a picked image that has been neither accepted nor
 * cancelled. The OK and Cancel buttons clear it through HandleChanges before setting DialogResult,
 * so closing that way skips the save prompt, while closing by other means asks the user first. The
 * Closed event disposes the streams.
 */
using Microsoft.Win32;
using IxsaRen.Reporting.WebSuite.Setup.Models;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace IxsaRen.Reporting.WebSuite.Setup
{
    /// <summary>
    /// Interaction logic for LogoWindow.xaml
    /// </summary>
    internal partial class LogoWindow : Window
    {
        private bool isDisposed;

        private OpenLogoWindowEventArgs args;

        /// <summary>
        /// Holds the picked file's bytes and backs the previewed BitmapImage; while non-null,
        /// closing the window triggers the save prompt.
        /// </summary>
        private MemoryStream? fileMemoryStream;
        private MemoryStream? imageMemoryStream;
        private LogoWindow(OpenLogoWindowEventArgs args)
        {
            this.InitializeComponent();
            this.args = args;

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Loaded += ((s, e) =>
                {
                });
                // Cancel keeps the window open; Yes and No both end in HandleChanges, which drops
                // the stream whatever its argument, and the window then closes.
                Closing += ((s, e) =>
                {
                    if (this.fileMemoryStream != null)
                    {
                        switch (MessageBox.Show(this, "Save Changes?", "Changed", MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
                        {
                            case MessageBoxResult.Cancel:
                                e.Cancel = true;
                                return;
                            case MessageBoxResult.Yes:
                                HandleChanges(false);
                                break;
                            case MessageBoxResult.No:
                                HandleChanges(true);
                                break;
                            default:
                                break;
                        }
                    }
                });
                Closed += ((s, e) =>
                {
                    this.Dispose();
                });
                // Button handlers are wired only outside design mode, so the designer preview has
                // none.
                Initialize_Buttons();
            }
        }

        public static bool? ShowDialog(System.Windows.Window owner, OpenLogoWindowEventArgs args)
        {
            LogoWindow window = new(args)
            {
                Owner = owner
            };
            return window.ShowDialog();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The isDisposed flag makes repeated calls do nothing; the fields are nulled even when
        /// disposing is false, but the streams are then not disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    this.fileMemoryStream?.Dispose();
                    this.imageMemoryStream?.Dispose();
                }
                this.fileMemoryStream = null;
                this.imageMemoryStream = null;
                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Starts a 70 ms dispatcher timer before the dialog is shown, so its ticks run inside the
        /// dialog's modal message loop and the keystrokes reach the dialog. With a non-null dialog
        /// the first tick sends the keys and stops the timer; with null nothing is sent and the
        /// counter stops it on the fourth tick, about 280 ms after start.
        /// </summary>
        private static void FileDialogFix(FileDialog? fileDialog)
        {
            DispatcherTimer timer = new DispatcherTimer();
            int tickCount = 0;

            //reduce from 100ms to 70ms to try to snap in faster than a user can figure out what to do
            timer.Interval = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 0, milliseconds: 70);

            timer.Tick += new EventHandler((s, e) =>
            {
                if (fileDialog != null)
                {
                    //after the assumed popup from ShowDialog, send the following key commands:
                    //	1) "Home" moves "focus" onto the output <TextBox> within the dialog form
                    //	2) "Ctrl+A" selects all of its text
                    System.Windows.Forms.SendKeys.SendWait(keys: "{HOME}");
                    System.Windows.Forms.SendKeys.SendWait(keys: "^(a)");

                    //got what we want; no need to keep going. kill the timer.
                    timer.Stop();
                }

                //seems like "keys" aren't always sent on the first try, so let's try up to 3 times before stopping.
                if (++tickCount > 3)
                {
                    timer.Stop();
                }
            });
            timer.Start();
        }

        private void ChangeButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new()
            {
                DefaultExt = ".jpg",
                Filter = "JPG files (*.jpg)|*.jpg",
                Title = "Select Logo Image"
            };
            // Has to run before ShowDialog, which blocks until the dialog closes.
            FileDialogFix(openFileDialog);

            if (openFileDialog.ShowDialog(this) == true)
            {
                try
                {
                    // Drops any previously picked image before reading the new one, so only one
                    // stream is held at a time.
                    this.HandleChanges(true);
                    fileMemoryStream = new();
                    // Copying into memory lets the file be closed right away while the image still
                    // reads from the in-memory stream.
                    using (Stream s = openFileDialog.OpenFile())
                    {
                        s.CopyTo(this.fileMemoryStream);
                    }
                    // CopyTo leaves the stream at its end; without rewinding, BitmapImage would
                    // start reading at the end and find no image data.
                    fileMemoryStream.Position = 0;
                    BitmapImage img = new();
                    img.BeginInit();
                    img.StreamSource = fileMemoryStream;
                    img.EndInit();
                    this.logoImage.Source = img;
                }
                catch (Exception ex)
                {
                    _ = MessageBox.Show(this, "Error reading image file: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Disposes and clears fileMemoryStream whatever discard says; clearing it is what stops
        /// the Closing handler from asking to save.
        /// </summary>
        private void HandleChanges(bool discard)
        {
            this.fileMemoryStream?.Dispose();
            this.fileMemoryStream = null;
        }

        private void Initialize_Buttons()
        {
            // The stream is cleared before DialogResult is set because setting it closes the
            // window and raises Closing, which would otherwise ask to save.
            cancelButton.Click += ((s, e) =>
            {
                this.HandleChanges(true);
                this.DialogResult = false;
            });

            changeButton.Click += ChangeButton_Click;

            okButton.Click += ((s, e) =>
            {
                this.HandleChanges(false);
                this.DialogResult = true;
            });
        }


    }
}
