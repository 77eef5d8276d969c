/*
 * Moves the end point of cross-band controls and first grows the end band when the new point falls
 * below its current height. Items and values are paired by position. All changes run in one
 * transaction flagged as changing selection and items, merged into the caller's transaction when
 * allowMerge permits. Reset is not supported.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class ChangeCrossBandEndPointAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var selectedItems = components
				.Select(x => getComponent(x))
				.Cast<XRCrossBandControlDiagramItem>();
			var reportModel = (XtraReportDiagramItem)diagram.RootItem();
			SelectionActions.Execute(diagram, transaction => selectedItems.Zip(values.Cast<PointFloat>(), (item, value) => new { item, value })
				.ForEach(x => {
					var band = reportModel.Factory.GetModel(x.item.XRObject.EndBand);
					var realBand = band as BandDiagramItem;
					var vbc = realBand.With(y => y.BandControlsContainer) ?? band as SubBandDiagramItem;
					// The band only ever grows here. With a container height of 100 and an end
					// point Y of 120, the height becomes 120 before the point is set, while a Y of
					// 80 leaves the height unchanged.
					if (x.value.Y > vbc.Height)
						DiagramPropertyActions.SetItemProperty(transaction, vbc, x.value.Y, XRDiagramItemProperties.BandHeightFProperty);
					DiagramPropertyActions.SetItemProperty(transaction, x.item, x.value, XRDiagramItemProperties.EndPointFProperty);
				}), TransactionContext.ChangeSelection | TransactionContext.ChangeItems, rootTransaction, allowMerge);
		}

		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			throw new NotSupportedException();
		}
	}
}
