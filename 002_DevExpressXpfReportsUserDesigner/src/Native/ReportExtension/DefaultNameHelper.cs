/*
 * Extension methods that derive a component's default base name and its display type name from its
 * runtime type alone, not from any state of the instance.
 */
using System.ComponentModel;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraPrinting.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension {
	public static class DefaultNameHelper {
		public static string GetDefaultName(this IComponent component) {
			return XRNameCreationService.GetDefaultBaseName(component.GetType());
		}
		public static string GetDisplayName(this IComponent component) {
			return DisplayTypeNameHelper.GetDisplayTypeName(component.GetType());
		}
	}
}
