/*
 * Extension methods that add, update or remove a control's data bindings and expression bindings,
 * then refresh its binding state through the control's invalidator. Expression bindings are looked
 * up by the "BeforePrint" event together with the property name, so only bindings under that event
 * are updated or cleared.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Utils;
using DevExpress.XtraReports.Serialization;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension {
	public static class DataBindingHelper {
		public static void SetDataBindingAndInvalidate(this XRControl control, XRBinding xrBinding) {
			control.DataBindings.Add(xrBinding);
			DoInvalidate(control);
		}
		public static void SetExpressionBindingAndInvalidate(this XRControl control, ExpressionBinding expressionBinding, string propertyName) {
			// An existing BeforePrint binding for the property only has its expression replaced,
			// so no second binding is added for it; otherwise the passed binding is added as it
			// is.
			ExpressionBinding bindingFromigBand = control.ExpressionBindings["BeforePrint", propertyName];
			if(bindingFromigBand != null)
				bindingFromigBand.Expression = expressionBinding.Expression;
			else 
				control.ExpressionBindings.Add(expressionBinding);
			DoInvalidate(control);
		}
		public static void ClearBindingAndInvalidate(this XRControl control, string propertyName) {
			XRBinding bindingFromigBand = control.DataBindings[propertyName];
			// Invalidation runs only when a binding was actually removed, so a missing binding is
			// a no-op.
			if(bindingFromigBand != null) {
				control.DataBindings.Remove(bindingFromigBand);
				DoInvalidate(control);
			}
		}
		public static void ClearExpressionBindingAndInvalidate(this XRControl control, string propertyName) {
			ExpressionBinding bindingFromigBand = control.ExpressionBindings["BeforePrint", propertyName];
			if(bindingFromigBand != null) {
				control.ExpressionBindings.Remove(bindingFromigBand);
				DoInvalidate(control);
			}
		}
		public static void DoInvalidate(XRControl control) {
			XRControlInvalidator invalidator;
			XRControlInvalidator.GetInvalidator(control, out invalidator);
			// GetInvalidator may leave the out value null; Do calls InvalidateDataBindings only
			// when an invalidator was found.
			invalidator.Do(x => x.InvalidateDataBindings());
		}
	}
}
