/*
 * Property descriptor for annotation diagram items that reports a caller-chosen name instead of
 * the wrapped property's own name.
 */
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.ModelItemExtensions;
using DevExpress.Xpf.Reports;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class AnnotationItemPropertyDescriptor : NonExpandablePropertyDescriptor<AnnotationDiagramItem> {
        readonly string name;
        /// <summary>
        /// The selector x =&gt; x.XRObject makes the base descriptor read and write the item's
        /// underlying report object rather than the diagram item itself.
        /// </summary>
        public AnnotationItemPropertyDescriptor(string name, PropertyDescriptor property) : base(property, x => x.XRObject) {
            this.name = name;
        }
        /// <summary>
        /// Returning the stored name lets lookups by name match the string given to the
        /// constructor, whatever the wrapped property is called.
        /// </summary>
        public override string Name {
            get { return name; }
        }
    }
}
