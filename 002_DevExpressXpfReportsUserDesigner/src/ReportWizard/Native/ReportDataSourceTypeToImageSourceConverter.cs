/*
 * Adds XRDataSourceType to the data-source image converter. Values of other types go to the base
 * converter, NoData becomes an SVG image built from a resource URI in this assembly, and any other
 * XRDataSourceType throws InvalidOperationException.
 */
using System;
using DevExpress.XtraReports.Wizards;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.Core;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class ReportDataSourceTypeToImageSourceConverter : DataSourceTypeToImageSourceConverter {
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			XRDataSourceType dataSourceType = value as XRDataSourceType;
			if(dataSourceType == null)
				return base.Convert(value, targetType, parameter, culture);

			// name stays empty unless a supported type matches, and an empty name is what triggers
			// the exception below.
			string name = string.Empty;

			if(dataSourceType == XRDataSourceType.NoData)
				name = "NoData";

			if(string.IsNullOrEmpty(name))
				throw new InvalidOperationException("Unsupported data source type. Use your own implementation of the IValueConverter");

			SvgImageSourceExtension img = new SvgImageSourceExtension();
			img.Uri = AssemblyHelper.GetResourceUri(typeof(ReportDataSourceTypeToImageSourceConverter).Assembly, string.Format("Images/SVG/Wizard/{0}.svg", "NoData"));
			// The markup extension is evaluated in code, with no XAML service provider, to get the
			// image value itself.
			return ((MarkupExtension)img).ProvideValue(null);
		}
	}
}
