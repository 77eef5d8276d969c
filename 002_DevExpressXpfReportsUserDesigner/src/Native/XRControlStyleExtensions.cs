/*
 * Provides style helpers for the report designer diagram: listing style sheet entries that repeat
 * an earlier entry's appearance, checking whether the current selection can take styles, and
 * turning a control's appearance into a named style or clearing it. ExtractStyle and
 * ClearFormatting both run ResetStyle inside a diagram transaction. There each control gets a redo
 * step that snapshots and resets its appearance and assigns a style name, and an undo step that
 * restores the snapshot. Items are reached through their finders, and the two nested state classes
 * carry data between the redo and undo steps.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class XRControlStyleExtensions {
        /// <summary>
        /// Compares the nine appearance values that ResetStyle clears; style names are not
        /// compared, and Font uses object.Equals so two null fonts match.
        /// </summary>
        static bool StylesAreEqual(XRControlStyle x, XRControlStyle y) {
            return x.Borders == y.Borders &&
                   x.BackColor == y.BackColor &&
                   x.BorderColor == y.BorderColor &&
                   x.BorderDashStyle == y.BorderDashStyle &&
                   x.BorderWidth == y.BorderWidth &&
                   object.Equals(x.Font, y.Font) &&
                   x.ForeColor == y.ForeColor &&
                   x.Padding == y.Padding &&
                   x.TextAlignment == y.TextAlignment;
        }

        public static List<XRControlStyle> GetDuplicateStyles(this XRControlStyleSheet styles) {
            List<XRControlStyle> duplicates = new List<XRControlStyle>();
            // For each style only the first later equal style is added, so with three equal styles
            // A, B, C, A yields B and B yields C, giving [B, C]; the first of a group is never
            // listed, and an empty sheet gives an empty list.
            for(int xStyleIndex = 0; xStyleIndex < styles.Count; xStyleIndex++) {
                for(int yStyleIndex = xStyleIndex + 1; yStyleIndex < styles.Count; yStyleIndex++) {
                    if(StylesAreEqual(styles[xStyleIndex], styles[yStyleIndex])) {
                        duplicates.Add(styles[yStyleIndex]);
                        break;
                    }
                }
            }
            return duplicates;
        }
        public static bool IsStylesSupported(this XRDiagramControl diagram) {
            Guard.ArgumentNotNull(diagram, nameof(diagram));
            var items = diagram.SelectedItems;
            // Every selected item must be in the diagram and wrap an XRControl; an empty selection
            // passes this check.
            if(!items.All(x => x.IsInDiagram() && (x is IXRDiagramItem) && ((IXRDiagramItem)x).XRObject is XRControl))
                return false;
            // The answer then follows the Browsable attribute of the selection's Styles property,
            // and is false when that property is missing.
            var stylesProperty = diagram.SelectionModel.GetProperties()["Styles"];
            if(stylesProperty != null) {
                var browsableAttribute = stylesProperty.Attributes[typeof(System.ComponentModel.BrowsableAttribute)] as System.ComponentModel.BrowsableAttribute;
                return browsableAttribute.Browsable;
            }
            return false;
        }

        public static void ExtractStyle(this XRControlDiagramItem diagramItem) {
            Guard.ArgumentNotNull(diagramItem, nameof(diagramItem));
            // Items not hosted in an XRDiagramControl are left unchanged.
            XRDiagramControl diagram = diagramItem.GetDiagram() as XRDiagramControl;
            if(diagram == null)
                return;
            // The control's effective style is named through the report designer host taken from
            // the control's site.
            XRControlStyle style = diagramItem.XRObject.GetEffectiveStyle().AssignName(diagramItem.XRObject.Site.GetService(typeof(IReportDesignerHost)) as IReportDesignerHost);
            // Adding the style item and pointing the control at the new style name happen in the
            // same transaction.
            diagram.Execute(transaction => {
                AddRemoveDiagramItemActions.AddItem(transaction, diagram.ItemFactory(style), diagram.RootItem, null);
                ResetStyle(diagramItem.Yield(), style.Name, transaction);
            });
        }
        public static void ClearFormatting(this IEnumerable<XRControlDiagramItem> diagramItems) {
            Guard.ArgumentNotNull(diagramItems, nameof(diagramItems));
            // The diagram is taken from the first item, so an empty sequence yields no diagram and
            // nothing changes.
            var diagram = diagramItems.FirstOrDefault().With(x => x.GetDiagram()) as XRDiagramControl;
            if(diagram == null)
                return;
            // A null style name leaves the controls without a style once their own appearance
            // values are reset.
            diagram.Execute(transaction => ResetStyle(diagramItems, null, transaction));
        }
        static void ResetStyle(IEnumerable<XRControlDiagramItem> diagramItems, string styleName, ITransaction transaction) {
            foreach(var diagramItem in diagramItems) {
                // Redo and undo locate the item again through its finder instead of holding the
                // item object.
                var state = new StyleNameState(diagramItem.GetFinder(), styleName);
                transaction.Execute<StyleNameState, AD<DiagramItemFinder, ExtractStyleState>>(state,
                    redo => {
                        var item = redo.Finder.FindItem() as XRControlDiagramItem;
                        // The snapshot must be taken before the resets below, or undo would
                        // restore the already reset values.
                        var extractStyleState = new ExtractStyleState(item.XRObject);
                        item.XRObject.StylePriority.Reset();
                        item.XRObject.ResetBackColor();
                        item.XRObject.ResetBorderColor();
                        item.XRObject.ResetBorderDashStyle();
                        item.XRObject.ResetBorders();
                        item.XRObject.ResetBorderWidth();
                        item.XRObject.ResetFont();
                        item.XRObject.ResetForeColor();
                        item.XRObject.ResetPadding();
                        item.XRObject.ResetTextAlignment();
                        item.XRObject.StyleName = redo.StyleName;
                        // Notifies the selection model with an empty member name once all values
                        // have changed.
                        item.GetDiagram().Do(x => x.SelectionModel.RaisePropertyChanged(string.Empty));
                        // The finder and snapshot returned here arrive in the undo step as
                        // undo.Finder and undo.State.
                        return new AD<DiagramItemFinder, ExtractStyleState>(redo.Finder, extractStyleState);
                    }, undo => {
                        var item = (XRControlDiagramItem)undo.Finder.FindItem();
                        // The current style name is read before restoring and handed back as the
                        // next redo's style name, so redo reapplies it.
                        string oldStyleName = item.XRObject.StyleName;
                        item.XRObject.StyleName = undo.State.StyleName;
                        item.XRObject.BackColor = undo.State.BackColor;
                        item.XRObject.BorderColor = undo.State.BorderColor;
                        item.XRObject.BorderDashStyle = undo.State.BorderDashStyle;
                        item.XRObject.Borders = undo.State.Borders;
                        item.XRObject.BorderWidth = undo.State.BorderWidth;
                        item.XRObject.Font = undo.State.Font;
                        item.XRObject.ForeColor = undo.State.ForeColor;
                        item.XRObject.Padding = undo.State.Padding;
                        item.XRObject.TextAlignment = undo.State.TextAlignment;
                        // Style priority is restored from the snapshot's clone after the
                        // appearance values are set.
                        item.XRObject.StylePriority.Assign(undo.State.Priority);
                        item.GetDiagram().Do(x => x.SelectionModel.RaisePropertyChanged(string.Empty));
                        return new StyleNameState(undo.Finder, oldStyleName);
                    });
            }
        }
        /// <summary>
        /// Snapshot of a control's style name, style priority and nine appearance values, taken by
        /// redo for undo to restore.
        /// </summary>
        class ExtractStyleState {
            public StylePriority Priority { get; private set; }
            public string StyleName { get; private set; }
            public System.Drawing.Color BackColor { get; private set; }
            public System.Drawing.Color BorderColor { get; private set; }
            public BorderDashStyle BorderDashStyle { get; private set; }
            public BorderSide Borders { get; private set; }
            public float BorderWidth { get; private set; }
            public System.Drawing.Font Font { get;private set; }
            public System.Drawing.Color ForeColor { get; private set; }
            public PaddingInfo Padding { get; private set; }
            public TextAlignment TextAlignment { get; private set; }

            public ExtractStyleState(XRControl xrObject) {
                // The priority is cloned because redo then resets the control's own StylePriority
                // object.
                Priority = (StylePriority)xrObject.StylePriority.Clone();
                StyleName = xrObject.StyleName;
                BackColor = xrObject.BackColor;
                BorderColor = xrObject.BorderColor;
                BorderDashStyle = xrObject.BorderDashStyle;
                Borders = xrObject.Borders;
                BorderWidth = xrObject.BorderWidth;
                Font = xrObject.Font;
                ForeColor = xrObject.ForeColor;
                Padding = xrObject.Padding;
                TextAlignment = xrObject.TextAlignment;
            }
        }
        /// <summary>
        /// Redo input: the item's finder and the style name to assign; undo builds a new one
        /// holding the name it replaced.
        /// </summary>
        class StyleNameState {
            public StyleNameState(DiagramItemFinder finder, string styleName) {
                Finder = finder;
                StyleName = styleName;
            }

            public DiagramItemFinder Finder { get; private set; }
            public string StyleName { get; private set; }
        }
    }
}
