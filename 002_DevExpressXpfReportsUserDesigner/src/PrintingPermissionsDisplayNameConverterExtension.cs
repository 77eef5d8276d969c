/*
 * Markup extension that gives XAML a new PrintingPermissionsDisplayNameConverter on each
 * evaluation, so the converter can be written inline in bindings.
 */
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System;
using System.Security;
using System.Windows;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner {
	public class PrintingPermissionsDisplayNameConverterExtension:MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new PrintingPermissionsDisplayNameConverter();
		}
	}
}
