/*
 * Exposes the application's shared PNG images as static properties. Each one loads
 * Images/<PropertyName>.png from this assembly's resources and decodes it into a BitmapImage.
 * Nothing is cached: each read opens the resource stream again and returns a new BitmapImage, so
 * two reads never give the same object. A caller that reads often should keep its own reference.
 * All properties follow the same three steps, so adding an image means copying one property and
 * changing the file name in its URI. MessageWindow.ShowResponseErrorMessage uses Alert as its
 * error icon.
 */
using System;
using System.Windows.Media.Imaging;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    /// <summary>
    /// This class provides convenient access to all the "app-global" images, for placing into the ImageSource 
    /// properties of Image controls, etc.
    /// </summary>
    public static class Images {
        public static BitmapImage Alert {
            get {
                // The relative URI names the assembly, then ;component/, then the file's path
                // inside it, so the PNG must be built into this assembly at Images/Alert.png.
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Alert.png", System.UriKind.Relative));
                // A new, empty BitmapImage on every read; as a DependencyObject it has to be
                // created on the UI thread.
                var bitmap = new BitmapImage();
                // SetSource loads the image from the resource stream, so the returned bitmap can
                // be assigned to an Image's Source right away.
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Reads Images/Clear.png through the same URI, stream and SetSource steps as Alert.
        /// </summary>
        public static BitmapImage Clear {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Clear.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Copy.png; a fresh BitmapImage per read, like every property in this class.
        /// </summary>
        public static BitmapImage Copy {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Copy.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Cut.png, loaded the same way; the resource stream is handed to SetSource and not kept.
        /// </summary>
        public static BitmapImage Cut {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Cut.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Erase.png; the file name in the URI must match the resource's name in the assembly.
        /// </summary>
        public static BitmapImage Erase {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Erase.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Expansion.png, decoded into a new bitmap each time the property is read.
        /// </summary>
        public static BitmapImage Expansion {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Expansion.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Info.png; the result can be passed straight to an ImageSource parameter such as a
        /// MessageWindow icon.
        /// </summary>
        public static BitmapImage Info {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Info.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// NoteAbsent.png, the first of two Note images read from separate files.
        /// </summary>
        public static BitmapImage NoteAbsent {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/NoteAbsent.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// NotePresent.png, the second Note image, loaded with the same three steps.
        /// </summary>
        public static BitmapImage NotePresent {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/NotePresent.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Lookup.png; if no resource exists at this path, the getter throws rather than returning
        /// null.
        /// </summary>
        public static BitmapImage Lookup {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Lookup.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Paste.png, decoded fresh on each access.
        /// </summary>
        public static BitmapImage Paste {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Paste.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Question.png; usable as the icon argument of the MessageWindow.Show overloads.
        /// </summary>
        public static BitmapImage Question {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Question.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Save.png, loaded from this assembly's Images folder.
        /// </summary>
        public static BitmapImage Save {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Save.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// First of four TreeView_ images; the underscore is part of both the property name and the
        /// file name.
        /// </summary>
        public static BitmapImage TreeView_Group {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/TreeView_Group.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// TreeView_Project.png, same loading steps as TreeView_Group.
        /// </summary>
        public static BitmapImage TreeView_Project {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/TreeView_Project.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// TreeView_Task.png; binding it in many places decodes the file once per read.
        /// </summary>
        public static BitmapImage TreeView_Task {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/TreeView_Task.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// TreeView_User.png, last of the four TreeView_ images.
        /// </summary>
        public static BitmapImage TreeView_User {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/TreeView_User.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Update.png, read and decoded on every get.
        /// </summary>
        public static BitmapImage Update {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Update.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Warning.png; Warning_Small below reads a separate file rather than scaling this one.
        /// </summary>
        public static BitmapImage Warning {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Warning.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

        /// <summary>
        /// Warning_Small.png, its own resource file, loaded like the others.
        /// </summary>
        public static BitmapImage Warning_Small {
            get {
                System.Windows.Resources.StreamResourceInfo imageInfo = System.Windows.Application.GetResourceStream(new System.Uri("IxsaRen.ProjectCost.WebSuite.Client;component/Images/Warning_Small.png", System.UriKind.Relative));
                var bitmap = new BitmapImage();
                bitmap.SetSource(imageInfo.Stream);
                return bitmap;
            }
        }

    }
}
