using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// A diagram item that stands for one report object (XRObject). Subclasses pick their
    /// controller, smart tag and the report model that owns them.
    /// </summary>
    public abstract partial class XRDiagramItem : XRDiagramItemBase, IXRDiagramItem {
        object xrObject;
        public object XRObject { get { return xrObject; } }
        /// <summary>The report object itself, settable before the item is initialized (band placeholders of the band editor).</summary>
        public object XRObjectBase { get { return xrObject; } set { xrObject = value; } }
        /// <summary>The item whose factory made this one (the report, a chart, a table of contents).</summary>
        public DiagramItem ModelOwner { get; private set; }
        /// <summary>Binds the item to its report object and owner, then runs the item's own set-up.</summary>
        public void Initialize(object xrObject, object modelOwner) {
            this.xrObject = xrObject;
            ModelOwner = modelOwner as DiagramItem;
            InitializeXRObjectIfNeeded();
            InitializeCore();
        }
        protected virtual void InitializeXRObjectIfNeeded() { }
        protected abstract XRDiagramItemControllerBase CreateXRItemController();
        protected sealed override DiagramItemController CreateController() { return CreateXRItemController(); }

        /// <summary>The plain controller of a report item (SimpleXRComponentDiagramItem uses it as it is); the report surface is its Diagram.</summary>
        public class XRDiagramItemControllerBase : DiagramItemController {
            public XRDiagramItemControllerBase(IDiagramItem item) : base(item) { }
            public new XRDiagramItem Item { get { return (XRDiagramItem)base.Item; } }
            protected new XRDiagramControl Diagram { get { return (XRDiagramControl)base.Diagram; } }
        }
    }
}
