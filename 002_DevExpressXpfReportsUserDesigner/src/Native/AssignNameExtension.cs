/*
 * Gives a component a name produced by the report designer host and returns the same component, so
 * the call can be chained.
 */
using System.ComponentModel;
using System.Reflection;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

// ReSharper disable once CheckNamespace
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class AssignNameExtension {
		public static T AssignName<T>(this T objectWithName, IReportDesignerHost designerHost) where T : IComponent {
			Guard.ArgumentNotNull(objectWithName, "objectWithName");
			Guard.ArgumentNotNull(designerHost, "designerHost");
			// The Name property is found by reflection; components without a public instance Name
			// are returned unchanged.
			PropertyInfo nameProperty = objectWithName.GetType().GetProperty("Name", BindingFlags.Instance | BindingFlags.Public);
			if(nameProperty != null) {
				nameProperty.SetValue(
					objectWithName,
					designerHost.With(x => x.CreateValidName(objectWithName)),
					null
				);
			}
			return objectWithName;
		}
	}
}
