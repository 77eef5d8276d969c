/*
 * Supplies a smart tag DataTemplate, a flag for whether one is created, and a view model per
 * report item.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface ISmartTagOwner {
		DataTemplate SmartTagTemplate { get; }
		SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel);
		bool ShouldCreateSmartTag { get; }
	}
}
