/*
 * The static constructor loads the images and data-access assemblies and registers the property
 * grid metadata. Calling the empty Init forces that constructor to run, so the work happens at
 * most once per application domain.
 */
using DevExpress.Xpf.Reports.UserDesigner.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.DataAccess.Native;
using System.ComponentModel.Design;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	internal static class AssemblyInitializer {
		static AssemblyInitializer() {
			Images.ImagesAssemblyLoader.Load();
			DataAccessAssemblyLoader.Load();
			ReportDesignerPropertyGridControl.RegisterMetadata();
		}
		public static void Init() {
		}
	}
}
