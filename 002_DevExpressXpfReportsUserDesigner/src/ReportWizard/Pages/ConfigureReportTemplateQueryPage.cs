/*
 * Query-selection wizard page that mirrors a BindingList of MultiQueryItem, supplied through the
 * IMultiQueryConfigurePageView.Items setter, into the observable Items collection the view binds
 * to. User actions such as add, configure, delete, expand and check become events that handlers
 * attach through the view interface. After the list is assigned, its ListChanged notifications
 * keep Items in step with it. Checking a named node copies its state to every named descendant in
 * the tree formed by Id and ParentId. The parents list and the busy flag keep re-entrant calls
 * from starting a second propagation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Native.Sql.MasterDetail;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Templates;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class ConfigureReportTemplateQueryPage : WizardPageBase, IConfigureReportTemplateQueryPageView, IMultiQueryConfigurePageView, IReportWizardPage {
		/// <summary>
		/// The list assigned through the interface; Items is a copy kept in step with it by
		/// OnInnerListChanged.
		/// </summary>
		BindingList<MultiQueryItem> innerItems;
		readonly SqlWizardOptions options;
		readonly ICustomQueryValidator customQueryValidator;
		readonly IMasterDetailDialogAccessor masterDetailDialogAccessor;
		readonly IQueryBuilderDialogAccessor queryBuilderDialogAccessor;
		readonly IMessageBoxAccessor messageBoxAccessor;
		readonly IDisplayNameProvider displayNameProvider;

		event ItemUpdatedEventHandler expandNode;

		event ItemUpdatedEventHandler IMultiQueryConfigurePageView.ExpandNode {
			add { expandNode += value; }
			remove { expandNode -= value; }
		}

		void RaiseExpandNode(MultiQueryItem item) {
			expandNode.Do(x => x(this, new ItemUpdatedEventArgs(item)));
		}
		event ItemUpdatedEventHandler itemUpdated;

		event ItemUpdatedEventHandler IMultiQueryConfigurePageView.ItemUpdated {
			add { itemUpdated += value; }
			remove { itemUpdated -= value; }
		}

		void RaiseItemUpdated(MultiQueryItem item) {
			itemUpdated.Do(x => x(this, new ItemUpdatedEventArgs(item)));
		}
		event EventHandler addQuery;

		event EventHandler IMultiQueryConfigurePageView.AddQuery {
			add { addQuery += value; }
			remove { addQuery -= value; }
		}
		event EventHandler configureQuery;

		event EventHandler IMultiQueryConfigurePageView.ConfigureQuery {
			add { configureQuery += value; }
			remove { configureQuery -= value; }
		}
		
		void RaiseConfigureQuery() {
			configureQuery.Do(x => x(this, EventArgs.Empty));
		}

		event EventHandler IMultiQueryConfigurePageView.EditRelations {
			add { }
			remove { }
		}
		event EventHandler deleteQuery;

		event EventHandler IMultiQueryConfigurePageView.DeleteQuery {
			add { deleteQuery += value; }
			remove { deleteQuery -= value; }
		}
		
		void RaiseDeleteQuery() {
			deleteQuery.Do(x => x(this, EventArgs.Empty));
		}
		event EventHandler listStateUpdated;
		event EventHandler IMultiQueryConfigurePageView.ListStateUpdated {
			add { listStateUpdated += value; }
			remove { listStateUpdated -= value; }
		}

		void RaiseListUpdated() {
			listStateUpdated.Do(x => x(this, EventArgs.Empty));
		}
		/// <summary>
		/// Holds the ancestors of the item being propagated and is emptied when the propagation
		/// ends. Busy is true only while a propagation runs.
		/// </summary>
		List<MultiQueryItem> parents = new List<MultiQueryItem>();
		bool busy;

		public ConfigureReportTemplateQueryPage(SqlWizardOptions options, ICustomQueryValidator customQueryValidator, IMasterDetailDialogAccessor masterDetailDialogAccessor, IQueryBuilderDialogAccessor queryBuilderDialogAccessor, IMessageBoxAccessor messageBoxAccessor, IDisplayNameProvider displayNameProvider) {
			this.options = options;
			this.customQueryValidator = customQueryValidator;
			this.masterDetailDialogAccessor = masterDetailDialogAccessor;
			this.queryBuilderDialogAccessor = queryBuilderDialogAccessor;
			this.messageBoxAccessor = messageBoxAccessor;
			this.displayNameProvider = displayNameProvider;
		}
		public override string Description {
			get {
				return "Choose one of the available tables/views/stored procedures or create a custom query\r\nTemplate field values can be static or bound to the data fields selected on this page.";
			}
		}

		public virtual ObservableCollection<MultiQueryItem> Items { get; set; }
		/// <summary>
		/// Only raises the event; a new item shows up later through ListChanged ItemAdded, which
		/// also selects it.
		/// </summary>
		public void AddQuery() {
			RaiseAddQuery();
		}
		public void ConfigureQuery(MultiQueryItem item) {
			SelectedItem = item;
			RaiseConfigureQuery();
		}

		/// <summary>
		/// The item is selected before the event so a handler calling GetFocusedItem sees it.
		/// Removing it from innerItems then fires ItemDeleted, which removes the matching entry
		/// from Items.
		/// </summary>
		public void DeleteQuery(MultiQueryItem item) {
			SelectedItem = item;
			RaiseDeleteQuery();
			innerItems.Remove(item);
			RaiseListUpdated();
		}

		public void OnNodeExpanding(MultiQueryItem item) {
			RaiseExpandNode(item);
		}

		void RaiseAddQuery() {
			addQuery.Do(x => x(this, EventArgs.Empty));
		}
		/// <summary>
		/// Step function for Unfold. First throws when no item has the given Id, so the walk
		/// depends on the ParentId == -1 stop condition being met at the root first.
		/// </summary>
		MultiQueryItem GetParentId(MultiQueryItem item) {
			return Items.Where(x => x.Id == item.ParentId).First();
		}
		/// <summary>
		/// Unnamed items are ignored. A call for an ancestor recorded by a running propagation only
		/// drops that ancestor, and its parent if it is recorded and indeterminate, then returns
		/// without propagating.
		/// </summary>
		public void OnNodeCheckedChanged(MultiQueryItem item) {
			if(string.IsNullOrEmpty(item.Name))
				return;
			if(parents.Contains(item)) {
				parents.Remove(item);
				MultiQueryItem p = Items.SingleOrDefault(x => x.Id == item.ParentId);
				if(p != null && parents.Contains(p) && p.Selected == null)
					parents.Remove(p);
				return;
			}
			// Indeterminate items do not propagate, and busy blocks calls triggered while children
			// are being set.
			if(item.Selected == null  || busy)
				return;
			busy = true;
			var root = item.Unfold(GetParentId, x => x.ParentId == -1).LastOrDefault();
			if(root == null) {
				busy = false;
				return;
			}
			IterateParents(item, parents);
			List<MultiQueryItem> dependentItems = new List<MultiQueryItem>();
			IterateChildren(item, dependentItems);
			// Selected is null-free here, so true maps to true and false to false. Children always
			// receive a definite value, never the indeterminate state.
			bool? selected = item.Selected == true;
			dependentItems.ForEach(x => x.Selected = selected);
			RaiseItemUpdated(item);
			RaiseListUpdated();
			busy = false;
			// Clearing here means the ancestor guard applies only to calls made during this
			// propagation.
			parents.Clear();
		}
		/// <summary>
		/// Depth-first walk that collects named descendants. An unnamed child is skipped together
		/// with its whole subtree, and Contains keeps each item in the list only once.
		/// </summary>
		void IterateChildren(MultiQueryItem item, List<MultiQueryItem> dependentItems) {
			List<MultiQueryItem> childItems = Items.Where(x => x.ParentId == item.Id && !string.IsNullOrEmpty(x.Name)).ToList();
			childItems.ForEach(x => {
				if(!dependentItems.Contains(x))
					dependentItems.Add(x);
				IterateChildren(x, dependentItems);
			});
		}
		/// <summary>
		/// Climbs ParentId links until no item matches. SingleOrDefault throws if two items share
		/// an Id.
		/// </summary>
		void IterateParents(MultiQueryItem item, List<MultiQueryItem> dependentItems) {
			var parentItem = Items.SingleOrDefault(x => x.Id == item.ParentId);
			if(parentItem == null)
				return;
			if(!dependentItems.Contains(parentItem))
				dependentItems.Add(parentItem);
			IterateParents(parentItem, dependentItems);
		}

		/// <summary>
		/// ItemDeleted removes Items[e.NewIndex], which assumes Items keeps the same order as
		/// innerItems. Change types not listed here, such as moves, are not copied.
		/// </summary>
		void OnInnerListChanged(object sender, ListChangedEventArgs e) {
			switch(e.ListChangedType) {
				case ListChangedType.Reset:
					UpdateItemsSource();
					break;
				case ListChangedType.ItemAdded:
					var item = innerItems[e.NewIndex];
					Items.AddNew(item, innerItems);
					SelectedItem = innerItems[e.NewIndex];
					break;
				case ListChangedType.ItemDeleted:
					Items.RemoveExisting(Items[e.NewIndex]);
					break;
				case ListChangedType.ItemChanged:
					Items.Update(innerItems[e.NewIndex], innerItems);
					break;
			}
		}

		/// <summary>
		/// Merges innerItems into Items by updating or adding entries; entries absent from
		/// innerItems are left in Items.
		/// </summary>
		void UpdateItemsSource() {
			innerItems.ForEach(x => {
				if(Items.Contains(x))
					Items.Update(x, innerItems);
				else Items.AddNew(x, innerItems);
			});
		}
		BindingList<MultiQueryItem> IMultiQueryConfigurePageView.Items {
			get {
				return innerItems;
			}
			// The old list is unhooked before the swap so its changes stop reaching this page.
			// Items is rebuilt from scratch, filled, and only then subscribed.
			set {
				if(innerItems == value)
					return;
				innerItems.Do(x => x.ListChanged -= OnInnerListChanged);
				innerItems = value;
				Items = new ObservableCollection<MultiQueryItem>();
				innerItems.Do(x => {
					UpdateItemsSource();
					x.ListChanged += OnInnerListChanged;
				});
			}
		}
		MasterDetailRunnerBase IMultiQueryConfigurePageView.CreateMasterDetailRunner() {
			return null;
		}
		public virtual MultiQueryItem SelectedItem { get; set; }
		MultiQueryItem IMultiQueryConfigurePageView.GetFocusedItem() {
			return SelectedItem;
		}
		void IMultiQueryConfigurePageView.SetEditRelationEnabled(bool enabled) { }


		/// <summary>
		/// Public events separate from the private ones the interface exposes. The Raise methods
		/// below fire only these, so handlers attached through the interface never receive them.
		/// </summary>
		public event ItemUpdatedEventHandler ExpandNode;
		public event ItemUpdatedEventHandler ItemUpdated;
		public event EventHandler ListStateUpdated;

		void RaiseTableClick(MultiQueryItem item) {
			if(ExpandNode != null)
				ExpandNode(this, new ItemUpdatedEventArgs(item));
		}
		void RaiseListStateChanged() {
			if(ListStateUpdated != null)
				ListStateUpdated(this, EventArgs.Empty);
		}

		void RaiseUpdateItem(MultiQueryItem item) {
			if(ItemUpdated != null)
				ItemUpdated(this, new ItemUpdatedEventArgs(item));
		}

		public MasterDetailRunnerBase CreateMasterDetailRunner() {
			return null;
		}

		public void SetEditRelationEnabled(bool enabled) {
		}

		/// <summary>
		/// Filled by SetTemplateFieldInfo with the template fields the user must bind on this page.
		/// </summary>
		public virtual IEnumerable<TemplateFieldInfo> RequiredTemplateFields { get; protected set; }
		public void SetTemplateFieldInfo(IEnumerable<TemplateFieldInfo> templateFieldInfo) {
			this.RequiredTemplateFields = templateFieldInfo;
		}
	}
}
