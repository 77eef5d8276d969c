/*
 * Makes a PopupTreeListEdit use this behavior as its hierarchical path provider from attach until
 * detach. Each path lookup is passed to EffectiveDataSourceHierarchicalPathProvider.GetItemPath
 * together with the effective data source. That source is the first node of the editor's items
 * source, or the value last assigned here when no editor or items source exists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class EffectiveDataSourceHierarchicalPathProviderBehavior : Behavior<PopupTreeListEdit>, IHierarchicalPathProvider {
		FieldListNodeBase effectiveDataSource;
		public IEnumerable<FieldListNodeBase> DataSource {
			get {
				// Yields null when no editor is attached or its ItemsSource is unset, which makes
				// EffectiveDataSource fall back to the stored field.
				return AssociatedObject.Return(x => (IEnumerable<FieldListNodeBase>)x.GetValue(PopupTreeListEdit.ItemsSourceProperty), () => null);
			}
		}
		internal FieldListNodeBase EffectiveDataSource {
			// An attached but empty items source yields null from FirstOrDefault and does not fall
			// back to the stored field.
			get { return DataSource.Return(x => x.FirstOrDefault(), () => effectiveDataSource); }
			set { effectiveDataSource = value; }
		}
		public HierarchicalPath GetItemPath(object itemValue) {
			return EffectiveDataSourceHierarchicalPathProvider.GetItemPath(itemValue, EffectiveDataSource);
		}
		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.HierarchicalPathProvider = this;
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			AssociatedObject.HierarchicalPathProvider = null;
		}
	}
}
