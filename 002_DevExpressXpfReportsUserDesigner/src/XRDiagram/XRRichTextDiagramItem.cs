/*
 * Diagram item for a rich text report control. It keeps plain text and RTF flowing from the item
 * into the control, and it turns font changes made in the designer into edits of the rich
 * document. Initialization binds the Text aspect and the Rtf dependency property one way to the
 * control, and seeds each with a value captured before its binding. UpdateFont edits character
 * properties through the document and then calls UpdateRtfText. A double click runs the rich text
 * editor command through the dispatcher.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Utils;
using DevExpress.XtraReports.UI;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.Native;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Internal;
using System.ComponentModel;
using System;
using System.Windows.Data;
using DevExpress.Diagram.Core.Drawing;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.RichTextEditor;
using DevExpress.Utils.Commands;
using DevExpress.Xpf.Diagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRRichTextDiagramItem : SimpleXRControlDiagramItemBase {
        /// <summary>
        /// Registered with a null default. It serves only as the target of a OneWayToSource binding
        /// to XRRichText.Rtf, so values set here reach the control and do not come back from it.
        /// </summary>
        public static readonly DependencyProperty RtfProperty;
        static XRRichTextDiagramItem() {
            DependencyPropertyRegistrator<XRRichTextDiagramItem>.New()
                .Register(d => d.Rtf, out RtfProperty, null)
                .OverrideDefaultStyleKey();
        }
        public XRRichTextDiagramItem() : base(false) { }
        public string Rtf {
            get { return (string)GetValue(RtfProperty); }
            set { SetValue(RtfProperty, value); }
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRRichTextBox.png", "Images/SVG/Controls/XRRichText.svg"); } }
        public new XRRichText XRObject { get { return (XRRichText)base.XRObject; } }
        protected override void InitializeCore() {
            // The RTF is captured before base initialization and before any binding. Attaching a
            // OneWayToSource binding pushes the item's default value into the control, and the RTF
            // would be lost without this copy.
            var rtf = XRObject.Rtf;
            base.InitializeCore();
            // The plain text is captured after base initialization but before its binding, for the
            // same reason.
            var text = XRObject.Text;
            BindingOperations.SetBinding(this, TextItemAspect.TextProperty,
                new Binding(BindableBase.GetPropertyName<string>(() => XRObject.Text)) {
                    Source = XRObject,
                    Mode = BindingMode.OneWayToSource,
                    FallbackValue = text
                });
            // Putting the captured text back into the aspect displays it and, through the binding,
            // restores it on the control.
            TextItemAspect.SetText(this, text);
            SetBinding(RtfProperty,
                new Binding(BindableBase.GetPropertyName<string>(() => XRObject.Rtf)) {
                    Source = XRObject,
                    Mode = BindingMode.OneWayToSource,
                    FallbackValue = rtf
                });
            // Restores the original RTF, which the binding writes back into XRObject.Rtf.
            Rtf = rtf;
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Adds the Rtf descriptor after every property the base item exposes.
            return base.GetEditableProperties().Concat(DevExpress.Internal.LinqExtensions.Yield(XRDiagramItemProperties.RtfProperty));
        }
        protected sealed override void UpdateFont(DependencyProperty property = null) {
            // A null property means a full font refresh, which is left to the base item and does
            // not touch the document.
            if(property == null) {
                base.UpdateFont(property);
                return;
            }
            if(property == Control.FontWeightProperty) {
                // Bold is toggled rather than set from the new value, and a missing value counts
                // as false. For example, Bold null becomes true, and Bold true becomes false.
                XRObject.Document.PerformAction(cp => cp.Bold = !cp.Bold.GetValueOrDefault());
            } else if(property == Control.FontStyleProperty) {
                XRObject.Document.PerformAction(cp => cp.Italic = !cp.Italic.GetValueOrDefault());
            } else if(property == DiagramItem.TextDecorationsProperty) {
                // Compares the controller's font traits with the document's current underline and
                // strikeout state. Only the first mismatch is applied, and underline wins. If both
                // differ, only underline changes on this call.
                XRObject.Document.PerformAction(cp => {
                    var traits = Controller.GetFontTraits();
                    var isUnderline = cp.Underline.GetValueOrDefault() == UnderlineType.Single;
                    var isStrikethrough = cp.Strikeout.GetValueOrDefault() == StrikeoutType.Single;
                    if(traits.IsFontUnderline != isUnderline) {
                        cp.Underline = traits.IsFontUnderline ? UnderlineType.Single : UnderlineType.None;
                        return;
                    }
                    if(traits.IsFontStrikethrough != isStrikethrough) {
                        cp.Strikeout = traits.IsFontStrikethrough ? StrikeoutType.Single : StrikeoutType.None;
                    }
                });
            } else if(property == Control.FontFamilyProperty) {
                XRObject.Document.PerformAction(cp => {
                    // Uses the first name in the item's FontFamily.FamilyNames; First throws
                    // InvalidOperationException if that collection is empty.
                    cp.FontName = FontFamily.FamilyNames.First().Value;
                });
            } else if(property == Control.FontSizeProperty) {
                // The size is read from the controller's traits, not from the changed property,
                // and is narrowed from double to float.
                var traits = Controller.GetFontTraits();
                XRObject.Document.PerformAction(cp => cp.FontSize = (float)traits.FontSize);
            }
            // Runs for every non-null property, including properties that match none of the
            // branches above, so the control's RTF text is refreshed from the document.
            XRObject.UpdateRtfText();
        }
        protected internal override bool ShouldCreateSmartTag { get { return true; } }
        protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
            return new XRRichTextSmartTagViewModel(reportModel);
        }
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
            base.OnMouseDoubleClick(e);
            // The editor command is queued through the dispatcher, so it runs after the current
            // double-click handling returns. The cast throws if the hosting diagram is not an
            // XRDiagramControl.
            Dispatcher.BeginInvoke(new Action(() => {
                ((XRDiagramControl)GetDiagram()).XREditorCommands.RunRichTextEditorCommand.Execute(null);
            }));
        }
    }
}
