/*
 * Builds the spreadsheet attachment control: a div with class excelContainer holding a server
 * form, and inside it a PlaceHolder stored in the inherited excelContainer field. View state is
 * switched off on the user control, on the form and on the placeholder. The base class can only
 * fill the placeholder once FrameworkInitialize has built the tree. As with the other attachment
 * controls, the constructor loads the static string resource the first time it runs, and
 * FrameworkInitialize sets the resource pointer before building.
 */
namespace ASP {
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    
    
    public class attachments_excelcontrol_ascx : IxsaRen.ProjectCost.WebSuite.Web.Attachments.ExcelControl {
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public attachments_excelcontrol_ascx() {
            // The app-relative path ("~/" form) of the .ascx markup file this control is built
            // from.
            this.AppRelativeVirtualPath = "~/Attachments/ExcelControl.ascx";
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
        private global::System.Web.UI.WebControls.PlaceHolder @__BuildControlexcelContainer() {
            global::System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.PlaceHolder();
            // Exposes the placeholder to the base class, which can add content under it.
            this.excelContainer = @__ctrl;
            @__ctrl.ID = "excelContainer";
            // With view state off, anything put into the placeholder is not carried across
            // postbacks and has to be added again on each request.
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            @__ctrl.EnableViewState = false;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // These whitespace literals reproduce the indentation around the placeholder in the
            // rendered HTML.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t"));
            global::System.Web.UI.WebControls.PlaceHolder @__excelContainer = this.@__BuildControlexcelContainer();
            @__parser.AddParsedSubObject(@__excelContainer);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t"));
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(attachments_excelcontrol_ascx @__ctrl) {
            // Both settings apply: EnableViewState false turns saving off for this control and its
            // children, and ViewStateMode Disabled makes children that keep the inherited mode
            // default to off.
            @__ctrl.EnableViewState = false;
            @__ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Disabled;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<div class=\"excelContainer\">\r\n\t"));
            // The form goes between the opening and closing div literals, so the output is the
            // div, then the form, then the placeholder inside the form.
            global::System.Web.UI.HtmlControls.HtmlForm @__form = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__form);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</div>\r\n"));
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
