/*
 * Base for the menu item converters. Its ProvideValue returns the instance, so subclasses can be
 * written directly in XAML as markup extensions. Its CreateMenuItem helpers turn a label, a
 * command selector, a parameter and a pair of image paths into an immutable MenuItem. The command
 * is read from the diagram when the item is built, so each item is tied to the diagram passed in.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native  {
    public abstract class MenuItemsCreatorBase : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }

        /// <summary>
        /// Resolves the label through ReportDesignerLocalizer each time an item is built, then
        /// hands it to the string overload.
        /// </summary>
        protected MenuItem CreateMenuItem(XRDiagramControl diagram, ReportDesignerStringId stringId, Func<XRDiagramControl, ICommand> getCommand, object commandParameter, string imagePath, string svgImagePath) {
            return this.CreateMenuItem(diagram, ReportDesignerLocalizer.GetString(stringId), getCommand, commandParameter, imagePath, svgImagePath);
        }

        protected MenuItem CreateMenuItem(XRDiagramControl diagram, string name, Func<XRDiagramControl, ICommand> getCommand, object commandParameter, string imagePath, string svgImagePath) {
            ImageSource icon = ReportDesignerImageLoader.GetImageSource(imagePath, svgImagePath);
            return new MenuItem(name, getCommand(diagram), commandParameter, icon);
        }


        /// <summary>
        /// Data holder for one menu entry; every field is readonly and set only in the constructor.
        /// </summary>
        protected class MenuItem : ImmutableObject {
            readonly string name;
            readonly ICommand command;
            readonly object commandParameter;
            readonly ImageSource icon;

            public MenuItem(string name, ICommand command, object commandParameter, ImageSource icon) {
                this.name = name;
                this.command = command;
                this.commandParameter = commandParameter;
                this.icon = icon;
            }

            public string Name { get { return name; } }
            public ICommand Command { get { return command; } }
            public object CommandParameter { get { return commandParameter; } }
            public ImageSource Icon { get { return icon; } }
        }
    }
}
