/*
 * Renders the generic attachment control: a short script plus an object element whose data URL
 * asks GetAttachment.ashx for the attachment by name and context. The URL is built from the base
 * class's AttachmentName as an extra path segment and ContextId as the Context query value. A
 * warning div inside the object is the content the browser shows when it cannot display the file
 * type. All output comes from one render delegate; there are no child controls.
 */
namespace ASP {
    
    
    public class attachments_objectcontrol_ascx : IxsaRen.ProjectCost.WebSuite.Web.Attachments.ObjectControl {
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public attachments_objectcontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Attachments/ObjectControl.ascx";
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
        private void @__BuildControlTree(attachments_objectcontrol_ascx @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The script focuses the element 3000 ms after it runs. getElementById returns the
            // first match for the fixed id objectElement, so with two of these controls on one
            // page only the first one gets focus.
            @__w.Write("\r\n<script>\r\n\tthis.setTimeout(function () { document.getElementById(\'objectElement\').focus(); }, 3000);" +
                    "\r\n</script>\r\n<div class=\"objectContainer\">\r\n\t<object id=\"objectElement\" data=\"");
            // With root /site, AttachmentName report.pdf and ContextId 42, these writes give
            // /site/Attachments/GetAttachment.ashx/report.pdf?Context=42.
            @__w.Write(this.Page.ResolveUrl("~/Attachments/GetAttachment.ashx"));
            @__w.Write("/");
            @__w.Write(this.AttachmentName);
            @__w.Write("?Context=");
            @__w.Write(this.ContextId);
            // The nested div is the object element's fallback content; browsers show it only when
            // they cannot render the data.
            @__w.Write("\" class=\"object\">\r\n\t\t<div class=\"warning\">This file type is not supported by the browser.  Inst" +
                    "alling a plug-in may allow the file type to be supported.</div>\r\n\t</object>\r\n" +
                    "</div>");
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
