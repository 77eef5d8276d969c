/*
 * Implements a custom property action for diagram items whose shape value also carries a rotation
 * angle. Setting the shape writes the property on every component and, when each new value has an
 * angle, also writes those angles to the angle property, all inside one selection transaction with
 * a fixed context. Resetting only resets the given property.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting.Shape.Native;

    sealed class AffectsShapeAction : ICustomAction {
        void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram,
            TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, IEnumerable<object> values,
            Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram, transaction => {
                PropertyActions.SetMultipleItemsPropertyValues(transaction, components,
                    property, values, getFinder, getComponent);
                    // Values are cast to RotatedShape, and a value of another type throws on
                    // enumeration. The angles are kept only when every shape has one; otherwise
                    // angles is null. For example, shapes with angles 0 and 90 give angles {0,
                    // 90}, but if one shape has no angle, no angle is written.
                    IEnumerable<object> angles = MayBe.With(
                        MayBe.If(values.Cast<RotatedShape>(), 
                            shape => shape.All(x => x.HasAngle)), 
                        shape => shape.Select(y => (object)y.Angle));
                    if(angles != null) { 
                        // Angles line up with components by position, as the shape values do, and
                        // are written in the same transaction as the shape write above.
                        PropertyActions.SetMultipleItemsPropertyValues(transaction, components,
                            XRDiagramItemProperties.AngleProperty, angles, getFinder, getComponent);
                    }
            }, TransactionContext.IsFixed, rootTransaction, true);
        }

        void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram,
            TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components,
            PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder,
            Func<TRoot, T> getComponent) {
            SelectionActions.Execute(diagram,
                transaction => PropertyActions.ResetMultipleItemsPropertyValues(transaction, components,
                    property, getFinder, getComponent),
                TransactionContext.IsFixed, rootTransaction, allowMerge);
        }
    }
}
