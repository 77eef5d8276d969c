/*
 * Gives the designer's horizontal and vertical ruler scales a common abstract parent that passes
 * orientation and diagram straight to RulerScaleBase.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram
{
    public abstract class XRRulerScaleBase : RulerScaleBase
    {
        protected XRRulerScaleBase(Orientation orientation, DiagramControl diagram)
            : base(orientation, diagram)
        {
        }
    }
}
