/*
 * Gives every report item on the design surface a set of attached WPF properties, each with a
 * static Get/Set pair and a fixed default, so that templates, adorners and layout code can read an
 * item's dpi, layout properties, border and binding-icon flags, collapsed state, callbacks and
 * context menu. GetDiagram narrows the generic diagram lookup to the report surface and gives null
 * when the item is on another control or on none. Children that other code hands to the item
 * through ILogicalOwner are kept by XRDiagramItemLogicalTreeHelper in a table keyed weakly by the
 * item. LogicalChildren then lists them after the item's own children, so WPF resource and
 * inheritance lookups reach them.
 */
using System;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// The attached state every report item carries on the design surface: its dpi, layout
    /// properties, border and binding-icon flags, collapsed state and the attach/detach callbacks.
    /// </summary>
    public abstract class XRDiagramItemBase : DiagramItem, DevExpress.Xpf.Core.ILogicalOwner {
        /// <summary>
        /// The property type is float, so SetValue with a double such as 96.0 is rejected by WPF; a
        /// float literal such as 96f is needed. Items that set nothing report 96, the WPF
        /// device-independent unit.
        /// </summary>
        public static readonly DependencyProperty DpiProperty = DependencyProperty.RegisterAttached("Dpi", typeof(float), typeof(XRDiagramItemBase), new PropertyMetadata(96f));
        /// <summary>
        /// Null by default, so every caller of GetLayoutProperties has to handle an item that has
        /// not been given layout properties.
        /// </summary>
        public static readonly DependencyProperty LayoutPropertiesProperty = DependencyProperty.RegisterAttached("LayoutProperties", typeof(ILayoutProperties), typeof(XRDiagramItemBase), new PropertyMetadata(null));
        public static readonly DependencyProperty ShowBordersProperty = DependencyProperty.RegisterAttached("ShowBorders", typeof(bool), typeof(XRDiagramItemBase), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowBindingIconProperty = DependencyProperty.RegisterAttached("ShowBindingIcon", typeof(bool), typeof(XRDiagramItemBase), new PropertyMetadata(false));
        public static readonly DependencyProperty BandCollapsedProperty = DependencyProperty.RegisterAttached("BandCollapsed", typeof(bool), typeof(XRDiagramItemBase), new PropertyMetadata(false));
        /// <summary>
        /// The callback actions default to null, so whoever invokes them must check for null first.
        /// </summary>
        public static readonly DependencyProperty OnAttachItemCallbackProperty = DependencyProperty.RegisterAttached("OnAttachItemCallback", typeof(Action), typeof(XRDiagramItemBase), new PropertyMetadata(null));
        public static readonly DependencyProperty OnDetachItemCallbackProperty = DependencyProperty.RegisterAttached("OnDetachItemCallback", typeof(Action), typeof(XRDiagramItemBase), new PropertyMetadata(null));
        public static readonly DependencyProperty OnIsSelectedChangedActionProperty = DependencyProperty.RegisterAttached("OnIsSelectedChangedAction", typeof(Action), typeof(XRDiagramItemBase), new PropertyMetadata(null));
        public static readonly DependencyProperty ContextMenuTemplateProperty = DependencyProperty.RegisterAttached("ContextMenuTemplate", typeof(DataTemplate), typeof(XRDiagramItemBase), new PropertyMetadata(null));

        /// <summary>The report surface the item sits on, or null while it is detached.</summary>
        public static XRDiagramControl GetDiagram(DiagramItem item) { return item == null ? null : DiagramItemExtensions.GetDiagram(item) as XRDiagramControl; }
        /// <summary>
        /// Hides the inherited GetDiagram so that callers get the report surface type; the result
        /// is null when the surface is not an XRDiagramControl.
        /// </summary>
        public new XRDiagramControl GetDiagram() { return GetDiagram(this); }
        /// <summary>The outline the surface shows under the mouse while items are dragged.</summary>
        internal static IAdorner CreateDragPreviewAdorner(IDiagramControl diagram) {
            // The cast throws InvalidCastException for an IDiagramControl that is not a
            // DiagramControl. Each call builds a new one-pixel gray Border, so adorners never
            // share a visual.
            return ((DiagramControl)diagram).CreateAdorner(new System.Windows.Controls.Border { BorderBrush = System.Windows.Media.Brushes.Gray, BorderThickness = new Thickness(1) });
        }
        /// <summary>
        /// The unboxing cast needs the stored value to be exactly a float, which the property's
        /// registered type already enforces.
        /// </summary>
        public static float GetDpi(DependencyObject d) { return (float)d.GetValue(DpiProperty); }
        public static void SetDpi(DependencyObject d, float value) { d.SetValue(DpiProperty, value); }
        public static ILayoutProperties GetLayoutProperties(DependencyObject d) { return (ILayoutProperties)d.GetValue(LayoutPropertiesProperty); }
        public static void SetLayoutProperties(DependencyObject d, ILayoutProperties value) { d.SetValue(LayoutPropertiesProperty, value); }
        public static bool GetShowBorders(DependencyObject d) { return (bool)d.GetValue(ShowBordersProperty); }
        public static void SetShowBorders(DependencyObject d, bool value) { d.SetValue(ShowBordersProperty, value); }
        public static bool GetShowBindingIcon(DependencyObject d) { return (bool)d.GetValue(ShowBindingIconProperty); }
        public static void SetShowBindingIcon(DependencyObject d, bool value) { d.SetValue(ShowBindingIconProperty, value); }
        public static bool GetBandCollapsed(DependencyObject d) { return (bool)d.GetValue(BandCollapsedProperty); }
        public static void SetBandCollapsed(DependencyObject d, bool value) { d.SetValue(BandCollapsedProperty, value); }
        /// <summary>
        /// Returns null when no callback was attached.
        /// </summary>
        public static Action GetOnAttachItemCallback(DependencyObject d) { return (Action)d.GetValue(OnAttachItemCallbackProperty); }
        public static void SetOnAttachItemCallback(DependencyObject d, Action value) { d.SetValue(OnAttachItemCallbackProperty, value); }
        public static Action GetOnDetachItemCallback(DependencyObject d) { return (Action)d.GetValue(OnDetachItemCallbackProperty); }
        public static void SetOnDetachItemCallback(DependencyObject d, Action value) { d.SetValue(OnDetachItemCallbackProperty, value); }
        public static Action GetOnIsSelectedChangedAction(DependencyObject d) { return (Action)d.GetValue(OnIsSelectedChangedActionProperty); }
        public static void SetOnIsSelectedChangedAction(DependencyObject d, Action value) { d.SetValue(OnIsSelectedChangedActionProperty, value); }
        public static DataTemplate GetContextMenuTemplate(DependencyObject d) { return (DataTemplate)d.GetValue(ContextMenuTemplateProperty); }
        public static void SetContextMenuTemplate(DependencyObject d, DataTemplate value) { d.SetValue(ContextMenuTemplateProperty, value); }
        // Elements the item hosts (e.g. a logic root's items) join its logical tree, as the report root's do.
        void DevExpress.Xpf.Core.ILogicalOwner.AddChild(object child) { XRDiagramItemLogicalTreeHelper.AddLogicalChild(this, child); }
        /// <summary>
        /// Removing a child that was never added changes nothing, because the helper only edits a
        /// list that already exists.
        /// </summary>
        void DevExpress.Xpf.Core.ILogicalOwner.RemoveChild(object child) { XRDiagramItemLogicalTreeHelper.RemoveLogicalChild(this, child); }
        /// <summary>
        /// The base children come first, followed by each added child not already among them. The
        /// enumerator walks a snapshot list, so adding or removing children later does not affect
        /// an enumeration already under way.
        /// </summary>
        protected override System.Collections.IEnumerator LogicalChildren { get { return XRDiagramItemLogicalTreeHelper.GetLogicalChildrenEnumerator(this, base.LogicalChildren); } }
        /// <summary>Re-measures a child after its parent changed: the child's layout properties are refreshed.</summary>
        public static void InvalidateChildDiagramItem(DiagramItem parent, DiagramItem child) {
            // A null child is skipped. InvalidateMeasure only marks the child, and the new measure
            // runs on the next layout pass.
            if(child != null) child.InvalidateMeasure();
        }
    }
    /// <summary>
    /// The cast throws for an IDiagramItem that is not a DependencyObject; for one that is, it
    /// reads the same Dpi attached value, which is 96 unless set.
    /// </summary>
    public static class XRDiagramItemDpiExtensions {
        /// <summary>The dpi of an item's report units (the Dpi value the item carries).</summary>
        public static float GetDpi(this IDiagramItem item) { return XRDiagramItemBase.GetDpi((DependencyObject)item); }
    }
}
