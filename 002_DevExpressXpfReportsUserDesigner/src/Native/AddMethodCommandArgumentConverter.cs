/*
 * Builds the argument for an add-method command from a two-value multi-binding. The first value is
 * the selection's multi-model and the second is an event name. The result is null when any input
 * is missing or the selected object is not scriptable.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using DevExpress.XtraReports;
    using System;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Windows;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.XtraReports.UI;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Commands;
    public class AddMethodCommandArgumentConverter : MarkupExtension, IMultiValueConverter {
        public virtual object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Null or unset inputs are normal while bindings resolve, so they give null here
            // instead of failing on the casts below.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            IRaisePropertyChangedMultiModel multiModel = (IRaisePropertyChangedMultiModel)values[0];
            IScriptable script = multiModel.GetUnderlyingXRObject<IScriptable>();
            // When no IScriptable object comes back from the model, there is nothing to attach a
            // method to.
            if(script == null)
                return null;
            string eventName = (string)values[1];
            return new AddMethodCommandArgument(script, eventName, multiModel);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
