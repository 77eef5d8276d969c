/*
 * Represents a FormattingRule component in the report diagram and takes part in deleting it. When
 * the item is about to be deleted, its controller hands the transaction a pair of static
 * callbacks. The store callback collects, from the diagram's root item, restore infos that concern
 * this rule. The restore callback applies those same infos back to the rule. Neither callback
 * holds the item itself: each resolves it again through a DiagramItemFinder, so each one works on
 * whatever instance the finder yields when it runs. The only link between the two callbacks is the
 * state object that the store callback returns.
 */
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.UI.Native;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class FormattingRuleDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// Runs once per type, before the first instance exists, and overrides the default style
        /// key so the style is looked up for this item type.
        /// </summary>
        static FormattingRuleDiagramItem() {
            DependencyPropertyRegistrator<FormattingRuleDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/FormattingRule.png", "Images/SVG/Misc/FormattingRule.svg"); } }
        public new FormattingRule XRObject { get { return (FormattingRule)base.XRObject; } }

        /// <summary>
        /// Replaces the base controller with one whose BeforeDelete adds the formatting rule store
        /// and restore step.
        /// </summary>
        protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
            return new FormattingRuleDiagramItemController(this);
        }
        
        class FormattingRuleDiagramItemController : XRDiagramItem.XRDiagramItemControllerBase {

            public FormattingRuleDiagramItemController(FormattingRuleDiagramItem item) : base(item) { }

            protected FormattingRuleDiagramItem Item {
                get { return (FormattingRuleDiagramItem)base.Item; }
            }

            internal override void BeforeDelete(ITransaction transaction) {
                base.BeforeDelete(transaction);
                // Calls the base hook first, so the base's work on the transaction comes before
                // this rule-specific step.
                transaction.Execute(Item.GetFinder(), StoreFormattingRuleInfos, RestoreFormattingRuleInfos);
            }
            
            /// <summary>
            /// Resolves the item through the finder, then passes the diagram's root item and the
            /// rule to the helper to gather restore infos. It returns them together with a freshly
            /// taken finder for the same item.
            /// </summary>
            static RestoreFormattingRuleInfosState StoreFormattingRuleInfos(DiagramItemFinder finder) {
                FormattingRuleDiagramItem item = (FormattingRuleDiagramItem)finder.FindItem();
                IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreInfos = FormattingRuleRestoreHelper.CollectRestoreStyleInfos(XRDiagramItemBase.GetDiagram(item).RootItem, item.XRObject);
                return new RestoreFormattingRuleInfosState(item.GetFinder(), restoreInfos);
            }

            /// <summary>
            /// Re-resolves the item from the saved finder and gives the saved infos back to the
            /// helper to apply to this rule. It returns a new finder so the caller can locate the
            /// item again.
            /// </summary>
            static DiagramItemFinder RestoreFormattingRuleInfos(RestoreFormattingRuleInfosState state) {
                FormattingRuleDiagramItem item = (FormattingRuleDiagramItem)state.Finder.FindItem();
                FormattingRuleRestoreHelper.ApplyRestoreStyleInfos(state.RestoreInfos, item.XRObject);
                return item.GetFinder();
            }
            /// <summary>
            /// Read-only carrier that is passed from StoreFormattingRuleInfos to
            /// RestoreFormattingRuleInfos.
            /// </summary>
            class RestoreFormattingRuleInfosState {
                public readonly DiagramItemFinder Finder;
                public readonly IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> RestoreInfos;

                public RestoreFormattingRuleInfosState(DiagramItemFinder finder, IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreStyleInfos) {
                    Finder = finder;
                    RestoreInfos = restoreStyleInfos;
                }
            }
        }

    }
}
