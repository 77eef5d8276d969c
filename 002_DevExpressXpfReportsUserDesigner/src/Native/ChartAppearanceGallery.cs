/*
 * A ribbon gallery of chart appearance and color-number choices for the selected chart in the
 * report designer. While visible, it binds ChartDiagramItem and Diagram to the templated parent's
 * document. A ChartDiagramItem change rebuilds the items, and a Diagram change moves the
 * component-change subscription, so later edits to a chart's AppearanceName also rebuild them. The
 * inline gallery and the drop-down gallery share one item list, and preview images are cached per
 * appearance name and color number.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Media;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Utils;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Localization;
	using DevExpress.XtraReports.UI;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Ribbon;

	public class ChartAppearanceGalleryItem : RibbonGalleryBarItem {
		/// <summary>
		/// One group serves the inline gallery and the other the drop-down; UpdateGallery gives
		/// both the same list.
		/// </summary>
		private readonly GalleryItemGroup galleryGroup;
		private readonly GalleryItemGroup galleryDropDownGroup;

		static ChartAppearanceGalleryItem() {
			// A ChartDiagramItem change runs UpdateGallery. A Diagram change passes the old and
			// new values to OnDiagramChanged.
			DependencyPropertyRegistrator<ChartAppearanceGalleryItem>.New()
				.Register(d => d.ChartDiagramItem, out ChartDiagramItemProperty, null, (ChartAppearanceGalleryItem d) => d.UpdateGallery())
				.Register(d => d.Diagram, out DiagramProperty, null, (d, o, n) => d.OnDiagramChanged(o, n))
				.Register(d => d.ItemGlyphTemplate, out ItemGlyphTemplateProperty)
				.Register(d => d.ItemTemplate, out ItemTemplateProperty);
		}
		public ChartAppearanceGalleryItem() {
			galleryGroup = new GalleryItemGroup();
			galleryDropDownGroup = new GalleryItemGroup();
			// Both groups bind to this item's ItemTemplate, so setting it once applies to both
			// galleries.
			galleryGroup.SetBinding(GalleryItemGroup.ItemTemplateProperty, new Binding("ItemTemplate") { Source = this });
			galleryDropDownGroup.SetBinding(GalleryItemGroup.ItemTemplateProperty, new Binding("ItemTemplate") { Source = this });
			DropDownGallery = CreateGallery(galleryDropDownGroup);
			Gallery = CreateGallery(galleryGroup);
		}

		public static readonly DependencyProperty DiagramProperty;

		public static readonly DependencyProperty ChartDiagramItemProperty;

		public static readonly DependencyProperty ItemTemplateProperty;

		public static readonly DependencyProperty ItemGlyphTemplateProperty;

		public XRDiagramControl Diagram {
			get { return (XRDiagramControl)GetValue(DiagramProperty); }
			set { SetValue(DiagramProperty, value); }
		}

		public XRChartDiagramItem ChartDiagramItem {
			get { return (XRChartDiagramItem)GetValue(ChartDiagramItemProperty); }
			set { SetValue(ChartDiagramItemProperty, value); }
		}

		XRChart Chart {
			// With yields null when no chart item is set; UpdateGallery checks ChartDiagramItem
			// before it reads Chart.
			get { return ChartDiagramItem.With(x => x.XRObject); }
		}

		public ControlTemplate ItemGlyphTemplate {
			get { return (ControlTemplate)GetValue(ItemGlyphTemplateProperty); }
			set { SetValue(ItemGlyphTemplateProperty, value); }
		}

		public DataTemplate ItemTemplate {
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}

		private void OnDiagramChanged(XRDiagramControl oldValue, XRDiagramControl newValue) {
			// Unsubscribing the old diagram before subscribing the new one leaves only the current
			// designer's change service driving updates; Do skips a null side.
			oldValue.Do(x => x.RootItem.DesignerHost.ChangeService.ComponentChanged -= OnComponentChanged);
			newValue.Do(x => x.RootItem.DesignerHost.ChangeService.ComponentChanged += OnComponentChanged);
		}

		private void OnComponentChanged(object sender, ComponentChangedEventArgs e) {
			if (!(e.Component is XRChart))
				return;
			// A null Member means the whole component changed. Either that or an AppearanceName
			// change refreshes the list. Changes to other chart members are ignored.
			if (e.Member == null || e.Member.Name == ExpressionHelper.GetPropertyName<XRChart, string>(c => c.AppearanceName))
				UpdateGallery();
		}

		/// <summary>
		/// Maps an appearance name and color number to its rendered preview, so a rebuild reuses
		/// images already drawn.
		/// </summary>
		Dictionary<Tuple<string, int>, ImageSource> images = new Dictionary<Tuple<string, int>, ImageSource>();
		private Gallery CreateGallery(GalleryItemGroup galleryGroup) {
			var gallery = new Gallery() {
				ItemCheckMode = GalleryItemCheckMode.Single,
				AllowToolTips = true,
				AllowFilter = false,
				SizeMode = GallerySizeMode.None,
				IsItemDescriptionVisible = false,
				IsItemCaptionVisible = false,
				IsGroupCaptionVisible = DefaultBoolean.False,
				ColCount = 8,
			};
			gallery.Groups.Add(galleryGroup);
			gallery.SetBinding(Gallery.ItemGlyphBorderTemplateProperty, new Binding("ItemGlyphTemplate") { Source = this });
			return gallery;
		}

		private void UpdateGallery() {
			// With no chart selected, both galleries are emptied.
			if (ChartDiagramItem == null) {
				galleryGroup.ItemsSource = null;
				galleryDropDownGroup.ItemsSource = null;
				return;
			}
			var appearances = new List<ChartAppearanceViewModel>();
			Chart.AppearanceRepository.ForEach(x => {
				var currentPalette = Chart.PaletteRepository[Chart.PaletteName];
				// With a predefined current palette, appearances tied to a different palette are
				// skipped; appearances with no palette name are always kept.
				if (currentPalette.Predefined && (!string.IsNullOrEmpty(x.PaletteName)) && (x.PaletteName != currentPalette.Name))
					return;
				// The bound is inclusive. Number 0 stands for the appearance's own colors, and 1
				// to Count for each palette color. A four-color palette gives five entries per
				// appearance.
				for (int colorNumber = 0; colorNumber <= currentPalette.Count; colorNumber++) {
					var colorNumberName = colorNumber == 0 ? ChartLocalizer.GetString(ChartStringId.ColorizedByAppearanceColorNumberName) : string.Format(ChartLocalizer.GetString(ChartStringId.ColorizedByColorNumberName), colorNumber);
					var displayName = string.Format("{0} ({1})", x.DisplayName, colorNumberName);
					var appearanceAndColor = new Tuple<string, int>(x.Name, colorNumber);

					// CreateImage runs only when the pair is not yet in the cache.
					ImageSource image = images.GetOrAdd(appearanceAndColor, () => CreateImage(x, currentPalette, colorNumber));
					var viewModel = new ChartAppearanceViewModel(appearanceAndColor, displayName, image);
					appearances.Add(viewModel);
				}
			});
			// The chart's current AppearanceName and PaletteBaseColorNumber pick the entry to
			// check. If that entry was filtered out, nothing is checked.
			var actualTuple = new Tuple<string, int>(Chart.AppearanceName, Chart.PaletteBaseColorNumber);
			var currentItem = appearances.SingleOrDefault(x => x.AppearanceAndColor.Equals(actualTuple));
			galleryGroup.ItemsSource = appearances;
			galleryDropDownGroup.ItemsSource = appearances;
			// IsChecked is set after the list is assigned, and its change notification updates the
			// shown check state.
			if (currentItem != null)
				currentItem.IsChecked = true;
		}

		private static ImageSource CreateImage(ChartAppearance appearance, Palette palette, int colorIndex) {
			// The 73×43 canvas with a shift of -4 on both axes crops the bar preview: its pixel
			// (4,4) lands at (0,0).
			var bmp = new Bitmap(73, 43);
			var graphics = Graphics.FromImage(bmp);
			graphics.TranslateTransform(-4f, -4f);
			var image = AppearanceImageHelper.CreateImage(ViewType.Bar, appearance, palette, colorIndex);
			graphics.DrawImage(image, new System.Drawing.Point(0, 0));
			return WinImageHelper.GetImageSource(bmp);
		}

		protected override void OnIsVisibleChanged(bool oldValue, bool newValue) {
			base.OnIsVisibleChanged(oldValue, newValue);
			// Bindings exist only while the item is visible. Hiding it clears them and nulls both
			// properties. That unsubscribes from the old diagram through OnDiagramChanged and
			// empties the galleries through UpdateGallery.
			if (IsVisible) {
				Binding chartDiagramItemBinding = new Binding();
				// Reads ReportModel.SelectedModel from the templated parent's
				// ReportDesigner.Document attached property and passes it through
				// ChartElementToChartItemConverter.
				chartDiagramItemBinding.Path = new PropertyPath("(0).ReportModel.SelectedModel", new object[] { ReportDesigner.DocumentProperty });
				chartDiagramItemBinding.Converter = new ChartElementToChartItemConverter();
				chartDiagramItemBinding.RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent);
				SetBinding(ChartDiagramItemProperty, chartDiagramItemBinding);
				Binding diagramBinding = new Binding();
				diagramBinding.Path = new PropertyPath("(0).Diagram", new object[] { ReportDesigner.DocumentProperty });
				diagramBinding.RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent);
				SetBinding(DiagramProperty, diagramBinding);
			} else {
				BindingOperations.ClearBinding(this, ChartDiagramItemProperty);
				BindingOperations.ClearBinding(this, DiagramProperty);
				ChartDiagramItem = null;
				Diagram = null;
			}
		}
	}

	/// <summary>
	/// One gallery entry. It holds the appearance name, color number, caption and preview, and
	/// notifies on IsChecked so the gallery shows the selection.
	/// </summary>
	public class ChartAppearanceViewModel : BindableBase {
		public bool IsChecked {
			get { return isChecked; }
			set {
				isChecked = value;
				RaisePropertyChanged(() => IsChecked);
			}
		}

		private bool isChecked;

		public string Name { get; set; }
		public string DisplayName { get; set; }
		public ImageSource Image { get; set; }
		public int ColorNumber { get; set; }

		/// <summary>
		/// The same name and number pair used as the image cache key and to find the chart's
		/// current choice.
		/// </summary>
		public Tuple<string, int> AppearanceAndColor { get; set; }


		public ChartAppearanceViewModel(Tuple<string, int> appearanceAndColor, string displayName, ImageSource image) {
			Name = appearanceAndColor.Item1;
			DisplayName = displayName;
			Image = image;
			AppearanceAndColor = appearanceAndColor;
			ColorNumber = appearanceAndColor.Item2;
		}
	}
}
