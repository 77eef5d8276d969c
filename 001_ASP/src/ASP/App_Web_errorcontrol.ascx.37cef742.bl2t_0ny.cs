/*
 * Builds the error attachment control's markup: a fixed div with class errorContainer wrapped
 * around one h3 element with class error. That h3 is stored in the inherited errorMessageElement
 * field, so the base class can reach it after initialization. The constructor sets the control's
 * path and loads the class-wide string resource the first time it runs. FrameworkInitialize then
 * runs the base setup, points the control at that resource and builds the tree, in that order.
 */
namespace ASP {
    using System.Web.UI;
    
    
    public class attachments_errorcontrol_ascx : IxsaRen.ProjectCost.WebSuite.Web.Attachments.ErrorControl {
        /// <summary>
        /// Static, so the flag is shared by every instance and the resource is read on the first
        /// construction rather than once per control.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds what ReadStringResource returned; FrameworkInitialize hands it to
        /// SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public attachments_errorcontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Attachments/ErrorControl.ascx";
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
                // A direct cast, so a profile of another type throws InvalidCastException, while a
                // null profile comes back as null.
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
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlerrorMessageElement() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h3");
            // Assigning the inherited field here, before the element joins the tree, means
            // base-class code that runs later finds the same instance that is rendered.
            this.errorMessageElement = @__ctrl;
            @__ctrl.ID = "errorMessageElement";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "error");
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(attachments_errorcontrol_ascx @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Sub-objects render in the order they are added, so the opening div literal must come
            // before the h3 and the closing literal after it.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<div class=\"errorContainer\">\r\n\t"));
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__errorMessageElement = this.@__BuildControlerrorMessageElement();
            @__parser.AddParsedSubObject(@__errorMessageElement);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</div>\r\n"));
        }

        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            // Runs after the resource pointer is set, so the tree is built against this class's
            // resource.
            @__BuildControlTree(this);
        }
    }
}
