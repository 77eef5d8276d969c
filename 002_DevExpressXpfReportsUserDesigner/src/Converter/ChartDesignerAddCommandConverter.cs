/*
 * Gives a chart element tree node its default Add command for binding in XAML. Nodes that do not
 * use the default add action get no command.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Converter {
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.POCO;
	using DevExpress.Xpf.Reports.UserDesigner.Extensions;
	public class ChartDesignerAddCommandConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var chartElementNode = value as ChartElementNodeBase;
			// A non-node value gives null. A node with UseDefaultAddAction gives a command calling
			// Add(null); otherwise the result is null.
			return MayBe.With(chartElementNode, node => node.UseDefaultAddAction ? chartElementNode.GetCommand(x => x.Add(null)) : null);
		}
		/// <summary>
		/// One-way only.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
