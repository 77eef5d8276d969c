/*
 * Base for chart designer galleries: a templated control that shows groups of captioned items with
 * images and runs a command when one is clicked. The constructor fills the read-only Groups
 * property from the subclass's CreateGroups. OnApplyTemplate attaches a window service and wires
 * clicks on the template's PART_Gallery to SelectItem. SelectItem converts the item value through
 * ConvertSelectedItem, executes SelectItemCommand with the result, and closes the window holding
 * the control when CloseWindowAfterSelectItem is set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Themes;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public abstract class ChartDesignerGalleryControlBase : Control {
        /// <summary>
        /// Created in the constructor and attached as a behavior in OnApplyTemplate. SelectItem
        /// uses it to close the window containing this control.
        /// </summary>
        private readonly ICurrentWindowService currentWindowService;

        public static readonly DependencyProperty SelectItemCommandProperty;
        public static readonly DependencyProperty CloseWindowAfterSelectItemProperty;
        public static readonly DependencyProperty IsGroupCaptionVisibleProperty;
        public static readonly DependencyProperty GroupsProperty;
        /// <summary>
        /// Only this class can set Groups, through this key; outside code can only read it.
        /// </summary>
        private static readonly DependencyPropertyKey GroupsPropertyKey;

        static ChartDesignerGalleryControlBase() {
            DependencyPropertyRegistrator<ChartDesignerGalleryControlBase>.New()
                .Register(d => d.SelectItemCommand, out SelectItemCommandProperty, (ICommand)null)
                .Register(d => d.CloseWindowAfterSelectItem, out CloseWindowAfterSelectItemProperty, false)
                .Register(d => d.IsGroupCaptionVisible, out IsGroupCaptionVisibleProperty, DefaultBoolean.Default)
                .RegisterReadOnly(d => d.Groups, out GroupsPropertyKey, out GroupsProperty, (IEnumerable<ChartElementGroup>)null)
                .OverrideDefaultStyleKey();
        }

        public ICommand SelectItemCommand {
            get { return (ICommand)GetValue(SelectItemCommandProperty); }
            set { SetValue(SelectItemCommandProperty, value); }
        }
        public bool CloseWindowAfterSelectItem {
            get { return (bool)GetValue(CloseWindowAfterSelectItemProperty); }
            set { SetValue(CloseWindowAfterSelectItemProperty, value); }
        }
        public DefaultBoolean IsGroupCaptionVisible {
            get { return (DefaultBoolean)GetValue(IsGroupCaptionVisibleProperty); }
            set { SetValue(IsGroupCaptionVisibleProperty, value); }
        }
        public IEnumerable<ChartElementGroup> Groups {
            get { return (IEnumerable<ChartElementGroup>)GetValue(GroupsProperty); }
            private set { SetValue(GroupsPropertyKey, value); }
        }

        /// <summary>
        /// CreateGroups is a virtual call made before derived constructors run, so overrides must
        /// not depend on derived instance fields.
        /// </summary>
        protected ChartDesignerGalleryControlBase() {
            currentWindowService = new CurrentWindowService();
            this.Groups = CreateGroups();
        }

        protected virtual object ConvertSelectedItem(object item) {
            return item;
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            Interaction.GetBehaviors(this).Add((CurrentWindowService)currentWindowService);

            // The template must contain a Gallery named PART_Gallery. If it is missing, the cast
            // yields null and the next line throws NullReferenceException.
            Gallery gallery = (Gallery)GetTemplateChild("PART_Gallery");
            gallery.ItemClickCommand = DelegateCommandFactory.Create<ChartElementItem>(SelectItem);
        }

        /// <summary>
        /// SelectItemCommand must be set before any click, because it is executed without a null
        /// check. The window closes only after the command has run, and only when
        /// CloseWindowAfterSelectItem is true, which is false by default.
        /// </summary>
        internal virtual void SelectItem(ChartElementItem item) {
            SelectItemCommand.Execute(ConvertSelectedItem(item.Value));
            if(CloseWindowAfterSelectItem)
                currentWindowService.Close();
        }

        protected abstract IEnumerable<ChartElementGroup> CreateGroups();
    }
}
