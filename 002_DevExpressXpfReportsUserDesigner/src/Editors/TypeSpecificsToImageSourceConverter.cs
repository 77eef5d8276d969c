/*
 * Turns a field-list node into a data-picker icon for one-way bindings. It first reduces the
 * node's TypeSpecifics to a display value, then loads the png and svg pair built from the
 * DataPicker path template. Calculated-field kinds reuse the icon of their plain kind. Values that
 * are not FieldListNodeBase give null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class TypeSpecificsToImageSourceConverter : IValueConverter {
		const string iconPathTemplate = "DataPicker/{0}.{1}";
		/// <summary>
		/// Maps each calculated kind to its plain counterpart so both share one icon file. Kinds
		/// not listed here are shown as they are.
		/// </summary>
		static readonly Dictionary<TypeSpecifics, TypeSpecifics> calcFieldTypeSpecificsMap =
			new Dictionary<TypeSpecifics, TypeSpecifics>() {
				{ TypeSpecifics.CalcBool, TypeSpecifics.Bool },
				{ TypeSpecifics.CalcDate, TypeSpecifics.Date },
				{ TypeSpecifics.CalcFloat, TypeSpecifics.Float },
				{ TypeSpecifics.CalcGuid, TypeSpecifics.Guid },
				{ TypeSpecifics.CalcInteger, TypeSpecifics.Integer },
				{ TypeSpecifics.CalcString, TypeSpecifics.String }
			};
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			FieldListNodeBase node = value as FieldListNodeBase;
			if(node == null)
				return null;
			return GetImageSource(GetDisplayTypeSpecifics(node));
		}
		TypeSpecifics GetDisplayTypeSpecifics(FieldListNodeBase node) {
			// The List check runs before the map lookup. Only data-source nodes keep the List
			// icon, and other list nodes show Default.
			if(node.TypeSpecifics == TypeSpecifics.List && !node.IsDataSourceNode)
				return TypeSpecifics.Default;
			if(calcFieldTypeSpecificsMap.ContainsKey(node.TypeSpecifics))
				return calcFieldTypeSpecificsMap[node.TypeSpecifics];
			// For example, CalcDate becomes Date and loads "Images/DataPicker/Date.png", while
			// Bool and Date pass through unchanged.
			return node.TypeSpecifics;
		}
		ImageSource GetImageSource(TypeSpecifics typeSpecifics) {
			return ReportDesignerImageLoader.GetImageSource("Images/" + String.Format(iconPathTemplate, typeSpecifics, "png"), "Images/Svg/" + String.Format(iconPathTemplate, typeSpecifics, "svg"));
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
