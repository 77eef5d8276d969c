/*
 * Presents the ScriptLanguage enum to the property grid unchanged in both directions while
 * narrowing the choices it offers. The base EnumTypeConverter is built for ScriptLanguage, so
 * EnumType serves as both the real and the virtual property type.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ScriptLanguageTypeConverter : EnumTypeConverter, IXRPropertyConverter {
		public ScriptLanguageTypeConverter() : base(typeof(ScriptLanguage)) { }
		public Type PropertyType {
			get { return EnumType; }
		}
		public Type VirtualPropertyType {
			get { return EnumType; }
		}
		public object Convert(object value, object owner) {
			return value;
		}
		public object ConvertBack(object value, object owner) {
			return value;
		}
		/// <summary>
		/// Lists just CSharp and VisualBasic as standard values; any enum member not in this array
		/// is not offered in the dropdown.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			return new TypeConverter.StandardValuesCollection(new ScriptLanguage[] { ScriptLanguage.CSharp, ScriptLanguage.VisualBasic });
		}  
	} 
}
