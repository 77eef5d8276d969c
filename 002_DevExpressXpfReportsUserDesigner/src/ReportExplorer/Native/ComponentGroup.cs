/*
 * Shows the report components of one type as a single named node in the report explorer tree. Each
 * component in the supplied list is wrapped in its diagram model, which the report's factory
 * provides. The node itself has no data bindings and does nothing on delete; it only exposes a
 * name, an icon and its child models. TryAddItem places a new model in the same order as its
 * component in the backing list, so the list must already hold that component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Media;
using System.Collections.ObjectModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
#pragma warning disable 612

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
	sealed class ComponentGroup<T> : BindableBase, IReportExplorerContainerItem where T : class, IComponent {
		readonly XtraReportDiagramItem report;
		readonly Func<ImageSource> getIcon;
		readonly string name;
		readonly ObservableCollection<IReportExplorerItem> items;
		readonly IList<T> list;
		public ComponentGroup(XtraReportDiagramItem report, Func<ImageSource> getIcon, string name, IList<T> list) {
			this.report = report;
			this.list = list;
			this.getIcon = getIcon;
			this.name = name;
			items = new ObservableCollection<IReportExplorerItem>(list.Select(x => (XRComponentDiagramItemBase)report.Factory.GetModel(x)));
		}
		public bool HasDataBindings { get { return false; } }
		/// <summary>
		/// The icon delegate runs on every read, so after UpdateIcon raises the change
		/// notification, bindings get a fresh image.
		/// </summary>
		public ImageSource Icon { get { return getIcon.With(x => x()); } }
		public ObservableCollection<IReportExplorerItem> Items2 { get { return items; } }
		public IEnumerable<IReportExplorerItem> ChildItems { get { return items; } }
		public string ControlName { get { return name; } }
		public string TypeString { get { return name; } }
		void IReportExplorerItem.Delete() {
		}
		public bool TryAddItem(XRComponentDiagramItemBase component) {
			T castedItem = component.XRObject as T;
			if(castedItem == null)
				return false;
			// For example, if the component is at list index 2, the model of list[1] is looked up
			// and the new model goes right after it in items. An index of 0 or -1 (not found)
			// inserts at the front.
			int oldIndex = list.IndexOf(castedItem);
			XRComponentDiagramItemBase prevItem = oldIndex < 1 ? null : (XRComponentDiagramItemBase)report.Factory.GetModel(list[oldIndex - 1]);
			// If the previous model is not in items, IndexOf gives -1, so the insert position
			// becomes 0.
			int index = prevItem == null ? 0 : items.IndexOf(prevItem) + 1;
			items.Insert(index, component);
			return true;
		}
		public void UpdateIcon() {
			RaisePropertyChanged(() => Icon);
		}
	}
}
