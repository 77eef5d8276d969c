/*
 * Applies font family and font size edits from the diagram to report controls as undoable
 * transaction steps. SetPropertyValues pairs each component with a value and calls SetProperty.
 * SetProperty rebuilds a whole font from the control's effective font with one aspect changed, and
 * wraps it in a SetFontState. FontCustomActionsHelper.GetFontState is passed twice to the
 * transaction: it applies a state and returns a new one holding the previous values, so running
 * the returned state restores the control. Resetting is delegated to PropertyActions.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Utils;
using DevExpress.Utils.Internal;
using DevExpress.XtraReports.UI;
using Font = System.Drawing.Font;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsFontAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge,
			IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values,
			Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			// Values are materialized once and consumed by position: the first component gets
			// valuesArray[0], the second valuesArray[1], and so on. So values needs at least as
			// many entries as there are components.
			diagram.Execute(transaction => {
				var index = 0;
				var valuesArray = values.ToArray();
				foreach(var component in components) {
					SetProperty(transaction, (IDiagramItem)getComponent(component), property, valuesArray[index++]);
				}
			}, TransactionContext.Modify, rootTransaction);
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge,
		   IEnumerable<TRoot> components, PropertyDescriptor property,
		   Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			diagram.Execute(transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			}, TransactionContext.Modify, rootTransaction, allowMerge);
		}
		/// <summary>
		/// The new font starts from GetEffectiveFont, so the aspects not being edited keep their
		/// current look. For example, an effective Arial 10 font with FontSize set to 12 becomes
		/// Arial 12. The state turns style priority for the font off and asks for the font to be
		/// written explicitly.
		/// </summary>
		static void SetProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object value) {
			var xrControl = (XRControl)((IXRDiagramItem)component).XRObject;
			var font = xrControl.GetEffectiveFont();
			var fontSurrogate = FontSurrogate.FromFont(font);
			ModifyFont(fontSurrogate, property.Name, value);
			var setPropertyState = new SetFontState(value, false, component.GetFinder(), property, FontSurrogate.ToFont(fontSurrogate), true);
			transaction.Execute(setPropertyState, FontCustomActionsHelper.GetFontState, FontCustomActionsHelper.GetFontState);
		}
		/// <summary>
		/// Only the FontFamily and FontSize property names are recognized, and any other name
		/// throws ArgumentException. For a family, the first of its family names becomes the font
		/// name.
		/// </summary>
		static void ModifyFont(FontSurrogate fontSurrogate, string propertyName, object value) {
			if(propertyName == ExpressionHelper.GetPropertyName<Control, FontFamily>(x => x.FontFamily))
				fontSurrogate.Name = ((FontFamily)value).FamilyNames.First().Value;
			else {
				if(propertyName == ExpressionHelper.GetPropertyName<Control, double>(x => x.FontSize))
					fontSurrogate.Size = (float)value;
				else
					throw new ArgumentException(nameof(propertyName));
			}
		}
	}
	static class FontCustomActionsHelper {
		/// <summary>
		/// All old values are read before anything is written, so the returned state describes the
		/// control as it was. When ShouldSetFont is false the explicit font is reset instead of
		/// written. That is how applying a returned state puts a control that had no serialized
		/// font back to an inherited one.
		/// </summary>
		internal static SetFontState GetFontState(SetFontState state) {
			var diagramItem = state.Finder.FindItem();
			var xrControl = (XRControl)((IXRDiagramItem)diagramItem).XRObject;
			var oldShouldSetFont = xrControl.ShouldSerializeFont();
			var oldValue = state.Property.GetValue(diagramItem);
			var oldUseStyleSettings = xrControl.StylePriority.UseFont;
			var oldFont = xrControl.Font;
			state.Property.SetValue(diagramItem, state.Value);
			if(state.ShouldSetFont) {
				// Rich text items get only the property value; no font property is written for
				// them.
				if(!(diagramItem is XRRichTextDiagramItem)) {
					var fontProperty = diagramItem is XtraReportDiagramItem ? XRDiagramItemProperties.ReportFontProperty : XRDiagramItemProperties.FontProperty;
					fontProperty.SetValue(diagramItem, state.Font);
				}
			}
			else
				xrControl.ResetFont();
			xrControl.StylePriority.UseFont = state.UseStyleSettings;
			return new SetFontState(oldValue, oldUseStyleSettings, state.Finder, state.Property, oldFont, oldShouldSetFont);
		}
	}
	class SetFontState : SetStylePriorityState {
		readonly Font font;
		readonly bool shouldSetFont;
		public SetFontState(object value, bool useStyleFont, DiagramItemFinder finder, PropertyDescriptor property, Font font, bool shouldSetFont) : base(value, useStyleFont, finder, property) {
			this.font = font;
			this.shouldSetFont = shouldSetFont;
		}
		public Font Font { get { return font; } }
		public bool ShouldSetFont { get { return shouldSetFont; } }
	}
	/// <summary>
	/// Immutable record of one property change: the value, the style priority flag, and the finder
	/// that locates the diagram item when the state is applied.
	/// </summary>
	class SetStylePriorityState {
		readonly object value;
		readonly bool useStyleSettings;
		readonly DiagramItemFinder finder;
		readonly PropertyDescriptor property;
		public SetStylePriorityState(object value, bool useStyleSettings, DiagramItemFinder finder, PropertyDescriptor property) {
			this.value = value;
			this.useStyleSettings = useStyleSettings;
			this.finder = finder;
			this.property = property;
		}
		public object Value { get { return value; } }
		public bool UseStyleSettings { get { return useStyleSettings; } }
		public DiagramItemFinder Finder { get { return finder; } }
		public PropertyDescriptor Property { get { return property; } }
	}
}
