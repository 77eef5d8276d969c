using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Provides typed access to resources used in the code
    /// </summary>
    public static class AppResources
    {
        /// <summary>
        /// Initializes static members of the <see cref="AppResources"/> class.
        /// </summary>
        static AppResources()
        {
            // The static constructor runs on first use of any member. If a resource is missing,
            // the exception from Initialize surfaces as TypeInitializationException, and the class
            // stays unusable for the rest of the application's life.
            Initialize();
        }

        /// <summary>
        /// Gets the alternative row background color.
        /// </summary>
        /// <value>
        /// The alternative row background color.
        /// </value>
        public static SolidColorBrush AlternateRowBackgroundSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the beep MediaElement.
        /// </summary>
        /// <value>
        /// The beep MediaElement.
        /// </value>
        public static MediaElement BeepMediaElement { get; private set;}

        /// <summary>
        /// Gets the blue border color.
        /// </summary>
        /// <value>
        /// The blue border color.
        /// </value>
        public static Color BlueBorderColor { get; private set; }

        /// <summary>
        /// Gets the blue border brush.
        /// </summary>
        /// <value>
        /// The blue border brush.
        /// </value>
        public static SolidColorBrush BlueBorderSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the blue header color.
        /// </summary>
        /// <value>
        /// The blue header color.
        /// </value>
        public static SolidColorBrush BlueHeaderSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the custom blue color.
        /// </summary>
        /// <value>
        /// The custom blue color.
        /// </value>
        public static Color BlueColor { get; private set; }

        /// <summary>
        /// Gets the custom blue color.
        /// </summary>
        /// <value>
        /// The custom blue color.
        /// </value>
        public static SolidColorBrush BlueSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the busy indicator style.
        /// </summary>
        /// <value>
        /// The busy indicator style.
        /// </value>
        public static Style BusyIndicatorStyle { get; private set; }

        /// <summary>
        /// Gets the dim gray color.
        /// </summary>
        /// <value>
        /// The dim gray color.
        /// </value>
        public static Color DimGrayColor { get; private set; }

        /// <summary>
        /// Gets the entry background color.
        /// </summary>
        /// <value>
        /// The entry background color.
        /// </value>
        public static Color EntryBackgroundColor { get; private set; }

        /// <summary>
        /// Gets the entry background.
        /// </summary>
        /// <value>
        /// The entry background.
        /// </value>
        public static SolidColorBrush EntryBackgroundSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the gray border color.
        /// </summary>
        /// <value>
        /// The gray border color.
        /// </value>
        public static Color GrayBorderColor { get; private set; }

        /// <summary>
        /// Gets the gray border brush.
        /// </summary>
        /// <value>
        /// The gray border brush.
        /// </value>
        public static SolidColorBrush GrayBorderSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the green color.
        /// </summary>
        /// <value>
        /// The green color.
        /// </value>
        public static Color GreenColor { get; private set; }

        /// <summary>
        /// Gets the green brush.
        /// </summary>
        /// <value>
        /// The green brush.
        /// </value>
        public static SolidColorBrush GreenSolidColorBrush { get; private set; }

        /// <summary>Gets the grid splitter background brush.</summary>
        /// <value>The grid splitter background brush.</value>
        public static SolidColorBrush GridSplitterBackgroundSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the highlight row background color.
        /// </summary>
        /// <value>
        /// The highlight row background color.
        /// </value>
        public static SolidColorBrush HighlightRowBackgroundSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the info bar background color.
        /// </summary>
        /// <value>
        /// The info bar background color.
        /// </value>
        public static SolidColorBrush InfoBarBackgroundSolidColorBrush { get; set; }

        /// <summary>
        /// Gets the items control background color.
        /// </summary>
        /// <value>
        /// The items control background color.
        /// </value>
        public static SolidColorBrush ItemsControlBackgroundSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the light blue header.
        /// </summary>
        /// <value>
        /// The light blue header.
        /// </value>
        public static SolidColorBrush LightBlueHeaderSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the light blue color.
        /// </summary>
        /// <value>
        /// The light blue color.
        /// </value>
        public static SolidColorBrush LightBlueSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the light gray border color.
        /// </summary>
        /// <value>
        /// The light gray border color.
        /// </value>
        public static Color LightGrayBorderColor { get; private set; }

        /// <summary>
        /// Gets the light gray border brush.
        /// </summary>
        /// <value>
        /// The light gray border brush.
        /// </value>
        public static SolidColorBrush LightGrayBorderSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the progress indicator style.
        /// </summary>
        /// <value>
        /// The progress indicator style.
        /// </value>
        public static Style ProgressIndicatorStyle { get; private set; }

        /// <summary>
        /// Gets the red color.
        /// </summary>
        /// <value>
        /// The red color.
        /// </value>
        public static Color RedColor { get; private set; }

        /// <summary>
        /// Gets the red brush.
        /// </summary>
        /// <value>
        /// The red brush.
        /// </value>
        public static SolidColorBrush RedSolidColorBrush { get; private set; }

        /// <summary>
        /// Gets the selected row background color.
        /// </summary>
        /// <value>
        /// The selected row background color.
        /// </value>
        public static SolidColorBrush SelectedRowBackgroundSolidColorBrush { get; private set; }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize()
        {
            // Every key must already exist in Application.Current.Resources with the exact type
            // shown, so the application resources must be loaded before this class is first used.
            // A key that is missing or has the wrong type throws InvalidOperationException, and
            // the message is the key name. Lines run in order, so the first bad key stops the run
            // and the properties that follow keep their earlier values.
            SolidColorBrush alternateRowBackgroundSolidColorBrush = Application.Current.Resources["AlternateRowBackgroundSolidColorBrush"] as SolidColorBrush; if (alternateRowBackgroundSolidColorBrush != null) { AlternateRowBackgroundSolidColorBrush = alternateRowBackgroundSolidColorBrush; } else { throw new InvalidOperationException("AlternateRowBackgroundSolidColorBrush"); }
            // A single shared MediaElement is handed to every caller. Only one place in the visual
            // tree can host it at a time.
            MediaElement beepMediaElement = Application.Current.Resources["BeepMediaElement"] as MediaElement; if (beepMediaElement != null) { BeepMediaElement = beepMediaElement; } else { throw new InvalidOperationException("BeepMediaElement"); }
            // Colors are stored in the dictionary as boxed structs, so "as Color?" is used. It
            // gives null for a missing key or a non-Color value, and both cases are caught by
            // HasValue.
            Color? blueBorderColor = Application.Current.Resources["BlueBorderColor"] as Color?; if (blueBorderColor.HasValue) { BlueBorderColor = blueBorderColor.Value; } else { throw new InvalidOperationException("BlueBorderColor"); }
            SolidColorBrush blueBorderSolidColorBrush = Application.Current.Resources["BlueBorderSolidColorBrush"] as SolidColorBrush; if (blueBorderSolidColorBrush != null) { BlueBorderSolidColorBrush = blueBorderSolidColorBrush; } else { throw new InvalidOperationException("BlueBorderSolidColorBrush"); }
            SolidColorBrush blueHeaderSolidColorBrush = Application.Current.Resources["BlueHeaderSolidColorBrush"] as SolidColorBrush; if (blueHeaderSolidColorBrush != null) { BlueHeaderSolidColorBrush = blueHeaderSolidColorBrush; } else { throw new InvalidOperationException("BlueHeaderSolidColorBrush"); }
            Color? blueColor = Application.Current.Resources["BlueColor"] as Color?; if (blueColor.HasValue) { BlueColor = blueColor.Value; } else { throw new InvalidOperationException("BlueColor"); }
            SolidColorBrush blueSolidColorBrush = Application.Current.Resources["BlueSolidColorBrush"] as SolidColorBrush; if (blueSolidColorBrush != null) { BlueSolidColorBrush = blueSolidColorBrush; } else { throw new InvalidOperationException("BlueSolidColorBrush"); }
            // Styles are returned as the shared instances from the dictionary. A style that has
            // been applied is sealed and cannot be changed.
            Style busyIndicatorStyle = Application.Current.Resources["BusyIndicatorStyle"] as Style; if (busyIndicatorStyle != null) { BusyIndicatorStyle = busyIndicatorStyle; } else { throw new InvalidOperationException("BusyIndicatorStyle"); }
            Color? dimGrayColor = Application.Current.Resources["DimGrayColor"] as Color?; if (dimGrayColor.HasValue) { DimGrayColor = dimGrayColor.Value; } else { throw new InvalidOperationException("DimGrayColor"); }
            Color? entryBackgroundColor = Application.Current.Resources["EntryBackgroundColor"] as Color?; if (entryBackgroundColor.HasValue) { EntryBackgroundColor = entryBackgroundColor.Value; } else { throw new InvalidOperationException("EntryBackgroundColor"); }
            SolidColorBrush entryBackgroundSolidColorBrush = Application.Current.Resources["EntryBackgroundSolidColorBrush"] as SolidColorBrush; if (entryBackgroundSolidColorBrush != null) { EntryBackgroundSolidColorBrush = entryBackgroundSolidColorBrush; } else { throw new InvalidOperationException("EntryBackgroundSolidColorBrush"); }
            Color? grayBorderColor = Application.Current.Resources["GrayBorderColor"] as Color?; if (grayBorderColor.HasValue) { GrayBorderColor = grayBorderColor.Value; } else { throw new InvalidOperationException("GrayBorderColor"); }
            SolidColorBrush grayBorderSolidColorBrush = Application.Current.Resources["GrayBorderSolidColorBrush"] as SolidColorBrush; if (grayBorderSolidColorBrush != null) { GrayBorderSolidColorBrush = grayBorderSolidColorBrush; } else { throw new InvalidOperationException("GrayBorderSolidColorBrush"); }
            Color? greenColor = Application.Current.Resources["GreenColor"] as Color?; if (greenColor.HasValue) { GreenColor = greenColor.Value; } else { throw new InvalidOperationException("GreenColor"); }
            SolidColorBrush greenSolidColorBrush = Application.Current.Resources["GreenSolidColorBrush"] as SolidColorBrush; if (greenSolidColorBrush != null) { GreenSolidColorBrush = greenSolidColorBrush; } else { throw new InvalidOperationException("GreenSolidColorBrush"); }
            SolidColorBrush gridSplitterBackgroundSolidColorBrush = Application.Current.Resources["GridSplitterBackgroundSolidColorBrush"] as SolidColorBrush; if (gridSplitterBackgroundSolidColorBrush != null) { GridSplitterBackgroundSolidColorBrush = gridSplitterBackgroundSolidColorBrush; } else { throw new InvalidOperationException("GridSplitterBackgroundSolidColorBrush"); }
            SolidColorBrush highlightRowBackgroundSolidColorBrush = Application.Current.Resources["HighlightRowBackgroundSolidColorBrush"] as SolidColorBrush; if (highlightRowBackgroundSolidColorBrush != null) { HighlightRowBackgroundSolidColorBrush = highlightRowBackgroundSolidColorBrush; } else { throw new InvalidOperationException("HighlightRowBackgroundSolidColorBrush"); }
            // This property has a public setter, unlike the others, so its value can be replaced
            // after loading. A later call to Initialize resets it to the resource value.
            SolidColorBrush infoBarBackgroundSolidColorBrush = Application.Current.Resources["InfoBarBackgroundSolidColorBrush"] as SolidColorBrush; if (infoBarBackgroundSolidColorBrush != null) { InfoBarBackgroundSolidColorBrush = infoBarBackgroundSolidColorBrush; } else { throw new InvalidOperationException("InfoBarBackgroundSolidColorBrush"); }
            SolidColorBrush itemsControlBackgroundSolidColorBrush = Application.Current.Resources["ItemsControlBackgroundSolidColorBrush"] as SolidColorBrush; if (itemsControlBackgroundSolidColorBrush != null) { ItemsControlBackgroundSolidColorBrush = itemsControlBackgroundSolidColorBrush; } else { throw new InvalidOperationException("ItemsControlBackgroundSolidColorBrush"); }
            SolidColorBrush lightBlueHeaderSolidColorBrush = Application.Current.Resources["LightBlueHeaderSolidColorBrush"] as SolidColorBrush; if (lightBlueHeaderSolidColorBrush != null) { LightBlueHeaderSolidColorBrush = lightBlueHeaderSolidColorBrush; } else { throw new InvalidOperationException("LightBlueHeaderSolidColorBrush"); }
            SolidColorBrush lightBlueSolidColorBrush = Application.Current.Resources["LightBlueSolidColorBrush"] as SolidColorBrush; if (lightBlueSolidColorBrush != null) { LightBlueSolidColorBrush = lightBlueSolidColorBrush; } else { throw new InvalidOperationException("LightBlueSolidColorBrush"); }
            Color? lightGrayBorderColor = Application.Current.Resources["LightGrayBorderColor"] as Color?; if (lightGrayBorderColor.HasValue) { LightGrayBorderColor = lightGrayBorderColor.Value; } else { throw new InvalidOperationException("LightGrayBorderColor"); }
            SolidColorBrush lightGrayBorderSolidColorBrush = Application.Current.Resources["LightGrayBorderSolidColorBrush"] as SolidColorBrush; if (lightGrayBorderSolidColorBrush != null) { LightGrayBorderSolidColorBrush = lightGrayBorderSolidColorBrush; } else { throw new InvalidOperationException("LightGrayBorderSolidColorBrush"); }
            // Initialize is public and can be called again to re-read every entry, for example
            // after the application resources change. Each call replaces the stored instances.
            Style progressIndicatorStyle = Application.Current.Resources["ProgressIndicatorStyle"] as Style; if (progressIndicatorStyle != null) { ProgressIndicatorStyle = progressIndicatorStyle; } else { throw new InvalidOperationException("ProgressIndicatorStyle"); }
            Color? redColor = Application.Current.Resources["RedColor"] as Color?; if (redColor.HasValue) { RedColor = redColor.Value; } else { throw new InvalidOperationException("RedColor"); }
            SolidColorBrush redSolidColorBrush = Application.Current.Resources["RedSolidColorBrush"] as SolidColorBrush; if (redSolidColorBrush != null) { RedSolidColorBrush = redSolidColorBrush; } else { throw new InvalidOperationException("RedSolidColorBrush"); }
            SolidColorBrush selectedRowBackgroundSolidColorBrush = Application.Current.Resources["SelectedRowBackgroundSolidColorBrush"] as SolidColorBrush; if (selectedRowBackgroundSolidColorBrush != null) { SelectedRowBackgroundSolidColorBrush = selectedRowBackgroundSolidColorBrush; } else { throw new InvalidOperationException("SelectedRowBackgroundSolidColorBrush"); }
        }
    }
}
