/*
 * Dialog controls that let the user pick a kind of chart annotation element from a list and write
 * the chosen kind back as the edited value. Setting Annotation rebuilds Items and selects the
 * entry matching the annotation's current state, and subclasses supply both steps. SaveCommand
 * clones the selected item's element, copies the edited element's settings onto the clone with
 * Assign, and, if CanSaveResult accepts it, stores it in EditValue and closes the host window with
 * a true dialog result. The host window is reached through a CurrentWindowService that is attached
 * when the template is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts.Dialogs;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;
using System.Linq.Expressions;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.UI.Interactivity;
using System.ComponentModel;
using DevExpress.Xpf.Diagram.Native.Editors;
using System.Collections;
using System.Windows.Input;
using DevExpress.XtraReports.Design;
using System.IO;
using DevExpress.DataAccess.Native.Excel;
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram.Native.Behaviors;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.XtraReports.Native;
using DevExpress.Data.Utils;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Expressions;
using DevExpress.XtraReports.Services;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Services;
using System.Windows.Markup;
using System.ComponentModel.DataAnnotations;
using DevExpress.Xpf.ExpressionEditor;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class AnnotationItemKindUITypeEditor: Control {
        public static readonly DependencyProperty AnnotationProperty;
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty ItemTemplateProperty;
        public static readonly DependencyProperty ItemsProperty;
        static readonly DependencyPropertyKey ItemsPropertyKey;
        /// <summary>
        /// Registered as attached, read-only and inherited, so elements inside the template can
        /// find the owning editor through GetEditor.
        /// </summary>
        public static readonly DependencyProperty EditorProperty;
        static readonly DependencyPropertyKey EditorPropertyKey;
        /// <summary>
        /// Set by Save when CanSaveResult rejects the new value, so the Closing handler can keep
        /// the window open.
        /// </summary>
        bool suppressClosing;
        readonly DevExpress.Mvvm.UI.CurrentWindowService currentWindowService;
        readonly ICommand saveCommand;
        static AnnotationItemKindUITypeEditor() {
            DependencyPropertyRegistrator<AnnotationItemKindUITypeEditor>
                .New()
                .Register(d => d.Annotation, out AnnotationProperty, null, d => d.OnAnnotationChanged())
                .Register(d => d.EditValue, out EditValueProperty, null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.SelectedItem, out SelectedItemProperty)
                .Register(d => d.ItemTemplate, out ItemTemplateProperty)
                .RegisterReadOnly(d => d.Items, out ItemsPropertyKey, out ItemsProperty)
                .RegisterAttachedReadOnly<DependencyObject, AnnotationItemKindUITypeEditor>(d => GetEditor(d), out EditorPropertyKey, out EditorProperty, null, FrameworkPropertyMetadataOptions.Inherits)
                .OverrideDefaultStyleKey();
        }
        protected AnnotationItemKindUITypeEditor() {
            // The control sets itself as its own Editor value, so the inherited value flows down
            // to its visual children.
            SetEditor(this, this);
            // Saving is enabled only once an item is selected.
            saveCommand = DelegateCommandFactory.Create(Save, CanSave);
            this.currentWindowService = new DevExpress.Mvvm.UI.CurrentWindowService();            
        }
        public ICommand SaveCommand { get { return saveCommand; } }
        public Annotation Annotation {
            get { return (Annotation)GetValue(AnnotationProperty); }
            set { SetValue(AnnotationProperty, value); }
        }
        void OnAnnotationChanged() {
            // A null annotation leaves Items and SelectedItem as they were.
            if(Annotation == null)
                return;
            Items = CreateItems();
            // Items must be built first, because subclasses search Items for the current choice.
            ConfigureSelectedItem();
        }
        protected abstract IEnumerable<ChartElementItem> CreateItems(); 
        protected abstract void ConfigureSelectedItem();  
        public object EditValue {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public ChartElementItem SelectedItem {
            get { return (ChartElementItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public DataTemplate ItemTemplate {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        public IEnumerable<ChartElementItem> Items {
            get { return (IEnumerable<ChartElementItem>)GetValue(ItemsProperty); }
            private set { SetValue(ItemsPropertyKey, value); }
        }
        public static AnnotationItemKindUITypeEditor GetEditor(DependencyObject d) {
            return (AnnotationItemKindUITypeEditor)d.GetValue(EditorProperty);
        }
        static void SetEditor(DependencyObject d, AnnotationItemKindUITypeEditor v) {
            d.SetValue(EditorPropertyKey, v);
        }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The service supplies ActualWindow, which the handlers below and Save rely on.
            Interaction.GetBehaviors(this).Add(this.currentWindowService);
            // Removing the handler before adding it keeps it from being attached twice if the
            // template is applied more than once.
            currentWindowService.ActualWindow.Closing -= OnEditorWindowClosing;
            currentWindowService.ActualWindow.Closing += OnEditorWindowClosing;
            currentWindowService.ActualWindow.Closed -= OnEditorWindowClosed;
            currentWindowService.ActualWindow.Closed += OnEditorWindowClosed;
        }
        void Save() {
            var obj = (ChartElement)EditValue;
            // Starts from a clone of the chosen element, so this code leaves the list entry
            // untouched, and then Assign carries over the settings of the current value.
            var copy = (ChartElement)SelectedItem.Item.Clone();
            copy.Assign(obj);
            suppressClosing = !CanSaveResult(copy);
            if(!suppressClosing) {
                // SetCurrentValue changes the value without replacing the two-way binding on
                // EditValue.
                SetCurrentValue(EditValueProperty, copy);
                // Setting DialogResult on a window shown as a dialog closes it.
                currentWindowService.ActualWindow.DialogResult = true;
            }
        }
        internal virtual bool CanSave() {
            return SelectedItem != null;
        }
        /// <summary>
        /// Hook for subclasses to reject a new value; returning false keeps the window open and
        /// leaves EditValue unchanged.
        /// </summary>
        internal virtual bool CanSaveResult(ChartElement newValue) {
            return true;
        }
        internal virtual void OnEditorWindowClosing(CancelEventArgs e) {
            // The close is cancelled only when the last Save was rejected and the window's
            // DialogResult is true; any other close goes through.
            e.Cancel = suppressClosing && currentWindowService.ActualWindow.DialogResult == true;
        }
        void OnEditorWindowClosing(object sender, CancelEventArgs e) {
            OnEditorWindowClosing(e);
        }
        void OnEditorWindowClosed(object sender, EventArgs e) {
            var window = (Window)sender;
            // Detaches both handlers once the window has closed, so the editor stops reacting to
            // it.
            window.Closed -= OnEditorWindowClosed;
            window.Closing -= OnEditorWindowClosing;
        }
    }
    /// <summary>
    /// Offers two shape positions, free and relative, each built for the current annotation.
    /// </summary>
    public class AnnotationShapePositionUITypeEditor : AnnotationItemKindUITypeEditor {
        protected override void ConfigureSelectedItem() {
            // Matching uses the string resource id, which identifies the kind of position apart
            // from the object instance; First throws if no item has the same id as the current
            // position.
            var currentAnchorPointStringId = XtraCharts.Native.StringResourcesUtils.GetStringId(Annotation.ShapePosition);
            SelectedItem = Items.First(x => XtraCharts.Native.StringResourcesUtils.GetStringId((AnnotationShapePosition)x.Item) == currentAnchorPointStringId);
        }
        protected override IEnumerable<ChartElementItem> CreateItems() {
            // The owning chart is looked up here because the free-position factory needs it.
            var chart = XtraCharts.Native.CommonUtils.FindOwnerChart(Annotation);
            var items = new List<ChartElementItem> {
                CreateItem(XtraCharts.Native.AnnotationHelper.CreateFreePosition(Annotation,chart)),
                CreateItem(XtraCharts.Native.AnnotationHelper.CreateRelativePosition(Annotation)) };
            return items;
        }
        ChartElementItem CreateItem(AnnotationShapePosition item) {
            // The string resource id of the kind serves as the caption, and the kind also picks
            // the item's image.
            var caption = XtraCharts.Native.StringResourcesUtils.GetStringId(item);
            var image = XtraCharts.Native.ImageResourcesUtils.GetImageFromResources(item).GetImageSource();
            return new ChartElementItem(item, caption, image);
        }
    }    
}
