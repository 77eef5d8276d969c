/*
 * Represents an XRControlStyle in the report diagram. It keeps style usage information across
 * deletion by adding a store and restore step to the delete transaction. The store callback
 * resolves the item through a finder and gathers restore infos for the style, searching from the
 * diagram's root item. The restore callback resolves the item again and applies those infos back
 * to the style. Both callbacks are static and carry the item only as a finder, so neither keeps a
 * reference to a particular item instance. Unlike FormattingRuleDiagramItem, this class does not
 * override the default style key.
 */
using DevExpress.XtraReports.UI;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRControlStyleDiagramItem : SimpleXRComponentDiagramItem {
        public new XRControlStyle XRObject {
            get { return (XRControlStyle)base.XRObject; }
        }
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/Style.png", "Images/SVG/Misc/XRControlStyle.svg"); }
        }
        /// <summary>
        /// Supplies the controller whose BeforeDelete hook registers the style store and restore
        /// step.
        /// </summary>
        protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
            return new XRControlStyleDiagramItemController(this);
        }

        private class XRControlStyleDiagramItemController : XRDiagramItem.XRDiagramItemControllerBase {
            public XRControlStyleDiagramItemController(XRControlStyleDiagramItem item) : base(item) { }

            protected XRControlStyleDiagramItem Item {
                get { return (XRControlStyleDiagramItem)base.Item; }
            }

            internal override void BeforeDelete(ITransaction transaction) {
                base.BeforeDelete(transaction);
                // Runs after the base hook, so the base's own transaction work comes first. The
                // finder passed here is the input of StoreStyleInfos.
                transaction.Execute(Item.GetFinder(), StoreStyleInfos, RestoreStyleInfos);
            }
            /// <summary>
            /// Looks up the current item, collects restore infos for its style starting from the
            /// diagram's root item, and bundles them with a new finder.
            /// </summary>
            static RestoreStyleInfosState StoreStyleInfos(DiagramItemFinder finder) {
                XRControlStyleDiagramItem item = (XRControlStyleDiagramItem)finder.FindItem();
                IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos = XRControlStyleRestoreHelper.CollectRestoreStyleInfos(XRDiagramItemBase.GetDiagram(item).RootItem, item.XRObject);
                return new RestoreStyleInfosState(item.GetFinder(), restoreInfos);
            }

            /// <summary>
            /// Applies the saved infos to the style of whichever item the stored finder resolves
            /// to. It then returns a finder for that item.
            /// </summary>
            static DiagramItemFinder RestoreStyleInfos(RestoreStyleInfosState state) {
                XRControlStyleDiagramItem item = (XRControlStyleDiagramItem)state.Finder.FindItem();
                XRControlStyleRestoreHelper.ApplyRestoreStyleInfos(state.RestoreInfos, item.XRObject);
                return item.GetFinder();
            }
            /// <summary>
            /// Read-only state passed from StoreStyleInfos to RestoreStyleInfos; it holds nothing
            /// besides the finder and the infos.
            /// </summary>
            class RestoreStyleInfosState {
                public readonly DiagramItemFinder Finder;
                public readonly IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> RestoreInfos;

                public RestoreStyleInfosState(DiagramItemFinder finder, IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos) {
                    Finder = finder;
                    RestoreInfos = restoreInfos;
                }
            }
        }
    }
}
