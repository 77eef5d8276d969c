using DevExpress.Utils;
using DevExpress.Xpf.Ribbon;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Wraps a ribbon page as a data context value that compares equal to another wrapper of the
	/// same page, so rebinding to an equal context can be recognised.
	/// </summary>
	public class RibbonPageDataContext : ImmutableObject {
		public static RibbonPageDataContext New(RibbonPage ribbonPage) {
			// Null yields null here, whereas the constructor throws for a null page.
			if(ribbonPage == null) return null;
			return new RibbonPageDataContext(ribbonPage);
		}
		public RibbonPage RibbonPage { get; private set; }
		public RibbonPageDataContext(RibbonPage ribbonPage) {
			Guard.ArgumentNotNull(ribbonPage, "ribbonPage");
			this.RibbonPage = ribbonPage;
		}
		public override bool Equals(object obj) {
			var dataContext = obj as RibbonPageDataContext;
			return dataContext != null && this.RibbonPage == dataContext.RibbonPage;
		}
		public override int GetHashCode() {
			// Hashes the page, so equal wrappers hash alike.
			return this.RibbonPage.GetHashCode();
		}
	}
}
