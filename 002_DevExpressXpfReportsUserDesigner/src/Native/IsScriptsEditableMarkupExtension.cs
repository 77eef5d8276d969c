/*
 * Exposes whether scripts are editable to XAML, as a markup extension that returns itself and as a
 * one-way converter that ignores its input.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.Security;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class IsScriptsEditableMarkupExtension : MarkupExtension, IValueConverter {
		/// <summary>
		/// True when no global ScriptPermissionManager exists or its mode is anything but Disabled;
		/// read on every call, so mode changes show on the next conversion.
		/// </summary>
		public static bool Value {
			get { return ScriptPermissionManager.GlobalInstance == null || ScriptPermissionManager.GlobalInstance.ScriptExecutionMode != ScriptExecutionMode.Disabled; }
		}
		#region IValueConverter
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return Value;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
		#region MarkupExtension
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		#endregion
	}
}
