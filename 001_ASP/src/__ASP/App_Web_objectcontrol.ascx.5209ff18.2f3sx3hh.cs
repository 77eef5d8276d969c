namespace __ASP {
    /// <summary>
    /// Creates each attachment fragment through a static method that calls its constructor
    /// directly. The private constructor prevents instances of this holder.
    /// </summary>
    internal class FastObjectFactory_app_web_hfuohnvl {
        
        private FastObjectFactory_app_web_hfuohnvl() {
        }
        
        /// <summary>
        /// Creates an instance of the text attachment control.
        /// </summary>
        /// <returns>A new text attachment control.</returns>
        private static object Create_ASP_attachments_textcontrol_ascx() {
            ASP.attachments_textcontrol_ascx ctrl;
            ctrl = new ASP.attachments_textcontrol_ascx();
            return ctrl;
        }
        
        /// <summary>
        /// Creates an instance of the object attachment control.
        /// </summary>
        /// <returns>A new object attachment control.</returns>
        private static object Create_ASP_attachments_objectcontrol_ascx() {
            ASP.attachments_objectcontrol_ascx ctrl;
            ctrl = new ASP.attachments_objectcontrol_ascx();
            return ctrl;
        }
        
        /// <summary>
        /// Creates an instance of the image attachment control.
        /// </summary>
        /// <returns>A new image attachment control.</returns>
        private static object Create_ASP_attachments_imagecontrol_ascx() {
            ASP.attachments_imagecontrol_ascx ctrl;
            ctrl = new ASP.attachments_imagecontrol_ascx();
            return ctrl;
        }
        
        /// <summary>
        /// Creates an instance of the error attachment control.
        /// </summary>
        /// <returns>A new error attachment control.</returns>
        private static object Create_ASP_attachments_errorcontrol_ascx() {
            ASP.attachments_errorcontrol_ascx ctrl;
            ctrl = new ASP.attachments_errorcontrol_ascx();
            return ctrl;
        }
        
        /// <summary>
        /// Creates an instance of the spreadsheet attachment control.
        /// </summary>
        /// <returns>A new spreadsheet attachment control.</returns>
        private static object Create_ASP_attachments_excelcontrol_ascx() {
            ASP.attachments_excelcontrol_ascx ctrl;
            ctrl = new ASP.attachments_excelcontrol_ascx();
            return ctrl;
        }
    }
}
