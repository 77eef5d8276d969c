/*
 * Selects the DataTemplate that edits a report parameter from its value type and flags, and
 * records that type in the template's PatchedTypeInfo resource.
 */
using System;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ParameterValueTypeInfo : ImmutableObject {
		public Type ResultType {
			// A value type with AllowNull becomes Nullable, so int gives int?; reference types,
			// and value types without AllowNull, come back unchanged.
			get {
				if(AllowNull && Type.IsValueType)
					return typeof(Nullable<>).MakeGenericType(Type);
				return Type;
			}
		}
		public bool AllowNull { get; set; }
		public Type Type { get; set; }
	}
	static class ParameterTemplateFinder {
		public static DataTemplate FindTemplate(Type type, bool allowNull, bool multiValue) {
			ParameterEditorKind key = ParameterEditorKind.String;
			// MultiValue overrides every type check; a type matching none of them, string for one,
			// keeps the String editor.
			if(multiValue)
				key = ParameterEditorKind.MultiValue;
			else if(type == typeof(bool))
				key = ParameterEditorKind.Boolean;
			else if(type == typeof(DateTime))
				key = ParameterEditorKind.DateTime;
			else if(type == typeof(Guid))
				key = ParameterEditorKind.Guid;
			else if(type.IsEnum)
				key = ParameterEditorKind.Enum;
			else if(PSNativeMethods.IsNumericalType(type))
				key = PSNativeMethods.IsFloatType(type) ? ParameterEditorKind.NumericFloat : ParameterEditorKind.NumericIntegral;
			DataTemplate result = FindTemplate(key);
			// The found template's resource is changed in place, not copied.
			ParameterValueTypeInfo info = (ParameterValueTypeInfo)result.Resources["PatchedTypeInfo"];
			if(info != null) {
				info.AllowNull = allowNull;
				info.Type = type;
			}
			return result;
		}
		static DataTemplate FindTemplate(ParameterEditorKind key) {
			// A detached element makes the lookup fall through to application and theme resources.
			var element = new FrameworkElement();
			var dataTemplateKey = new ReportDesignerParameterEditorKindThemeKeyExtension { ResourceKey = key };
			return (DataTemplate)element.TryFindResource(dataTemplateKey);
		}
	}
}
