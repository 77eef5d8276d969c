/*
 * Presents a report's bands as a tree of BandModelNode view models and applies band edits to the
 * report diagram. When EditValue or ReportModel changes, UpdateBandCollectionModel rebuilds the
 * tree from EditableCollectionModel. The tree covers vertical bands, sub-bands, nested detail
 * report bands, and placeholder nodes for group headers or footers that do not exist yet.
 * SelectedBandModel and the base SelectedItem are kept in step by two change handlers that each
 * push their value to the other only when they differ. Add, remove and move edit the diagram
 * inside the editor transaction, then patch the tree and reconcile placeholders against the owning
 * report's groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Data.Extensions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	/// <summary>
	/// Collection editor for bands, whose items are the selection models of band diagram items.
	/// </summary>
	public class BandCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<BandDiagramItem> {
		/// <summary>
		/// Top-level tree nodes; nested bands hang off each node's Children. Rebuilds replace the
		/// whole collection, which fires OnBandModelCollectionChanged.
		/// </summary>
		public static readonly DependencyProperty BandModelCollectionProperty;
		public static readonly DependencyProperty SelectedBandModelProperty;
		static BandCollectionUITypeEditor() {
			DependencyPropertyRegistrator<BandCollectionUITypeEditor>.New()
				.Register(d => d.BandModelCollection, out BandModelCollectionProperty, null, d => d.OnBandModelCollectionChanged())
				.Register(d => d.SelectedBandModel, out SelectedBandModelProperty, null, d => d.OnSelectedBandChanged())
				.OverrideDefaultStyleKey();
		}
		public BandCollectionUITypeEditor() {
			// The command parameter is the kind of band to insert; CanInsertBand enables it per
			// kind against the current selection.
			AddBandCommand = DelegateCommandFactory.Create<BandKind>(x => AddItem(x), CanInsertBand);
		}
		public BandModelNode SelectedBandModel { get { return (BandModelNode)GetValue(SelectedBandModelProperty); } set { SetValue(SelectedBandModelProperty, value); } }
		public ObservableCollection<BandModelNode> BandModelCollection { get { return (ObservableCollection<BandModelNode>)GetValue(BandModelCollectionProperty); } set { SetValue(BandModelCollectionProperty, value); } }
		/// <summary>
		/// Vertical bands are not BandDiagramItem, so they are accepted separately to count as
		/// editor items.
		/// </summary>
		public override Predicate<IMultiModel> IsEditorItem { get { return item => SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) is BandDiagramItem || SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) is VerticalBandDiagramItemBase; } }
		public ICommand<BandKind> AddBandCommand { get; private set; }
		/// <summary>
		/// Requires a selected node, which CanInsertBand checks before the command runs. Inserts
		/// the band into the diagram, finds or creates its model, adds a node to the matching tree
		/// list, selects it and reconciles placeholders.
		/// </summary>
		protected override void AddItem(object bandKind) {
			// Captured before SelectedBandModel is replaced at the end of this method.
			var isSubBandContainer = SelectedBandModel.Band is DetailReportBandDiagramItem;
			var type = (BandKind)bandKind;
			var newBandDiagramItem = (BandDiagramItemBase)ReportModel.Diagram.ItemFactory((IComponent)XtraReportBase.CreateBand((BandKind)bandKind));
			var designer = ReportDesigner.GetDesigner(ReportModel.Diagram);
			DiagramItem parent;
			// A real band lets BandsHelper pick the container. A placeholder inserts into its
			// owner node's band, or into the report itself when the placeholder is top-level.
			if (!SelectedBandModel.IsPlaceHolder) {
				parent = BandsHelper.GetContainerToInsertBand(newBandDiagramItem.BandKind, SelectedBandModel.Band, ReportModel);
			}
			else {
				parent = SelectedBandModel.ParentBandModelNode.With(x => x.Band);
				if (parent == null) {
					parent = ReportModel;
				}
			}
			IDiagramItem parentItem = parent;
			if (type.IsVerticalBand()) {
				// Any result other than Yes stops here and leaves the tree untouched.
				if (BandsHelper.AddVerticalBand(designer, newBandDiagramItem, parentItem, SelectedBandModel.Band, ReportModel, new TransactionWithContext(controller.GetEditorTransaction())) != MessageResult.Yes) {
					return;
				}
			}
			else if (BandsHelper.AddBand(designer, newBandDiagramItem, parentItem, ReportModel, new TransactionWithContext(controller.GetEditorTransaction())) != MessageResult.Yes) {
				return;
			}
			// Sub-bands, and any band added while a detail report band is selected, become
			// children of the selected node; other bands become its siblings.
			BandModelNode parentNode = type == BandKind.SubBand || isSubBandContainer ? SelectedBandModel : SelectedBandModel.ParentBandModelNode;
			IEnumerable<IMultiModel> bandsCollection;
			// The model list is read after insertion so that the new band's model can be found in
			// it.
			if (type == BandKind.SubBand) {
				bandsCollection = (IEnumerable<IMultiModel>)((SelectionModel<DiagramItem>)SelectedBandModel.BandSelectionModel).GetPropertyValueCore((ReportHeaderBand x) => x.SubBands);
			}
			else {
				bandsCollection = parentNode == null ? (IEnumerable<IMultiModel>)EditableCollectionModel : (IEnumerable<IMultiModel>)((SelectionModel<DiagramItem>)parentNode.BandSelectionModel).GetPropertyValueCore((DetailReportBand x) => x.Bands);
			}
			IMultiModel newBand = null;
			BandModelNode newNode = null;
			// The tree list to update, chosen by the same rule as parentNode; siblings at top
			// level fall back to BandModelCollection.
			var nodesCollection = !isSubBandContainer && type != BandKind.SubBand ?
				(SelectedBandModel.ParentBandModelNode.With(x => x.Children) ?? BandModelCollection) :
				SelectedBandModel.Children;
			// Vertical bands get a freshly built model. Their list loses any Detail node. Each
			// vertical band in the container that has no node yet gets one, and newNode ends as
			// the last node added.
			if (type.IsVerticalBand()) {
				newBand = CreateModel<DiagramItem>(ReportModel, controller.GetEditorTransaction(), newBandDiagramItem);
				var detailBandNode = nodesCollection.FirstOrDefault(x => x.Band.BandKind == BandKind.Detail);
				if (detailBandNode != null) {
					nodesCollection.Remove(detailBandNode);
				}
				var verticalBandContainer = (VerticalBandsContainerDiagramItem)SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(bandsCollection.First(x => SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(x) is VerticalBandsContainerDiagramItem));
				foreach (VerticalBandDiagramItemBase band in verticalBandContainer.NestedItems) {
					if (nodesCollection.All(x => x.Band != band)) {
						newNode = ViewModelSource.Create(() => new BandModelNode(
							band, CreateModel<DiagramItem>(ReportModel, controller.GetEditorTransaction(), band), parentNode));
						nodesCollection.Add(newNode);
					}
				}
			}
			else {
				// The model created by the insertion is the one whose underlying item is the new
				// diagram item.
				newBand = bandsCollection.First(x => SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(x) as BandDiagramItemBase == newBandDiagramItem);
				newNode = ViewModelSource.Create(() => new BandModelNode(newBandDiagramItem, newBand, parentNode));
				// A new detail report band brings its own Detail band, so a child node for it is
				// added right away.
				var subBandDiagramItem = newBandDiagramItem as DetailReportBandDiagramItem;
				if (subBandDiagramItem != null) {
					var bandModelCollections = (IEnumerable<IMultiModel>)((SelectionModel<DiagramItem>)newNode.BandSelectionModel).GetPropertyValueCore((DetailReportBand x) => x.Bands);
					var newDetailBandModel = bandModelCollections.First(x => SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(x) is DetailBandDiagramItem);
					var newDetailBand = (DetailBandDiagramItem)ReportModel.Factory.GetModel(((DetailReportBand)subBandDiagramItem.XRObject).Bands.First());
					var newDetailBandChildModel = ViewModelSource.Create(() => new BandModelNode(newDetailBand, newDetailBandModel, newNode));
					newNode.Children.Add(newDetailBandChildModel);
				}
				else if (newBandDiagramItem is DetailBandDiagramItem) {
					foreach (var dpi in nodesCollection.Where(x => x.Band.IsVerticalBand()).ToList()) {
						nodesCollection.Remove(dpi);
					}
				}
				nodesCollection.Add(newNode);
			}
			// Setting this pushes the node's selection model to SelectedItem through
			// OnSelectedBandChanged.
			SelectedBandModel = newNode;
			// Placeholders are reconciled only when the parent item's XR object is a report,
			// either the root or a detail report.
			var report = parentItem.TryGetXRObject<XtraReportBase>();
			if (report == null)
				return;
			var bandModelCollection = SelectedBandModel.ParentBandModelNode.With(x => x.Children) ?? BandModelCollection;
			RemoveUnnecessaryNodes(bandModelCollection, report);
			InsertMissingPlaceHolders(bandModelCollection, report.Groups, parentNode);
			UntieElementsOfGroups(ReportModel.XRObject);
		}
		/// <summary>
		/// Builds a one-item multi-model for a band that has no model in the editable collection,
		/// such as a vertical band nested in its container. Property descriptors come from the
		/// item's controller when the component is a diagram item, and otherwise from the diagram's
		/// proxy descriptors.
		/// </summary>
		static IMultiModel CreateModel<T>(XtraReportDiagramItem reportModel, ITransaction transaction, IDiagramItem band) where T : class {
			var multimodelContext = new MultiModelContext<IDiagramItem, DiagramItem>(
				null, () => reportModel.Diagram.Controller.GetMultipleItemsActions(true),
				(x) => x.GetFinder(), (x) => (DiagramItem)x,
				typeof(SelectionModel<>), typeof(SelectionModel<>),
				new TransactionWithContext(transaction),
				(owner, component, descriptorContext, converter, attributes) =>
					(component as IDiagramItem).Return(x => x.Controller.EditableProperties.Cast<PropertyDescriptor>(),
						() => reportModel.Diagram.Controller.GetProxyDescriptors(owner, component, x => x, descriptorContext, converter, attributes)));
			return MultiPropertyHelper.CreateMultimodel<IDiagramItem, DiagramItem>(band, new[] { band }, multimodelContext);
		}
		protected override void RemoveItem() {
			// Deletes the selected band as a delete move, within one selection action in the
			// editor transaction.
			SelectionActions.Execute(ReportModel.Diagram, t => MoveHelper.DoMoveItems(ReportModel.Diagram, t,
				new[] { SelectedBandModel.Band }.Select(x => ItemMoveInfo.Delete(x)).ToArray()),
				TransactionContext.Delete | TransactionContext.NotUndoableSelectionRestore,
				new TransactionWithContext(controller.GetEditorTransaction()));
			// After removal, a top-level band hands selection to the first remaining top-level
			// node; a nested band hands it to its parent node.
			BandModelNode parentNode = SelectedBandModel.ParentBandModelNode;
			if (parentNode == null) {
				BandModelCollection.Remove(SelectedBandModel);
				SelectedBandModel = BandModelCollection.First();
				RemoveUnnecessaryNodes(BandModelCollection, (XtraReportBase)ReportModel.XRObject);
				InsertMissingPlaceHolders(BandModelCollection, ((XtraReportBase)ReportModel.XRObject).Groups, parentNode);
			}
			else {
				parentNode.Children.Remove(SelectedBandModel);
				SelectedBandModel = parentNode;
				// Children of a non-report parent, such as sub-bands, need no placeholder
				// reconciliation.
				var report = parentNode.Band.XRObject as XtraReportBase;
				if (report == null)
					return;
				RemoveUnnecessaryNodes(parentNode.Children, report);
				InsertMissingPlaceHolders(parentNode.Children, report.Groups, parentNode);
			}
		}
		/// <summary>
		/// Changes the band's level, then copies the new weighting factor into the node's Weight. A
		/// move can change which groups have a header or footer, so placeholders are reconciled
		/// again.
		/// </summary>
		protected override void MoveItems(bool moveDown) {
			MoveBandCore(moveDown ? BandReorderDirection.Down : BandReorderDirection.Up);
			SelectedBandModel.Weight = ((XRControl)SelectedBandModel.Band.XRObject).GetWeightingFactor();
			BandModelNode parentNode = SelectedBandModel.ParentBandModelNode;
			if (parentNode == null) {
				RemoveUnnecessaryNodes(BandModelCollection, (XtraReportBase)ReportModel.XRObject);
				InsertMissingPlaceHolders(BandModelCollection, ((XtraReportBase)ReportModel.XRObject).Groups, parentNode);
			}
			else {
				var report = parentNode.Band.XRObject as XtraReportBase;
				if (report == null)
					return;
				RemoveUnnecessaryNodes(parentNode.Children, report);
				InsertMissingPlaceHolders(parentNode.Children, report.Groups, parentNode);
			}
		}
		protected override bool CanExecuteMoveUpCommand() { return controller != null && CanMoveBand(BandReorderDirection.Up); }
		protected override bool CanExecuteMoveDownCommand() { return controller != null && CanMoveBand(BandReorderDirection.Down); }
		/// <summary>
		/// Placeholders cannot be removed, nor can bands whose CanDelete is false.
		/// </summary>
		protected override bool CanExecuteRemoveItemCommand() {
			return base.CanExecuteRemoveItemCommand() && !SelectedBandModel.IsPlaceHolder && SelectedBandModel.Band.CanDelete;
		}
		/// <summary>
		/// Syncs the node from SelectedItem. When the selection is cleared, a real band node is
		/// deselected but a selected placeholder is kept.
		/// </summary>
		protected override void OnSelectedItemChanged() {
			base.OnSelectedItemChanged();
			if (BandModelCollection == null)
				return;
			if (SelectedItem == null && SelectedBandModel != null && !SelectedBandModel.IsPlaceHolder) {
				SelectedBandModel = null;
				return;
			}
			// The lookup searches only top-level nodes, so a nested band selected elsewhere yields
			// null here.
			if (SelectedBandModel == null || SelectedItem != SelectedBandModel.BandSelectionModel) {
				SelectedBandModel = BandModelCollection.FirstOrDefault(x => x.Band == SelectedItem.GetUnderlyingItem());
			}
		}
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			if (ReportModel == null || EditValue == null)
				return;
			// Rebuilds only when both the report model and the edited collection are present.
			UpdateBandCollectionModel();
			UntieElementsOfGroups(ReportModel.XRObject);
		}
		/// <summary>
		/// Items are created only through AddBandCommand, which needs a BandKind.
		/// </summary>
		public override object CreateItem() {
			throw new NotSupportedException();
		}
		internal override void OnEndEditCollection() {
			base.OnEndEditCollection();
			if (ReportModel == null)
				return;
			UntieElementsOfGroups(ReportModel.XRObject);
		}
		protected override void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
			base.OnReportModelChanged(e);
			if (ReportModel == null || EditValue == null)
				return;
			UpdateBandCollectionModel();
			UntieElementsOfGroups(ReportModel.XRObject);
		}
		/// <summary>
		/// Each group's level is its index. A group gets at most one placeholder, header before
		/// footer. For example, a group at level 0 with neither header nor footer gets only a
		/// GroupHeader placeholder. An existing placeholder of the same kind and level prevents
		/// duplicates across repeated calls.
		/// </summary>
		void InsertMissingPlaceHolders(IList<BandModelNode> ownerCollection, XRGroupCollection groups, BandModelNode ownerNode) {
			foreach (var group in groups) {
				var level = groups.IndexOf(group);
				BandKind missingGroupBandKind = group.Header == null ? BandKind.GroupHeader : group.Footer == null ? BandKind.GroupFooter : BandKind.None;
				if (missingGroupBandKind != BandKind.None &&
					!ownerCollection.Any(node => node.IsPlaceHolder && node.Band.BandKind == missingGroupBandKind && node.GroupBandLevel == level))
					ownerCollection.Add(new BandModelNode(missingGroupBandKind, level, ownerNode));
			}
		}
		/// <summary>
		/// A new tree clears the node selection, then derives it again from the current
		/// SelectedItem.
		/// </summary>
		void OnBandModelCollectionChanged() {
			SelectedBandModel = null;
			OnSelectedItemChanged();
		}
		/// <summary>
		/// The inequality check stops this handler and OnSelectedItemChanged from setting each
		/// other in a loop.
		/// </summary>
		void OnSelectedBandChanged() {
			if (SelectedBandModel != null && SelectedItem != SelectedBandModel.BandSelectionModel)
				SelectedItem = SelectedBandModel.BandSelectionModel;
		}
		/// <summary>
		/// Does nothing when there are no items or no selection. BandsOrderingHelper coerces the
		/// new level from the current level, direction and band kind, and the level is written as a
		/// diagram property in the editor transaction.
		/// </summary>
		void MoveBandCore(BandReorderDirection direction) {
			if (!controller.GetCollectionEditorItems().Any() || SelectedBandModel == null)
				return;
			var transaction = controller.GetEditorTransaction();
			int newLevel = BandsOrderingHelper.CoerceBandLevel(BandDiagramItem.GetBandLevel(SelectedBandModel.Band.XRObject), direction, SelectedBandModel.Band.BandKind);
			DiagramPropertyActions.SetItemProperty(transaction,
				SelectedBandModel.Band, newLevel,
				XRDiagramItemProperties.LevelProperty);
			// Pushes the selection again after the level change.
			OnSelectedBandChanged();
		}
		/// <summary>
		/// For a placeholder, asks whether the owning report can add the kind. For a sub-band, asks
		/// whether the selected band kind holds sub-bands. Otherwise asks the report found by
		/// GetSelectedItemReport.
		/// </summary>
		bool CanInsertBand(BandKind bandKind) {
			if (SelectedBandModel == null)
				return false;
			if (SelectedBandModel.IsPlaceHolder) {
				return (SelectedBandModel.ParentBandModelNode == null ?
					ReportModel.XRObject :
					(XtraReportBase)SelectedBandModel.ParentBandModelNode.Band.XRObject).Bands.CanAdd(bandKind);
			}
			if (bandKind == BandKind.SubBand) {
				return BandsHelper.CanContainSubBands(SelectedBandModel.Band.BandKind);
			}
			var report = GetSelectedItemReport().With(x => x.TryGetXRObject<XtraReportBase>());
			return report != null && report.Bands.CanAdd(bandKind);
		}
		/// <summary>
		/// Detail report and sub-band selections return themselves. A vertical band skips its
		/// container to reach the report above it. Other bands return their parent.
		/// </summary>
		IDiagramItem GetSelectedItemReport() {
			if (SelectedBandModel.Band is DetailReportBandDiagramItem || SelectedBandModel.Band is SubBandDiagramItem) {
				return SelectedBandModel.Band;
			}
			var verticalBandsContainer = ((IDiagramItem)SelectedBandModel.Band).ParentItem() as VerticalBandsContainerDiagramItem;
			if (verticalBandsContainer == null)
				return ((IDiagramItem)SelectedBandModel.Band).ParentItem();
			return ((IDiagramItem)verticalBandsContainer).ParentItem();
		}
		/// <summary>
		/// Only bands whose XR object implements IMoveableBand can move, and only where that object
		/// allows the direction.
		/// </summary>
		private bool CanMoveBand(BandReorderDirection moveDirection) {
			if (SelectedBandModel == null || SelectedBandModel.IsPlaceHolder)
				return false;
			return SelectedBandModel.Band.XRObject as IMoveableBand == null 
					? false 
					: (SelectedBandModel.Band.XRObject as IMoveableBand).CanBeMoved(moveDirection);
		}
		/// <summary>
		/// Drops each placeholder whose group level no longer exists, or whose header or footer now
		/// exists. For example, a GroupHeader placeholder at level 1 goes once group 1 gets a
		/// header. ToList snapshots the nodes so that removal does not disturb the enumeration.
		/// </summary>
		private void RemoveUnnecessaryNodes(ObservableCollection<BandModelNode> bandModelCollection, XtraReportBase report) {
			foreach (var node in bandModelCollection.Where(x => x.IsPlaceHolder).ToList()) {
				XRGroup group;
				report.Groups.TryGetValue(node.GroupBandLevel, out group);
				if (group != null && !(node.Band.BandKind == BandKind.GroupHeader ? group.Header != null : group.Footer != null))
					continue;
				bandModelCollection.Remove(node);
			}
		}
		/// <summary>
		/// Walks selection models recursively. A vertical band container expands into one node per
		/// nested vertical band, each with a newly built model. Other items that are not
		/// BandDiagramItem are skipped.
		/// </summary>
		void FillBandCollectionModel(global::System.Collections.IList collection, ObservableCollection<BandModelNode> bandModelCollection, BandModelNode ownerNode, XtraReportBase editorRootReport) {
			foreach (var item in collection) {
				var bandSelectionModel = (SelectionModel<DiagramItem>)item;
				var bandDiagramItem = bandSelectionModel.GetUnderlyingItem() as BandDiagramItem;
				if (bandDiagramItem == null) {
					var container = bandSelectionModel.GetUnderlyingItem() as VerticalBandsContainerDiagramItem;
					if (container != null) {
						foreach (VerticalBandDiagramItemBase band in container.NestedItems) { 
							bandModelCollection.Add(ViewModelSource.Create(() => new BandModelNode(
								band, CreateModel<DiagramItem>(ReportModel, controller.GetEditorTransaction(), band), ownerNode)));
						}
					}
					continue;
				}
				var bandModel = ViewModelSource.Create(() => new BandModelNode(bandDiagramItem, bandSelectionModel, ownerNode));
				bandModelCollection.Add(bandModel);
				// Sub-band nodes become children of their band, except items that are
				// BandControlsContainerDiagramItem.
				if (BandsHelper.CanContainSubBands(bandDiagramItem.BandKind)) {
					var subItemsCollection = (IEnumerable<IMultiModel>)bandSelectionModel.GetPropertyValueCore((ReportHeaderBand x) => x.SubBands);
					foreach (var subBandModel in subItemsCollection) {
						var subBandDiagramItem = (SubBandDiagramItem)SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(subBandModel);
						if (subBandDiagramItem is BandControlsContainerDiagramItem)
							continue;
						bandModel.Children.Add(ViewModelSource.Create(() => new BandModelNode(
							subBandDiagramItem, subBandModel, bandModel)));
					}
				}
				// Detail report bands recurse into their own Bands list with the new node as
				// owner.
				if (bandDiagramItem is DetailReportBandDiagramItem) {
					var subItems = (IList)bandSelectionModel.GetPropertyValueCore((DetailReportBand x) => x.Bands);
					FillBandCollectionModel(subItems, bandModel.Children, bandModel, bandDiagramItem.ParentItem.GetXRObject<XtraReportBase>());
				}
			}
			// Groups come from the owner node's report, or from the root report at the top level.
			InsertMissingPlaceHolders(bandModelCollection, ownerNode != null ? ownerNode.Band.GetXRObject<XtraReportBase>().Groups : editorRootReport.Groups, ownerNode);
		}
		/// <summary>
		/// Takes the root report from the parent of the first editable item, so at least one item
		/// must exist. Assigning a new collection once fires OnBandModelCollectionChanged a single
		/// time.
		/// </summary>
		void UpdateBandCollectionModel() {
			var bandModelCollection = new ObservableCollection<BandModelNode>();
			DiagramItem firstNode = (DiagramItem)((SelectionModel<DiagramItem>)((IList)EditableCollectionModel)[0]).GetUnderlyingItem();
			FillBandCollectionModel((IList)EditableCollectionModel, bandModelCollection, null, firstNode.ParentItem.GetXRObject<XtraReportBase>());
			BandModelCollection = new ObservableCollection<BandModelNode>(bandModelCollection);
		}
		/// <summary>
		/// Recurses through bands that are reports themselves (detail reports); any other band
		/// casts to null and ends its branch.
		/// </summary>
		static void UntieElementsOfGroups(XtraReportBase report) {
			if (report == null)
				return;
			report.Groups.UntieElementsOfGroups();
			foreach (Band band in report.Bands) {
				UntieElementsOfGroups(band as XtraReportBase);
			}
		}
		/// <summary>
		/// Same recursion as UntieElementsOfGroups, tying group elements instead.
		/// </summary>
		static void TieElementsOfGroups(XtraReportBase report) {
			if (report == null)
				return;
			report.Groups.TieElementsOfGroups();
			foreach (Band band in report.Bands) {
				TieElementsOfGroups(band as XtraReportBase);
			}
		}
	}
}
