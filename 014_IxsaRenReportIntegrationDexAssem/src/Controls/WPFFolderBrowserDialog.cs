/*
 * Lets WPF code show a Windows Forms folder picker and get back a WPF-style nullable bool result.
 * Each property reads or writes the wrapped dialog directly. ShowDialog can turn a WPF Window into
 * a Win32 handle owner before showing the picker. The wrapped dialog is created in the constructor
 * and set to null by Dispose, so calls made after disposal reach a null field.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace IxsaRen.ReportIntegration.DexAssembly.Controls
{
    public class WPFFolderBrowserDialog : IDisposable
    {
        private bool isDisposed;
        private FolderBrowserDialog folderBrowserDialog;

        #region Constructor

        public WPFFolderBrowserDialog()
        {
            folderBrowserDialog = new FolderBrowserDialog();
        }

        #endregion

        #region Properties

        public string Description
        {
            get { return folderBrowserDialog.Description; }
            set { folderBrowserDialog.Description = value; }
        }

        public Environment.SpecialFolder RootFolder
        {
            get { return folderBrowserDialog.RootFolder; }
            set { folderBrowserDialog.RootFolder = value; }
        }

        public string SelectedPath
        {
            get { return folderBrowserDialog.SelectedPath; }
            set { folderBrowserDialog.SelectedPath = value; }
        }

        public bool ShowNewFolderButton
        {
            get { return folderBrowserDialog.ShowNewFolderButton; }
            set { folderBrowserDialog.ShowNewFolderButton = value; }
        }

        public object Tag
        {
            get { return folderBrowserDialog.Tag; }
            set { folderBrowserDialog.Tag = value; }
        }

        #endregion

        #region Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Reset()
        {
            folderBrowserDialog.Reset();
        }

        public bool? ShowDialog()
        {
            // Passing null makes the picker show without an owner window.
            return ShowDialog(null);
        }

        public bool? ShowDialog(Window owner)
        {
            // With no owner, the parameterless overload is used. Otherwise the window's native
            // handle becomes the owner.
            DialogResult dlgResult =
                (owner != null)
                ? folderBrowserDialog.ShowDialog(new Win32Window(owner))
                : folderBrowserDialog.ShowDialog();

            // Abort and No map to false, Cancel and None map to null, and OK and Yes map to true.
            // Any other result, such as Retry or Ignore, throws.
            switch (dlgResult)
            {
                case DialogResult.Abort:
                case DialogResult.No: return false;
                case DialogResult.Cancel:
                case DialogResult.None: return null;
                case DialogResult.OK:
                case DialogResult.Yes: return true;
                default: throw new ApplicationException("Unexpected dialog result");
            }
        }

        public override string ToString()
        {
            return folderBrowserDialog.ToString();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The isDisposed flag makes repeated calls do nothing. The wrapped dialog is only disposed
        /// when disposing is true, but the field is cleared in both cases.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (folderBrowserDialog != null)
                    {
                        folderBrowserDialog.Dispose();
                    }
                }

                folderBrowserDialog = null;
                isDisposed = true;
            }
        }

        #endregion

        /// <summary>
        /// The handle is read once, when this adapter is built, so it reflects the window's state
        /// at that moment.
        /// </summary>
        private class Win32Window : System.Windows.Forms.IWin32Window
        {
            public Win32Window(Window window) 
            {
                this.Handle = new System.Windows.Interop.WindowInteropHelper(window).Handle;
            }

            public IntPtr Handle { get; private set; }
        }   
    }
}
