/*
 * Edits the start page and logo of a web client in the working directory. The constructor requires
 * index.html and assets\images\Logo.png to exist, reads the page's base href and title, and loads
 * the logo into a bitmap. Callers then change BaseHref, Title or the logo through SetLogo, and
 * call Save. Save compares the current values with those last read or saved, and writes only what
 * differs. A new logo is held as two in-memory copies: one sits behind the displayed bitmap and
 * one waits for Save, and Dispose releases both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;
using System.Windows.Media.Imaging;
using HtmlAgilityPack;

namespace IxsaRen.ProjectCost.WebSuite.Setup.Client
{
    class ClientFiles : IDisposable
    {
        const string LogoFile = "assets\\images\\Logo.png"; // Relative to path with index.html
        const string IndexFile = "index.html";

        /// <summary>
        /// A missing file throws before anything is read. A logo that fails to load only shows a
        /// message box, so the object is still built and Logo may be null.
        /// </summary>
        public ClientFiles()
        {
            // Validate paths
            indexHtmlPathname = Path.Combine(Environment.CurrentDirectory, IndexFile);
            logoPathname = Path.Combine(Environment.CurrentDirectory, LogoFile);
            if (!File.Exists(indexHtmlPathname))
            {
                throw new FileNotFoundException("index.html file not found.", indexHtmlPathname);
            }

            if (!File.Exists(logoPathname))
            {
                throw new FileNotFoundException("Logo.png file not found", logoPathname);
            }

            // Read index.html
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.Load(indexHtmlPathname);

            // A page with no base element gives "/", while a base element without an href gives an
            // empty string; either becomes the starting BaseHref.
            originalBaseHref = htmlDoc.DocumentNode.SelectSingleNode("html/head/base")?.GetAttributeValue("href", String.Empty) ?? "/";
            // The title is decoded here and encoded again on save, so entities such as &amp;
            // round-trip as plain characters in the editor.
            originalTitle = HttpUtility.HtmlDecode(htmlDoc.DocumentNode.SelectSingleNode("html/head/title")?.InnerHtml) ?? "Project Cost Web Suite";

            // The Title setter collapses whitespace. A title written over several lines, say
            // "Cost\n  Suite", becomes "Cost Suite" and no longer equals originalTitle, so the
            // first Save rewrites index.html even if nothing was edited.
            BaseHref = originalBaseHref;
            Title = originalTitle;

            // Load logo file
            try
            {
                imageMemoryStream?.Dispose();
                // The using block below closes the file, and the bitmap reads from this in-memory
                // copy instead. The copy is kept as a field and rewound to 0 before the bitmap is
                // given it.
                imageMemoryStream = new MemoryStream();
                using (Stream stream = new FileStream(logoPathname, FileMode.Open))
                {
                    stream.CopyTo(imageMemoryStream);
                    imageMemoryStream.Position = 0;
                    Logo = new BitmapImage();
                    Logo.BeginInit();
                    Logo.StreamSource = imageMemoryStream;
                    Logo.EndInit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading logo image file: " + ex.Message);
            }
        }

        public string BaseHref { get; set; }
        public BitmapImage Logo { get; set; }
        public string Title
        {
            // Both the getter and the setter replace every run of whitespace with one space, so "A
            // \t\n B" gives "A B"; assigning null throws ArgumentNullException from Regex.Replace.
            get => WhitespaceRegex.Replace(title, " ");
            set
            {
                title = WhitespaceRegex.Replace(value, " ");
            }
        }

        /// <summary>
        /// Checks a supplied directory instead of the working directory, and returns true only when
        /// both index.html and the logo exist there.
        /// </summary>
        public static bool ValidateLocation(string baseDirectory)
        {
            if (!File.Exists(Path.Combine(baseDirectory, IndexFile)))
                return false;
            return File.Exists(Path.Combine(baseDirectory, LogoFile));
        }

        public void Dispose()
        { 
            Dispose(true);
        }

        /// <summary>
        /// Returns true without touching the disk when nothing differs, true after a successful
        /// write, and false after showing the error. The page is written before the logo, so an
        /// error on the page leaves the logo unwritten as well.
        /// </summary>
        public bool Save()
        {
            var baseHrefChanged = BaseHref != originalBaseHref;
            var titleChanged = Title != originalTitle;
            // A pending logo exists only after SetLogo, and it is cleared once it has been
            // written, so a failed save keeps it for the next try.
            var imageFileChanged = fileMemoryStream != null;
            if (!(baseHrefChanged || titleChanged || imageFileChanged))
                return true;

            try
            {
                if (baseHrefChanged || titleChanged)
                {
                    var htmlDoc = new HtmlDocument()
                    {
                        OptionCheckSyntax = false,
                        OptionOutputOriginalCase = true, // Don't alter element tag case
                        OptionWriteEmptyNodes = false,
                        GlobalAttributeValueQuote = AttributeValueQuote.Initial // Use original quote glyph
                    };

                    htmlDoc.Load(indexHtmlPathname, new UTF8Encoding(false)); // No byte order mark
                    var nc = htmlDoc.DocumentNode.SelectSingleNode("html/head/base");
                    // The constructor falls back to "/" when this element is absent, but saving
                    // requires it. The exception is caught below, so Save returns false and the
                    // logo is not written either.
                    if (nc != null)
                    {
                        nc.SetAttributeValue("href", BaseHref);
                    }
                    else
                    {
                        throw new Exception("index.html: Node 'html/head/base' does not exist");
                    }

                    var nt = htmlDoc.DocumentNode.SelectSingleNode("html/head/title");
                    if (nt != null)
                    {
                        nt.InnerHtml = HttpUtility.HtmlEncode(Title);
                    }
                    else
                    {
                        throw new Exception("index.html: Node 'html/head/title' does not exist");
                    }

                    htmlDoc.Save(indexHtmlPathname, new UTF8Encoding(false));
                }

                if (imageFileChanged)
                {
                    using (Stream stream = new FileStream(logoPathname, FileMode.Create))
                    {
                        fileMemoryStream.Position = 0;
                        fileMemoryStream.CopyTo(stream);
                        stream.Flush();
                    }
                    fileMemoryStream.Dispose();
                    fileMemoryStream = null;
                }

                // The originals move forward only after every write has succeeded. After a failure
                // they keep their old values, so the next Save sees the same changes and tries
                // again.
                originalBaseHref = BaseHref;
                originalTitle = Title;

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error updating file: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Copies the caller's stream twice, rewinding it to 0 before each copy, and the caller
        /// keeps ownership of it. The new Logo shows at once, but the disk changes only on Save.
        /// </summary>
        public void SetLogo(MemoryStream stream)
        {
            fileMemoryStream?.Dispose();
            fileMemoryStream = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(fileMemoryStream);

            imageMemoryStream?.Dispose();
            imageMemoryStream = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(imageMemoryStream);
            imageMemoryStream.Position = 0;

            Logo = new BitmapImage();
            Logo.BeginInit();
            Logo.StreamSource = imageMemoryStream;
            Logo.EndInit();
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
                fileMemoryStream = null;
                imageMemoryStream = null;
                isDisposed = true;
            }
        }

        bool isDisposed;

        MemoryStream fileMemoryStream;
        MemoryStream imageMemoryStream;

        readonly string indexHtmlPathname;
        readonly string logoPathname;

        string originalBaseHref;
        string originalTitle;
        string title;
        static readonly Regex WhitespaceRegex = new Regex(@"\s+", RegexOptions.Compiled);
    }
}
