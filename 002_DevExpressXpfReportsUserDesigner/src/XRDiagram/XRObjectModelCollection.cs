using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	/// <summary>
	/// Builds observable collections of diagram items kept in step with a list of report objects.
	/// </summary>
	public static class XRObjectModelCollection<T> where T : XRObjectDiagramItem {
		public static ObservableCollection<T> Create<TFactorySource, TFactorySourceBase, TFactoryTargetBase>(IList<TFactorySource> xrCollection, ModelFactory<TFactorySourceBase, TFactoryTargetBase> factory) where TFactorySource : TFactorySourceBase where TFactorySourceBase : class where TFactoryTargetBase : XRDiagramItem {
			return new XRObjectModelCollectionImpl<TFactorySource, TFactorySourceBase, TFactoryTargetBase>(xrCollection, factory);
		}
		/// <summary>
		/// Overload for a non-generic list; the list is adapted to a typed view before the mirrored
		/// collection is built.
		/// </summary>
		public static ObservableCollection<T> Create<TFactorySourceBase, TFactoryTargetBase>(IList xrCollection, ModelFactory<TFactorySourceBase, TFactoryTargetBase> factory) where TFactorySourceBase : class where TFactoryTargetBase : XRDiagramItem {
			return new XRObjectModelCollectionImpl<TFactorySourceBase, TFactorySourceBase, TFactoryTargetBase>(ListAdapter<TFactorySourceBase>.FromObjectList(xrCollection), factory);
		}
		class XRObjectModelCollectionImpl<TFactorySource, TFactorySourceBase, TFactoryTargetBase> : CollectionWithStorage<T, TFactorySource> where TFactorySource : TFactorySourceBase where TFactorySourceBase : class where TFactoryTargetBase : XRDiagramItem {
			/// <summary>
			/// First delegate maps an item back to its report object; second delegate maps a report
			/// object to its diagram item through the factory, yielding null when the model is not
			/// a T (the order CollectionWithStorage takes them in).
			/// </summary>
			public XRObjectModelCollectionImpl(IList<TFactorySource> xrCollection, ModelFactory<TFactorySourceBase, TFactoryTargetBase> factory)
				: base(xrCollection, x => (TFactorySource)((XRDiagramItem)x).XRObject, x => factory.GetModel(x) as T) {
			}
		}
	}
}
