/*
 * Renders the image attachment control: a div with class imageContainer holding one img element.
 * The img loads its picture from the GetAttachment.ashx handler, with the base class's ContextId
 * as the Context query parameter. The control builds no child controls; a render delegate writes
 * all of the markup directly. The constructor and FrameworkInitialize follow the same once-only
 * resource setup as the other attachment controls.
 */
namespace ASP {
    
    
    public class attachments_imagecontrol_ascx : IxsaRen.ProjectCost.WebSuite.Web.Attachments.ImageControl {
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public attachments_imagecontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Attachments/ImageControl.ascx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                @__initialized = true;
            }
        }

        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(attachments_imagecontrol_ascx @__ctrl) {
            // With this delegate set, rendering calls __Render__control1 rather than walking a
            // child-control list.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div class=\"imageContainer\">\r\n\t<img src=\"");
            // ResolveUrl turns "~" into the application root; for an application at /site this
            // writes /site/Attachments/GetAttachment.ashx.
            @__w.Write(this.Page.ResolveUrl("~/Attachments/GetAttachment.ashx"));
            @__w.Write("?Context=");
            // ContextId is written as given, so with ContextId 42 and root /site the src becomes
            // /site/Attachments/GetAttachment.ashx?Context=42.
            @__w.Write(this.ContextId);
            @__w.Write("\" class=\"image\" />\r\n</div>\r\n");
        }

        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
    }
}
