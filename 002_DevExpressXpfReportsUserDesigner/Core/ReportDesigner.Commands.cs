// The designer's commands as the diagram items see them (designer.ActualCommands); written from
// src/XRDiagram's callers. In the build once ReportDesignerCommands compiles (see parts/Core.props).

namespace DevExpress.Xpf.Reports.UserDesigner {
    public partial class ReportDesigner {
        ReportDesignerCommands actualCommands;
        // The commands attached to this designer, made on first use.
        public ReportDesignerCommands ActualCommands {
            get {
                if(actualCommands == null) {
                    actualCommands = new ReportDesignerCommands();
                    actualCommands.Attach(this);
                }
                return actualCommands;
            }
        }
    }
}
