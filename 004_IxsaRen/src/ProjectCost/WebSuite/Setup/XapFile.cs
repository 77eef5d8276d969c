using System;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Media.Imaging;

namespace IxsaRen.ProjectCost.WebSuite.Setup {
  /// <summary>
  ///   Provides read/write manipulation of the ZIP bundled data in the XAP file.
  /// </summary>
  /// <remarks> The original Title text is cached for comparison in Save(). </remarks>
  internal class XapFile : IDisposable {
    private const string LogoFile = "Logo.jpg";

    private const string TitleFile = "Title.txt";

    /// <summary>
    ///   The file pathname to the XAP file.
    /// </summary>
    private readonly string xapPathname;

    /// <summary>
    ///   True if the object has been disposed of. If so, it cannot be disposed again.
    /// </summary>
    private bool isDisposed;

    /// <summary>
    ///   Memory stream object for the logo image file passed to <c>SetLogo()</c>. This gets saved to disk by <c>Save()</c> assuming anything has changed since the
    ///   file was opened.
    /// </summary>
    private MemoryStream fileMemoryStream;

    /// <summary>
    ///   Memory stream object for the logo image being discovered from the open XAP ZIP file. This gets released when a new logo is set.
    /// </summary>
    private MemoryStream imageMemoryStream;

    /// <summary>
    ///   The value of the open XAP file title before any changes were made. Used by <c>Save()</c> to determine if disk update is required.
    /// </summary>
    private string originalTitle;

    #region Constructor

    /// <summary>
    ///   Process the XAP file and set up the persisted properties for binding. Changes are not committed to disk until <c>Save()</c> is called.
    /// </summary>
    /// <exception cref="FileNotFoundException"> </exception>
    public XapFile() {
      // The path is relative to the working directory, not the executable, so the XAP is found
      // only when ClientBin sits under the current directory.
      xapPathname = Path.Combine(Environment.CurrentDirectory, "ClientBin\\WebSuiteClient.xap");
      if (!File.Exists(xapPathname))
        throw new FileNotFoundException("Sliverlight XAP file not found.", xapPathname);

      using (var fileStream = File.Open(xapPathname, FileMode.Open, FileAccess.ReadWrite)) {
        using (var archive = new ZipArchive(fileStream)) {
          // If Title.txt is missing, GetEntry returns null and the exception is thrown out of the
          // constructor, because it is outside the try block.
          using (var textReader = new StreamReader(archive.GetEntry(TitleFile).Open())) {
            // Only the first line is read. An empty entry leaves both Title and originalTitle
            // null.
            var title = textReader.ReadLine();
            if (title != null) {
              this.originalTitle = title;
              this.Title = title;
            }
          }

          // A missing or undecodable logo is only reported and construction carries on. If the
          // entry is absent, Logo stays null.
          var logoZipEntry = archive.GetEntry(LogoFile);
          try {
            this.imageMemoryStream?.Dispose();
            this.imageMemoryStream = new MemoryStream();

            using (var stream = logoZipEntry.Open()) {
              stream.CopyTo(this.imageMemoryStream);
              // Rewind after the copy so the BitmapImage decodes from the first byte.
              this.imageMemoryStream.Position = 0;

              // Set the Image.Source property by creating a BitmapImage
              this.Logo = new BitmapImage();
              this.Logo.BeginInit();
              // The image reads from imageMemoryStream, so that stream is kept as a field rather
              // than disposed. It is a copy because the entry stream closes with the archive.
              this.Logo.StreamSource = this.imageMemoryStream;
              this.Logo.EndInit();
            }
          } catch (Exception e) {
            MessageBox.Show(string.Format("Error reading logo image file: {0}", e.Message));
          }
        }
      }
    }

    #endregion

    #region Properties

    /// <summary>
    ///   Frame element that uses Source='{Binding Path=Logo}'.
    /// </summary>
    public BitmapImage Logo { get; set; }

    /// <summary>
    ///   Frame element that uses <c>Text='{Binding Path=Title}'</c>.
    /// </summary>
    public string Title { get; set; }

    #endregion

    #region IDisposable Support

    public void Dispose() {
      Dispose(true);
    }

    #endregion

    /// <summary>
    ///   Commits the title text or image file to disk.
    /// </summary>
    /// <returns> False if there is a fatal error. </returns>
    public bool Save() {
      // Titles compare by value, so editing back to the original text counts as unchanged. A
      // non-null fileMemoryStream means SetLogo ran after the last successful save.
      var isTitleChanged = this.Title != this.originalTitle;
      var isLogoChanged = this.fileMemoryStream != null;

      // Nothing has changed since the file was read.
      if (!isTitleChanged && !isLogoChanged)
        return true;

      try {
        using (var fileStream = File.Open(xapPathname, FileMode.Open, FileAccess.ReadWrite)) {
          // In update mode the archive is rewritten when it is disposed, so the title and logo
          // edits go to disk in one write.
          using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Update)) {
            if (isTitleChanged) {
              // If Title.txt is missing, GetEntry returns null; the exception is caught below and
              // Save returns false.
              archive.GetEntry(TitleFile).Delete();

              using (TextWriter textWriter = new StreamWriter(archive.CreateEntry(TitleFile).Open())) {
                // WriteLine adds a line terminator; the constructor reads only the first line, so
                // the title text round-trips.
                textWriter.WriteLine(this.Title);
                textWriter.Flush();
              }
            }

            if (isLogoChanged) {
              archive.GetEntry(LogoFile).Delete();

              using (var stream = archive.CreateEntry(LogoFile).Open()) {
                // SetLogo leaves this stream at its end after copying into it, so it must be
                // rewound before writing.
                this.fileMemoryStream.Position = 0;
                this.fileMemoryStream.CopyTo(stream);
                stream.Flush();
              }
            }
          }
        }

        // This is required so we don't update on next Save().
        this.originalTitle = this.Title;

        // These fields are reset only after the archive has been written. If saving fails they
        // stay set, so a later Save tries again.
        this.fileMemoryStream?.Dispose();
        this.fileMemoryStream = null;
      } catch (Exception e) {
        MessageBox.Show(string.Format("Error updating Xap file: {0}", e.Message));

        return false;
      }
      return true;
    }

    /// <summary>
    ///   Properly dispose of our underlying image files and set the BitmapImage with new logo.
    /// </summary>
    /// <param name="stream"> The image file input from the Logo form. </param>
    public void SetLogo(MemoryStream stream) {
      // Fill the stream stored for writing on Save(). Reset the position to
      // the beginning of both streams.
      this.fileMemoryStream?.Dispose();
      this.fileMemoryStream = new MemoryStream();
      // The caller's stream is rewound before each copy, so its incoming position doesn't matter.
      // It is left at its end.
      stream.Position = 0;
      stream.CopyTo(this.fileMemoryStream);

      // Create a new stream for the image properties (we cannot use the same stream).
      this.imageMemoryStream?.Dispose();
      this.imageMemoryStream = new MemoryStream();
      stream.Position = 0;
      stream.CopyTo(this.imageMemoryStream);
      this.imageMemoryStream.Position = 0;

      // Set the Image.Source property by creating a BitmapImage
      this.Logo = new BitmapImage();
      this.Logo.BeginInit();
      this.Logo.StreamSource = this.imageMemoryStream;
      this.Logo.EndInit();
    }

    protected virtual void Dispose(bool disposing) {
      if (!this.isDisposed) {
        if (disposing) {
          // Dispose of the memory streams.
          this.fileMemoryStream?.Dispose();
          this.imageMemoryStream?.Dispose();
        }

        this.fileMemoryStream = null;
        this.imageMemoryStream = null;

        this.isDisposed = true;
      }
    }
  }
}
