/*
 * Turns report control styles into WPF display values for a style gallery in the diagram designer,
 * and applies a chosen style to the selected controls. StyleModel wraps one style diagram item,
 * converts its font, colours, borders, padding and alignment to WPF types, and recomputes them
 * whenever the item reports a change. StylesGalleryModel is stored on the report diagram item
 * through an attached property. It rebuilds its StyleModel list from the report's styles and
 * tracks the style name shared by the current selection. It listens to the designer's component
 * change service and to diagram selection, and Destroy must be called to detach these handlers.
 * SelectedStyleSyncBehavior checks the gallery item whose StyleModel name matches its bound
 * StyleName.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Editors.Internal;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Font = System.Drawing.Font;
using FontStyle = System.Windows.FontStyle;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using DevExpress.Diagram.Core.Serialization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraPrinting;
using Brush = System.Windows.Media.Brush;
using FontFamily = System.Windows.Media.FontFamily;
using TextAlignment = System.Windows.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class StyleModel {
		readonly XRControlStyleDiagramItem styleItem;

		public XRControlStyle Style { get { return styleItem.XRObject; } }

		public string StyleName { get; private set; }

		public virtual FontFamily FontFamily { get; protected set; }
		public virtual FontWeight Bold { get; protected set; }
		public virtual FontStyle Italic { get; protected set; }
		public virtual TextDecorationCollection TextDecorations { get; protected set; }

		public virtual double FontSize { get; protected set; }

		public virtual Brush ForeColor { get; protected set; }

		public virtual Brush BackColor { get; protected set; }
		public virtual Brush BorderColor { get; protected set; }
		public virtual DoubleCollection BorderDashStyle { get; protected set; }
		public virtual bool DoubleBorder { get; protected set; }

		public virtual Thickness BorderThickness { get; protected set; }
		public virtual double BorderWidth { get; protected set; }

		public virtual Thickness Padding { get; protected set; }

		public virtual VerticalAlignment VerticalTextAlignment { get; protected set; }
		public virtual TextAlignment HorizontalTextAlignment { get; protected set; }
		public virtual HorizontalAlignment HorizontalAlignment { get; protected set; }

		/// <summary>
		/// Equality depends only on the wrapped style object, so two models built over the same
		/// style compare equal.
		/// </summary>
		public override bool Equals(object obj) {
			StyleModel other = obj as StyleModel;
			if(other == null) return false;
			return Style.Equals(other.Style);
		}
		public override int GetHashCode() {
			return DevExpress.Utils.HashCodeHelper.CalcHashCode(Style, StyleName);
		}

		/// <summary>
		/// Protected because instances come from Create, where ViewModelSource generates a subclass
		/// whose virtual properties raise change notifications. The subscription made here lasts
		/// until Destroy.
		/// </summary>
		protected StyleModel(XRControlStyleDiagramItem styleItem) {
			this.styleItem = styleItem;
			styleItem.PropertyChanged += OnPropertyChanged;
			UpdateValues();
		}

		void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			UpdateValues();
		}

		/// <summary>
		/// Every property change on the style item triggers a full recompute, whatever property
		/// changed.
		/// </summary>
		public void UpdateValues() {
			StyleName = Style.Name;

			FontFamily = new FontFamily(Style.Font.FontFamily.Name);
			Bold = Style.Font.Bold ? FontWeights.Bold : FontWeights.Normal;
			Italic = Style.Font.Italic ? FontStyles.Italic : FontStyles.Normal;
			TextDecorations = GetTextDecorations(Style.Font);

			// Converts points (1/72 inch) to WPF device-independent units (1/96 inch), a factor of
			// 96/72; for example, 12 pt becomes 16.
			FontSize = 1.3333333333333333 * Style.Font.SizeInPoints;

			ForeColor = WindowsFormsHelper.ConvertColorToBrush(Style.ForeColor);

			BackColor = WindowsFormsHelper.ConvertColorToBrush(Style.BackColor);
			BorderColor = WindowsFormsHelper.ConvertColorToBrush(Style.BorderColor);
			BorderDashStyle = GetBorderDashStyle(Style.BorderDashStyle);
			// Double borders get no dash array from GetBorderDashStyle, so they are flagged
			// separately here.
			DoubleBorder = Style.BorderDashStyle == XtraPrinting.BorderDashStyle.Double;

			BorderWidth = Style.BorderWidth;
			BorderThickness = GetBorderThickness(BorderWidth, Style.Borders);
			// Border width is added to every padding side, even sides without a border; for
			// example, left padding 2 with border width 1 gives 3.
			Padding = new Thickness(Style.Padding.Left + BorderWidth, Style.Padding.Top + BorderWidth, Style.Padding.Right + BorderWidth, Style.Padding.Bottom + BorderWidth);

			VerticalTextAlignment = DrawingConverter.GetVerticalAlignment(Style.TextAlignment);
			HorizontalAlignment = DrawingConverter.GetHorizontalAlignment(Style.TextAlignment);
			HorizontalTextAlignment = DrawingConverter.GetWpfTextAlignment(Style.TextAlignment);
		}
		/// <summary>
		/// Keeps the width only on sides whose flag is set; for example, Left|Bottom with width 2
		/// gives Thickness(2, 0, 0, 2).
		/// </summary>
		static Thickness GetBorderThickness(double borderThickness, BorderSide borders) {
			if(borders == BorderSide.None)
				return new Thickness(0.0);
			Thickness result = new Thickness(borderThickness);
			if(borders == BorderSide.All)
				return result;
			if((borders & BorderSide.Left) != BorderSide.Left)
				result.Left = 0;
			if((borders & BorderSide.Top) != BorderSide.Top)
				result.Top = 0;
			if((borders & BorderSide.Right) != BorderSide.Right)
				result.Right = 0;
			if((borders & BorderSide.Bottom) != BorderSide.Bottom)
				result.Bottom = 0;
			return result;
		}

		/// <summary>
		/// Strikeout and underline are independent, so the collection can hold both, one or
		/// neither.
		/// </summary>
		static TextDecorationCollection GetTextDecorations(Font font) {
			TextDecorationCollection result = new TextDecorationCollection();
			if(font.Strikeout)
				result.Add(new TextDecoration { Location = TextDecorationLocation.Strikethrough });
			if(font.Underline)
				result.Add(new TextDecoration { Location = TextDecorationLocation.Underline });
			return result;
		}

		/// <summary>
		/// Dash arrays are in multiples of stroke thickness. Solid, Double and any other value
		/// return null, which draws a continuous line.
		/// </summary>
		static DoubleCollection GetBorderDashStyle(XtraPrinting.BorderDashStyle style) {
			switch(style) {
			case XtraPrinting.BorderDashStyle.Dash:
				return new DoubleCollection(new double[] { 3, 2 });
			case XtraPrinting.BorderDashStyle.Dot:
				return new DoubleCollection(new double[] { 1, 2 });
			case XtraPrinting.BorderDashStyle.DashDot:
				return new DoubleCollection(new double[] { 5, 3, 1, 3 });
			case XtraPrinting.BorderDashStyle.DashDotDot:
				return new DoubleCollection(new double[] { 5, 3, 1, 3, 1, 3 });
			default:
				return null;
			}
		}

		public static StyleModel Create(XRControlStyleDiagramItem styleItem) {
			return ViewModelSource.Create(() => new StyleModel(styleItem));
		}

		/// <summary>
		/// Detaches the PropertyChanged handler; StylesGalleryModel.Clear calls this before
		/// dropping a model.
		/// </summary>
		public void Destroy() {
			styleItem.PropertyChanged -= OnPropertyChanged;
		}
	}

	public class StylesGalleryModel {
		/// <summary>
		/// Attached property holding the gallery for a report diagram item; it is registered in the
		/// static constructor with a null default.
		/// </summary>
		public static DependencyProperty StylesGalleryProperty;

		XtraReportDiagramItem xtraReportDiagramItem;
		readonly IComponentChangeService changeService;

		public static StylesGalleryModel GetStylesGallery(XtraReportDiagramItem item) {
			return (StylesGalleryModel)item.GetValue(StylesGalleryProperty);
		}
		internal static void SetStylesGallery(XtraReportDiagramItem item, StylesGalleryModel value) {
			item.SetValue(StylesGalleryProperty, value);
		}

		static StylesGalleryModel() {
			DependencyPropertyRegistrator<StylesGalleryModel>.New()
				.RegisterAttached((XtraReportDiagramItem item) => GetStylesGallery(item), out StylesGalleryProperty, null);
		}

		public ObservableCollection<StyleModel> Styles { get; protected set; }
		public virtual bool AllowSelectStyle { get; protected set; }
		public virtual string SelectedStyleName { get; protected set; }
		public ICommand<string> SetStyleCommand { get; private set; }

		public virtual bool HasItems { get; protected set; }

		public static StylesGalleryModel Create(XtraReportDiagramItem xtraReportDiagramItem) {
			return ViewModelSource.Create(() => new StylesGalleryModel(xtraReportDiagramItem));
		}

		/// <summary>
		/// The report object's Site must supply IComponentChangeService, otherwise subscribing to
		/// ComponentChanged fails.
		/// </summary>
		protected StylesGalleryModel(XtraReportDiagramItem xtraReportDiagramItem) {
			Styles = new ObservableCollection<StyleModel>();
			SetStyleCommand = DelegateCommandFactory.Create<string>(SetStyle, CanSetStyle);

			this.xtraReportDiagramItem = xtraReportDiagramItem;
			changeService = (IComponentChangeService)xtraReportDiagramItem.XRObject.Site.GetService(typeof(IComponentChangeService));
			changeService.ComponentChanged += OnComponentChanged;
			xtraReportDiagramItem.Diagram.SelectionChanged += OnSelectionChanged;
		}

		void OnSelectionChanged(object sender, DiagramSelectionChangedEventArgs e) {
			UpdateSelectedStyle();
		}

		/// <summary>
		/// Setting a style is enabled only while the diagram supports styles and the name matches a
		/// loaded model.
		/// </summary>
		bool CanSetStyle(string styleName) {
			return AllowSelectStyle && Styles.Any(x => x.StyleName == styleName);
		}

		/// <summary>
		/// selectedItems is a lazy query, so the selection is read inside the transaction.
		/// ApplyStyleName serves as both the do and the undo step.
		/// </summary>
		void SetStyle(string styleName) {
			var style = Styles.SingleOrDefault(x => x.StyleName == styleName);
			var selectedItems = xtraReportDiagramItem.Diagram.SelectedItems.Cast<XRDiagramItem>();
			SelectionActions.Execute(xtraReportDiagramItem.Diagram, transaction => {
				var state = selectedItems.Select(x => new Tuple<ComponentItemFinder<XRControl>, string>(new ComponentItemFinder<XRControl>(x), styleName));
				transaction.Execute(state, ApplyStyleName, ApplyStyleName);
			});
		}
		/// <summary>
		/// Swaps names and returns the previous ones as the state for the reverse step. For
		/// example, a control with style A set to B records A, so undo restores A and records B for
		/// redo. Raising "Styles" on the selection model lets bindings on the selection refresh.
		/// </summary>
		IEnumerable<Tuple<ComponentItemFinder<XRControl>, string>> ApplyStyleName(IEnumerable<Tuple<ComponentItemFinder<XRControl>, string>> state) {
			var newState = new List<Tuple<ComponentItemFinder<XRControl>, string>>();
			state.ForEach(x => {
				var control = x.Item1.FindItem();
				newState.Add(Tuple.Create(x.Item1, control.StyleName));
				control.StyleName = x.Item2;
			});
			xtraReportDiagramItem.Diagram.SelectionModel.RaisePropertyChanged("Styles");
			return newState;
		}

		/// <summary>
		/// The two checks are independent. The style list is rebuilt when a style object changes or
		/// the report's StyleSheetPath changes. The selected name is recomputed when a control's
		/// StyleName, or a styles holder's Style, changes, or when the member is null.
		/// </summary>
		void OnComponentChanged(object sender, ComponentChangedEventArgs e) {
			object component = e.Component;
			string propertyName = e.Member != null ? e.Member.Name : null;
			if(component is XRControlStyle || (component is XtraReport && e.Member != null && e.Member.Name == "StyleSheetPath")) {
				UpdateStyles();
			}
			if((component is XRControl && (propertyName == null || propertyName == "StyleName")) ||
				(component is XRControl.XRControlStyles && (propertyName == null || propertyName == "Style"))) {
				string actualStyle = GetActualStyle();
				SelectedStyleName = actualStyle;
			}
		}
		/// <summary>
		/// Returns null when no controls are selected, the common name when they agree, and an
		/// empty string once two differ. For example, A, A gives A, and A, B gives "". After "" the
		/// value stays "" for the remaining controls.
		/// </summary>
		string GetActualStyle() {
			var controls = xtraReportDiagramItem.Diagram.SelectedItems.OfType<XRControlDiagramItem>().Select(x => x.XRObject);
			string style = null;
			controls.ForEach(control => {
				if(!string.IsNullOrEmpty(style) && style != control.StyleName) {
					style = string.Empty;
					return;
				}
				if(style == null)
					style = control.StyleName;
			});
			return style;
		}

		/// <summary>
		/// Runs on every selection change. When styles are unsupported, the selected name is
		/// cleared and selection through the command is disabled.
		/// </summary>
		void UpdateSelectedStyle() {
			var isStylesSupported = xtraReportDiagramItem.Diagram.IsStylesSupported();
			if(!isStylesSupported) {
				SelectedStyleName = null;
			} else {
				var actualStyle = GetActualStyle();
				SelectedStyleName = actualStyle;
			}
			AllowSelectStyle = isStylesSupported;
		}

		/// <summary>
		/// With force false, only HasItems is refreshed from the current list. With force true, old
		/// models are destroyed and new ones are created from the report item's styles.
		/// </summary>
		public void UpdateStyles(bool force = true) {
			if(force) {
				Clear();
				xtraReportDiagramItem.Styles.Cast<XRControlStyleDiagramItem>().ToArray().ForEach(x => Styles.Add(StyleModel.Create(x)));
			}
			HasItems = Styles.Any();
		}

		/// <summary>
		/// Unsubscribes from both sources and destroys every StyleModel so none stays attached to
		/// its style item.
		/// </summary>
		public void Destroy() {
			xtraReportDiagramItem.Diagram.SelectionChanged -= OnSelectionChanged;
			changeService.ComponentChanged -= OnComponentChanged;
			Clear();
		}

		void Clear() {
			// Iterates a snapshot because items are removed from the collection inside the loop.
			Styles.ToArray().ForEach(x => {
				x.Destroy();
				Styles.Remove(x);
			});
		}
	}

	public class SelectedStyleSyncBehavior : Behavior<GalleryItemGroup> {
		public static readonly DependencyProperty StyleNameProperty;

		public string StyleName {
			get { return (string)GetValue(StyleNameProperty); }
			set { SetValue(StyleNameProperty, value); }
		}

		static SelectedStyleSyncBehavior() {
			DependencyPropertyRegistrator<SelectedStyleSyncBehavior>.New()
				.Register(d => d.StyleName, out StyleNameProperty, null, d => d.OnStyleChanged());
		}

		/// <summary>
		/// Each gallery item is checked only when its DataContext is a StyleModel whose name equals
		/// StyleName. Items with any other DataContext are unchecked.
		/// </summary>
		void OnStyleChanged() {
			var items = AssociatedObject.Items.Cast<GalleryItem>();
			items.ForEach(x => {
				StyleModel model = x.DataContext as StyleModel;
				x.IsChecked = model != null && model.StyleName == StyleName;
			});
		}
	}
}
