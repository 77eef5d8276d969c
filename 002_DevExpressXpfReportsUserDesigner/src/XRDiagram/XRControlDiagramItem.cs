/*
 * Mirrors a report control's font, fore color, text alignment and borders onto a WPF diagram item
 * and keeps the two in step. Each of these values exists twice: once as the item's own WPF
 * properties (FontFamily, Foreground, TextAlignment and so on) and once as a report-side
 * dependency property (Font, ForeColor, XRTextAlignment, Borders). The report-side properties are
 * pushed into the control through one-way-to-source bindings. Two lockers stop an update on one
 * side from echoing back as an update on the other. InitializeCore must run after the control
 * exists; it sets up the bindings, restores the control's values and hooks data-binding changes.
 * The controller adds a smart-tag adorner when a subclass asks for one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRControlDiagramItem : XRComponentDiagramItemBase, ISmartTagOwner {
		/// <summary>
		/// Registers the five report-side properties with change callbacks, lowers the Height and
		/// Width defaults to 0 and overrides the default style key.
		/// </summary>
		static readonly DependencyPropertyRegistrator<XRControlDiagramItem> registrator =
			DependencyPropertyRegistrator<XRControlDiagramItem>
				.New()
				.Register(d => d.Font, out FontProperty, default(System.Drawing.Font), d => d.OnFontChanged())
				.Register(d => d.ForeColor, out ForeColorProperty, default(Color), d => d.OnForeColorChanged())
				.Register(d => d.XRTextAlignment, out XRTextAlignmentProperty, default(TextAlignment), d => d.OnXRTextAlignmentChanged())
				.Register(d => d.SmartTagTemplate, out SmartTagTemplateProperty, default(DataTemplate))
				.Register(d=>d.Borders, out BordersProperty, default(BorderSide), d=>d.OnBordersChanged())
				.OverrideMetadata(HeightProperty, 0d, null, FrameworkPropertyMetadataOptions.None)
				.OverrideMetadata(WidthProperty, 0d, null, FrameworkPropertyMetadataOptions.None)
				.OverrideDefaultStyleKey();
		public static readonly DependencyProperty FontProperty;
		public static readonly DependencyProperty ForeColorProperty;
		public static readonly DependencyProperty XRTextAlignmentProperty;
		public static readonly DependencyProperty SmartTagTemplateProperty;
		public static readonly DependencyProperty BordersProperty;
		/// <summary>
		/// Held while report-side values are written into WPF font, color and alignment properties,
		/// so that OnPropertyChanged ignores those writes.
		/// </summary>
		readonly DevExpress.Xpf.Core.Locker fontPropertiesLocker = new DevExpress.Xpf.Core.Locker();
		/// <summary>
		/// Held while WPF-side values are converted into Font, ForeColor or XRTextAlignment, so
		/// that their change callbacks do not write the same values back.
		/// </summary>
		readonly DevExpress.Xpf.Core.Locker fontLocker = new DevExpress.Xpf.Core.Locker();
		/// <summary>
		/// Obtained in InitializeCore; its DataBindingsInvalidated event refreshes the binding
		/// icon.
		/// </summary>
		XRControlInvalidator xrObjectInvalidator;

		public System.Drawing.Font Font {
			get { return (System.Drawing.Font)GetValue(FontProperty); }
			set { SetValue(FontProperty, value); }
		}
		public Color ForeColor {
			get { return (Color)GetValue(ForeColorProperty); }
			set { SetValue(ForeColorProperty, value); }
		}
		public TextAlignment XRTextAlignment {
			get { return (TextAlignment)GetValue(XRTextAlignmentProperty); }
			set { SetValue(XRTextAlignmentProperty, value); }
		}
		public DataTemplate SmartTagTemplate {
			get { return (DataTemplate)GetValue(SmartTagTemplateProperty); }
			set { SetValue(SmartTagTemplateProperty, value); }
		}
		public BorderSide Borders {
			get { return (BorderSide)GetValue(BordersProperty); }
			set { SetValue(BordersProperty, value); }
		}
		readonly bool supportInplaceEditing;
		/// <summary>
		/// Derives the report-side values from the item's initial WPF values so both sides agree
		/// before InitializeCore binds them to the control.
		/// </summary>
		protected XRControlDiagramItem(bool supportInplaceEditing) {
			this.supportInplaceEditing = supportInplaceEditing;
			UpdateFont();
			UpdateXRTextAlignment();
			UpdateForeColor();
		}
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
			base.OnPropertyChanged(e);
			// WPF-side changes that the On*Changed callbacks make under this locker are skipped
			// here. Other changes are sent to the matching Update method.
			fontPropertiesLocker.DoIfNotLocked(() => {
				if(e.Property == Control.FontFamilyProperty || e.Property == Control.FontSizeProperty || e.Property == Control.FontStyleProperty || e.Property == Control.FontWeightProperty || e.Property == DiagramItem.TextDecorationsProperty)
					UpdateFont(e.Property);
				else if(e.Property == DiagramItem.TextAlignmentProperty || e.Property == Control.VerticalContentAlignmentProperty)
					UpdateXRTextAlignment();
				else if(e.Property == Control.ForegroundProperty)
					UpdateForeColor();
			});
		}
		/// <summary>
		/// Builds a point-sized System.Drawing.Font from the first family name and from the size
		/// and style in the controller's font traits. For example, traits of size 12 and bold give
		/// a 12 pt bold Font.
		/// </summary>
		protected virtual void UpdateFont(DependencyProperty property = null) {
			DevExpress.Diagram.Core.Native.FontTraits traits = Controller.GetFontTraits();
			string family = FontFamily.FamilyNames.First().Value;
			System.Drawing.FontStyle style = WinFontHelper.GetFontStyle(traits);
			float size = (float)traits.FontSize;
			fontLocker.DoLockedAction(() => {
				Font = new System.Drawing.Font(family, size, style, System.Drawing.GraphicsUnit.Point);
			});
		}
		void OnFontChanged() {
			// A null Font is ignored. Otherwise the font's family, size in points and style are
			// written into FontFamily and the font traits under fontPropertiesLocker.
			fontLocker.DoIfNotLocked(() => {
				if(Font == null)
					return;
				DevExpress.Diagram.Core.Native.FontTraits traits = Controller.GetFontTraits();
				System.Windows.Media.FontFamily family = WinFontHelper.FontToFontFamily(Font);
				float size = Font.SizeInPoints;
				fontPropertiesLocker.DoLockedAction(() => {
					FontFamily = new System.Windows.Media.FontFamily(Font.FontFamily.Name);
					traits.FontSize = size;
					WinFontHelper.SetFontStyle(traits, Font.Style);
				});
			});
		}
		/// <summary>
		/// Only a SolidColorBrush has a single color; any other brush, or none, maps to
		/// Transparent.
		/// </summary>
		void UpdateForeColor() {
			fontLocker.DoLockedAction(() => {
				SolidColorBrush brush = Foreground as SolidColorBrush;
				ForeColor = brush == null ? Colors.Transparent : brush.Color;
			});
		}
		void OnForeColorChanged() {
			fontLocker.DoIfNotLocked(() => {
				Color value = ForeColor;
				fontPropertiesLocker.DoLockedAction(() => {
					Foreground = new SolidColorBrush(value);
				});
			});
		}
		/// <summary>
		/// Folds the horizontal TextAlignment and the VerticalContentAlignment into one
		/// XtraPrinting TextAlignment. OnXRTextAlignmentChanged splits it back into these two
		/// properties.
		/// </summary>
		void UpdateXRTextAlignment() {
			fontLocker.DoLockedAction(() => XRTextAlignment = WinFontHelper.ConvertToXtraTextAlignment(TextAlignment, VerticalContentAlignment));
		}
		void OnXRTextAlignmentChanged() {
			fontLocker.DoIfNotLocked(() => {
				TextAlignment alignment = XRTextAlignment;
				fontPropertiesLocker.DoLockedAction(() => {
					TextAlignment = WinFontHelper.ConvertToTextAlignment(alignment);
					VerticalContentAlignment = WinFontHelper.ConvertToVerticalAlignment(alignment);
				});
			});
		}
		/// <summary>
		/// The decision comes from the report control's borders, not from the value passed in, so
		/// the special cases in ShouldShowDiagramBorders apply.
		/// </summary>
		void OnBordersChanged() {
			XRDiagramItemBase.SetShowBorders(this, ShouldShowDiagramBorders(XRObject));
		}
		/// <summary>
		/// A character comb always shows diagram borders and a cross-band line never does. Any
		/// other control shows them unless its effective borders already draw all four sides. For
		/// example, Left|Top gives true and All gives false.
		/// </summary>
		internal static bool ShouldShowDiagramBorders(DevExpress.XtraReports.UI.XRControl control) {
			if(control is XRCharacterComb)
				return true;
			if(control is XRCrossBandLine)
				return false;
			return control.GetEffectiveBorders() != BorderSide.All;
		}

		/// <summary>
		/// Appends one smart-tag adorner to the base adorners only when the item's
		/// ShouldCreateSmartTag returns true.
		/// </summary>
		protected class XRControlDiagramItemController : XRDiagramItem.XRDiagramItemController {
			public XRControlDiagramItemController(SimpleXRControlDiagramItemBase item) : base(item) {
			}
			protected XRControlDiagramItem Item { get { return (XRControlDiagramItem)base.Item; } }
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				if(!Item.ShouldCreateSmartTag)
					return base.CreateAdorners();
				return base.CreateAdorners().Concat(Diagram.CreateAdorner(new XRControlSmartTagAdorner(Item)).Yield<IAdorner>());
			}
		}
		public XtraReports.UI.XRControl XRObject { get { return (XtraReports.UI.XRControl)base.XRObject; } }
		/// <summary>
		/// Casts the control's site, so it needs the control to be sited with an
		/// XRControlDesignSite.
		/// </summary>
		protected XRControlDesignSite DesignSite { get { return (XRControlDesignSite)XRObject.Site; } }
		/// <summary>
		/// Every control type starts from the default size of a label.
		/// </summary>
		static readonly Size defaultSize = XRDefaults<XRLabel>.Size;
		public static Size DefaultSize { get { return defaultSize; } }
		protected override void InitializeCore() {
			base.InitializeCore();
			// The control's values are read before the bindings are set. A one-way-to-source
			// binding pushes the item's current value into the control as soon as it is attached,
			// which would otherwise overwrite them. The IsSet flags are read for the same reason.
			float xRObjectDpi = XRObject.Dpi;
			System.Drawing.Font xRObjectFont = XRObject.Font;
			var isFontDefault = XRObject.InnerStyle.IsSetFont;
			TextAlignment xRObjectTextAlignment = XRObject.TextAlignment;
			var isTextAlignmentDefault = XRObject.InnerStyle.IsSetTextAlignment;
			var isBordersDefault = XRObject.InnerStyle.IsSetBorders;
			System.Drawing.Color xRObjectForeColor = XRObject.ForeColor;
			var isForeColorDefault = XRObject.InnerStyle.IsSetForeColor;
			BorderSide xRObjectBorders = XRObject.Borders;
			// Every binding here is one-way to source, so the item writes to the control and
			// changes made directly on the control are not picked up here.
			SetBinding(DpiProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Dpi)) { Source = XRObject, Mode = BindingMode.OneWayToSource });
			SetBinding(FontProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Font)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = IncorrectValuePreventer.Create(() => XRObject.Font) });
			SetBinding(XRTextAlignmentProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.TextAlignment)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = IncorrectValuePreventer.Create(() => XRObject.TextAlignment) });
			SetBinding(ForeColorProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.ForeColor)) { Source = XRObject, Mode = BindingMode.OneWayToSource, Converter = new DrawingColorToMediaColorConverter() });
			SetBinding(BordersProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Borders)) { Source = XRObject, Mode = BindingMode.OneWayToSource });
			if(this is XRCharacterCombDiagramItem)
				XRDiagramItemBase.SetShowBorders(this, true);
			// Writing the saved values back goes through the bindings and also updates the
			// WPF-side properties through the change callbacks. Borders is set before
			// OnBordersChanged so the border check sees the final value.
			XRDiagramItemBase.SetDpi(this, xRObjectDpi);
			Borders = xRObjectBorders;
			OnBordersChanged();
			Font = xRObjectFont;
			XRTextAlignment = xRObjectTextAlignment;
			ForeColor = WinFontHelper.ColorToColor(xRObjectForeColor);
			// A value the inner style did not set before binding is reset, so the control goes
			// back to inheriting it instead of keeping the value the binding just pushed.
			if(!isFontDefault)
				XRObject.ResetFont();
			if(!isTextAlignmentDefault)
				XRObject.ResetTextAlignment();
			if(!isForeColorDefault)
				XRObject.ResetForeColor();
			if(!isBordersDefault)
				XRObject.ResetBorders();
			XRControlInvalidator.GetInvalidator(XRObject, out xrObjectInvalidator);
			// Data-binding changes on the control update the binding icon and HasDataBindings.
			xrObjectInvalidator.DataBindingsInvalidated += (s, e) => OnDataBindingInvalidated();
			BindDiagramItem(ShowBindingIconProperty, () => HasDataBindings, BindingMode.OneWay);
			BindAnchorsProperty();
			if(supportInplaceEditing) {
				TextItemAspect.SetIsTextItem(this, true);
				string currentText = XRObject.Text;
				// The text is saved first and set again after binding, so attaching the
				// one-way-to-source binding cannot replace the control's text with an empty item
				// value.
				BindingOperations.SetBinding(this, TextItemAspect.TextProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.Text)) { Source = XRObject, Mode = BindingMode.OneWayToSource, FallbackValue = currentText });
				TextItemAspect.SetText(this, currentText);
			}
		}
		/// <summary>
		/// Refreshes the icon attached property and raises change notification so observers of
		/// HasDataBindings re-read it.
		/// </summary>
		void OnDataBindingInvalidated() {
			XRDiagramItemBase.SetShowBindingIcon(this, HasDataBindings);
			RaisePropertyChanged(() => HasDataBindings);
		}
		public override bool HasDataBindings { get { return XRControlExtensions.IsBound(XRObject); } }
		/// <summary>
		/// Empty by default; subclasses that expose anchoring bind it here. InitializeCore calls it
		/// once.
		/// </summary>
		protected virtual void BindAnchorsProperty() {
		}
		/// <summary>
		/// Exposes the report-side font, text, alignment and color properties and hides the raw WPF
		/// ones as non-browsable, so each value is edited only once. Bold and italic flags are
		/// mapped onto FontWeight and FontStyle. Underline and strikethrough both act on
		/// TextDecorations, and each setter receives the current decorations so the other flag can
		/// be kept. Expression properties are appended last.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			IEnumerable<PropertyDescriptor> properties =
				base.GetEditableProperties()
					.InjectProperty(XRDiagramItemProperties.FontProperty)
					.InjectProperty(XRDiagramItemProperties.TextProperty, ExpressionHelper.GetPropertyName<XRFieldEmbeddableControl, string>(x => x.Text))
					.InjectProperty(XRDiagramItemProperties.TextAlignmentProperty)
					.InjectProperty(XRDiagramItemProperties.ForeColorProperty)
					.Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.ForegroundProperty).Yield())
					.Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontFamilyProperty).Yield())
					.Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontStyleProperty).Yield())
					.Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.FontWeightProperty).Yield())
					.Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.TextHorizontalAlignmentProperty).Yield())
					.Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.VerticalContentAlignmentProperty).Yield())
					.Concat(new NonBrowsablePropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty).Yield())
					.Concat(new NonBrowsablePropertyDescriptor(new FontSizePropertyDescriptor()).Yield())
					.Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.FontWeightProperty, "IsFontBold",
						item => DevExpress.Diagram.Core.Native.FontHelper.FontWeightToIsBold(item.FontWeight.ToCoreFontWeight()),
						(item, value) => item.FontWeight = DevExpress.Diagram.Core.Native.FontHelper.IsBoldToFontWeight(value).ToPlatformFontWeight()).Yield())
					.Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.FontStyleProperty, "IsFontItalic",
						item => DevExpress.Diagram.Core.Native.FontHelper.FontStyleToIsItalic(item.FontStyle.ToCoreFontStyle()),
						(item, value) => item.FontStyle = DevExpress.Diagram.Core.Native.FontHelper.IsItalicToFontStyle(value).ToPlatformFontStyle()).Yield())
					.Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty, "IsFontUnderline",
						item => DevExpress.Diagram.Core.Native.FontHelper.TextDecorationsToIsUnderline(item.TextDecorations.ToCoreTextDecoration()),
						(item, value) => item.TextDecorations = DevExpress.Diagram.Core.Native.FontHelper.IsUnderlineToTextDecorations(value, item.TextDecorations.ToCoreTextDecoration()).ToPlatformTextDecoration()).Yield())
					.Concat(new FontFlagPropertyDescriptor(XRDiagramItemProperties.TextDecorationsProperty, "IsFontStrikethrough",
						item => DevExpress.Diagram.Core.Native.FontHelper.TextDecorationsToIsStrikethrough(item.TextDecorations.ToCoreTextDecoration()),
						(item, value) => item.TextDecorations = DevExpress.Diagram.Core.Native.FontHelper.IsStrikethroughToTextDecorations(value, item.TextDecorations.ToCoreTextDecoration()).ToPlatformTextDecoration()).Yield())
					.InjectProperty(XRDiagramItemProperties.BackColorProperty)
					.InjectProperty(XRDiagramItemProperties.BorderColorProperty)
					.InjectProperty(XRDiagramItemProperties.BordersProperty)
					.InjectProperty(XRDiagramItemProperties.BorderDashStyleProperty)
					.InjectProperty(XRDiagramItemProperties.BorderWidthProperty)
					.InjectProperty(XRDiagramItemProperties.PaddingProperty);
			return InjectExpressionProperties(properties);
		}
		/// <summary>
		/// Wraps each expression property of the control in a proxy descriptor whose owner is the
		/// item itself.
		/// </summary>
		IEnumerable<PropertyDescriptor> InjectExpressionProperties(IEnumerable<PropertyDescriptor> baseProperties) {
			IEnumerable<PropertyDescriptor> expressionProperties = ExpressionPropertiesHelper.GetProperties(XRObject)
				.Select(x => XRProxyPropertyDescriptor.Create<IDiagramItem>(null, x, item => item));
			return baseProperties.Concat(expressionProperties);
		}
		/// <summary>
		/// Sealed, so subclasses customise a new control through InitializeNewXRControl. That runs
		/// only for a control with no parent that the report factory reports as new.
		/// </summary>
		protected sealed override void InitializeXRObjectIfNeeded() {
			base.InitializeXRObjectIfNeeded();
			if(XRObject.Parent == null && Report.Factory.IsNew(XRObject))
				InitializeNewXRControl();
		}
		/// <summary>
		/// Returns no view model by default; subclasses that enable smart tags override this and
		/// ShouldCreateSmartTag.
		/// </summary>
		protected internal virtual SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return null;
		}
		protected internal virtual bool ShouldCreateSmartTag { get { return false; } }
		DataTemplate ISmartTagOwner.SmartTagTemplate { get { return SmartTagTemplate; } }
		bool ISmartTagOwner.ShouldCreateSmartTag { get { return ShouldCreateSmartTag; } }
		/// <summary>
		/// The explicit interface members forward to the protected virtual members so that
		/// overrides take effect.
		/// </summary>
		SmartTagViewModelBase ISmartTagOwner.GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return GetSmartTagViewModel(reportModel);
		}
		/// <summary>
		/// Empty hook for setting defaults on a newly created control; it is called only from
		/// InitializeXRObjectIfNeeded.
		/// </summary>
		protected virtual void InitializeNewXRControl() { }
	}
}
