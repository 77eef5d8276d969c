/*
 * Renders the text attachment control by copying two byte ranges of the class's UTF-8 string
 * resource to the output, with the base class's ContextId written between them. The first range
 * covers bytes 0 to 520 and the second bytes 521 to 793. The resource therefore has to hold at
 * least 794 bytes. FrameworkInitialize must set the resource pointer before rendering, because
 * both ranges are read through that pointer.
 */
namespace ASP {
    
    
    public class attachments_textcontrol_ascx : IxsaRen.ProjectCost.WebSuite.Web.Attachments.TextControl {
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public attachments_textcontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Attachments/TextControl.ascx";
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
        private void @__BuildControlTree(attachments_textcontrol_ascx @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Offset 0 and length 521 end exactly where the second range starts, so the two ranges
            // are contiguous and the ContextId lands at byte 521 of the resource text.
            this.WriteUTF8ResourceString(@__w, 0, 521, true);
            @__w.Write(this.ContextId);
            // Starts at 521 and copies 273 bytes, ending at byte 793; changing the resource text
            // means both offsets and lengths must change with it.
            this.WriteUTF8ResourceString(@__w, 521, 273, true);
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
