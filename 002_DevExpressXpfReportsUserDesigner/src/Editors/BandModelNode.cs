/*
 * Node in a band tree view. Each node wraps either a real band diagram item or a placeholder for a
 * group header or footer at a given level. A real node has a selection model; a placeholder has
 * none, and IsPlaceHolder tests exactly that. A placeholder builds its own new diagram item and
 * report band, and keeps its weight and level in fields so that WeightInternal and GroupBandLevel
 * do not query the band.
 */
using System.Collections.ObjectModel;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    [POCOViewModel]
    public class BandModelNode : ViewModelBase {
        private int placeholderWeight;
        /// <summary>
        /// -1 matches what GroupBandLevel returns for real bands that are not group bands.
        /// </summary>
        private int placeholderLevel = -1;

        /// <summary>
        /// Weight is a snapshot taken at construction; WeightInternal re-reads the band each time,
        /// so the two can drift apart.
        /// </summary>
        public BandModelNode(BandDiagramItemBase band, IMultiModel selectionModel, BandModelNode parentBandModelNode) {
            BandSelectionModel = selectionModel;
            Band = band;
            Children = new ObservableCollection<BandModelNode>();
            Weight = band.XRObject.GetWeightingFactor();
            ParentBandModelNode = parentBandModelNode;
        }

        /// <summary>
        /// BandSelectionModel stays null here, which marks the node as a placeholder.
        /// </summary>
        public BandModelNode(BandKind groupBandKind, int level, BandModelNode parent) {
            Children = new ObservableCollection<BandModelNode>();
            SetWeightingFactor(groupBandKind, level);
            ParentBandModelNode = parent;
            placeholderLevel = level;
        }

        public BandDiagramItemBase Band { get; private set; }

        public IMultiModel BandSelectionModel { get; private set; }

        public virtual ObservableCollection<BandModelNode> Children { get; set; }

        public BandModelNode ParentBandModelNode { get; set; }

        public virtual int Weight { get; set; }

        /// <summary>
        /// A placeholder returns the weight cached by SetWeightingFactor; a real node asks its band
        /// now.
        /// </summary>
        public virtual int WeightInternal {
            get {
                if (IsPlaceHolder)
                    return placeholderWeight;

                return Band.XRObject.GetWeightingFactor();
            }
        }

        public bool IsPlaceHolder {
            get {
                return BandSelectionModel == null;
            }
        }

        public int GroupBandLevel {
            get {
                if (IsPlaceHolder)
                    return placeholderLevel;

                // Bands that are not group bands report -1.
                return !(Band.XRObject is GroupBand) ? -1 : ((GroupBand)Band.XRObject).Level;
            }
        }

        /// <summary>
        /// Any kind other than GroupHeader produces a footer. The new band is named after its kind,
        /// and its weight comes from the static per-level factor of that band type.
        /// </summary>
        void SetWeightingFactor(BandKind bandKind, int level) {
            if(bandKind == BandKind.GroupHeader) {
                Band = new GroupHeaderBandDiagramItem();
                Band.XRObjectBase = new GroupHeaderBand() { Level = level, Name = BandKind.GroupHeader.ToString() };
                placeholderWeight = GroupHeaderBand.GetWeightingFactor(level);
            }
            else {
                Band = new GroupFooterBandDiagramItem();
                Band.XRObjectBase = new GroupFooterBand() { Level = level, Name = BandKind.GroupFooter.ToString() };
                placeholderWeight = GroupFooterBand.GetWeightingFactor(level);
            }
            Band.SetBandKind(bandKind);
        }
    }
}
