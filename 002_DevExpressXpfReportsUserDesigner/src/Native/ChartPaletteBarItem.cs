/*
 * Shows a split button whose drop-down gallery lists the palettes of the chart selected in the
 * report designer, with the chart's current palette checked. While visible, it binds
 * ChartDiagramItem to the templated parent's selected model, passed through
 * ChartElementToChartItemConverter, and Diagram to that document's diagram. Setting Diagram moves
 * the ComponentChanged subscription to the new diagram's change service. From then on, chart edits
 * either rebuild the gallery or only refresh the check marks. Clicking a gallery item runs
 * ItemClickCommand with the palette name as its parameter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.ComponentModel.Design;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Windows;
	using System.Windows.Controls;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Ribbon;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.UI;

	public class ChartPaletteBarItem : BarSplitButtonItem {
		public static readonly DependencyProperty ChartDiagramItemProperty;
		public static readonly DependencyProperty DiagramProperty;
		public static readonly DependencyProperty ItemCaptionTemplateProperty;
		public static readonly DependencyProperty ItemClickCommandProperty;
		readonly GalleryItemGroup group;
		/// <summary>
		/// Any change to the chart item rebuilds the gallery. A change to the diagram gets both the
		/// old and the new value so the event subscription can be moved.
		/// </summary>
		static ChartPaletteBarItem() {
			DependencyPropertyRegistrator<ChartPaletteBarItem>.New()
				.Register(d => d.ChartDiagramItem, out ChartDiagramItemProperty, (XRChartDiagramItem)null, d => d.OnChartItemChanged())
				.Register(d => d.Diagram, out DiagramProperty, (XRDiagramControl)null, (d, o, n) => d.OnDiagramChanged(o, n))
				.Register(d => d.ItemClickCommand, out ItemClickCommandProperty, (System.Windows.Input.ICommand)null)
				.Register(d => d.ItemCaptionTemplate, out ItemCaptionTemplateProperty, (DataTemplate)null);
		}
		public XRChartDiagramItem ChartDiagramItem {
			get { return (XRChartDiagramItem)GetValue(ChartDiagramItemProperty); }
			set { SetValue(ChartDiagramItemProperty, value); }
		}
		/// <summary>
		/// Null when no chart is selected, because With yields null for a null ChartDiagramItem.
		/// </summary>
		XRChart Chart { get { return ChartDiagramItem.With(x => x.XRObject); } }
		public XRDiagramControl Diagram {
			get { return (XRDiagramControl)GetValue(DiagramProperty); }
			set { SetValue(DiagramProperty, value); }
		}
		public DataTemplate ItemCaptionTemplate {
			get { return (DataTemplate)GetValue(ItemCaptionTemplateProperty); }
			set { SetValue(ItemCaptionTemplateProperty, value); }
		}
		public System.Windows.Input.ICommand ItemClickCommand {
			get { return (System.Windows.Input.ICommand)GetValue(ItemClickCommandProperty); }
			set { SetValue(ItemClickCommandProperty, value); }
		}
		void OnDiagramChanged(XRDiagramControl oldValue, XRDiagramControl newValue) {
			// Unsubscribing from the old diagram before subscribing to the new one means events
			// arrive from only one diagram at a time. Do skips either side when it is null.
			oldValue.Do(x => x.RootItem.DesignerHost.ChangeService.ComponentChanged -= OnComponentChanged);
			newValue.Do(x => x.RootItem.DesignerHost.ChangeService.ComponentChanged += OnComponentChanged);
		}
		void OnComponentChanged(object sender, ComponentChangedEventArgs e) {
			// Changes to any component other than the selected chart are ignored.
			if (e.Component == null || e.Component != Chart) return;
			// A null Member means the whole component changed, so this is treated like an
			// appearance change and the gallery is rebuilt.
			if(e.Member == null || e.Member.Name == ExpressionHelper.GetPropertyName((XRChart c) => c.AppearanceName)) {
				UpdateGallery();
			}
			if(e.Member != null && e.Member.Name == ExpressionHelper.GetPropertyName((XRChart c) => c.PaletteName)) {
				// Only the checks are refreshed here. Each item's Caption holds its
				// PaletteViewModel, so the cast recovers the palette name to compare against the
				// chart's current palette.
				group.Items.ForEach(x => x.IsChecked = ((PaletteCollectionUITypeEditorHelper.PaletteViewModel)x.Caption).Name == Chart.PaletteName);
			}
		}
		void OnChartItemChanged() {
			UpdateGallery();
		}
		void UpdateGallery() {
			// The group is always emptied first, so with no chart selected the gallery stays
			// empty.
			group.Items.Clear();
			if (ChartDiagramItem != null) {
				string activePalette = ChartDiagramItem.XRObject.PaletteName;
				var paletteModels = PaletteCollectionUITypeEditorHelper.GetPaletteViewModels(ChartDiagramItem.XRObject.PaletteRepository);
				paletteModels.ForEach(x => {
					var galleryItem = new GalleryItem() { Caption = x, IsChecked = x.Name == activePalette };
					// This is a binding rather than a copied value, so a command assigned after
					// the gallery is built still reaches existing items.
					galleryItem.SetBinding(GalleryItem.CommandProperty, new System.Windows.Data.Binding("ItemClickCommand") { Source = this });
					galleryItem.CommandParameter = x.Name;
					group.Items.Add(galleryItem);
				});
				group.Items.ForEach(x => x.IsChecked = ((PaletteCollectionUITypeEditorHelper.PaletteViewModel)x.Caption).Name == Chart.PaletteName);
			}
		}
		/// <summary>
		/// The group must exist before CreateGallery runs, because CreateGallery adds it to the
		/// gallery.
		/// </summary>
		public ChartPaletteBarItem() {
			group = new GalleryItemGroup();
			GalleryDropDownPopupMenu popup = new GalleryDropDownPopupMenu() { Gallery = CreateGallery(), MaxHeight = 400 };
			PopulateMenuItems(popup.Items);
			PopupControl = popup;
		}
		/// <summary>
		/// Adds one button that appears in the popup alongside the gallery. Subclasses can override
		/// this to change the menu.
		/// </summary>
		protected virtual void PopulateMenuItems(CommonBarItemCollection items) { 
			items.Add(new BarButtonItem() { Content = "Edit Palettes..." });
		}
		protected virtual Gallery CreateGallery() {
			var gallery = new Gallery() {
				ItemCheckMode = GalleryItemCheckMode.Single, AllowToolTips = false, AllowFilter = false,
				SizeMode = GallerySizeMode.None, IsItemDescriptionVisible = false, IsItemCaptionVisible = true, ItemCaptionHorizontalAlignment = HorizontalAlignment.Stretch,
				IsGroupCaptionVisible = DevExpress.Utils.DefaultBoolean.False, ColCount = 1, ItemCaptionTemplate = ItemCaptionTemplate
			};
			// The initializer captures only the value at construction time. This binding makes a
			// template assigned later still apply.
			gallery.SetBinding(Gallery.ItemCaptionTemplateProperty, new System.Windows.Data.Binding("ItemCaptionTemplate") { Source = this });
			gallery.Groups.Add(group);
			return gallery;
		}
		protected override void OnIsVisibleChanged(bool oldValue, bool newValue) {
			base.OnIsVisibleChanged(oldValue, newValue);
			if(IsVisible) {
				// "(0)" in the path refers to the ReportDesigner.DocumentProperty attached
				// property, read from the templated parent.
				this.SetBinding(ChartDiagramItemProperty, new System.Windows.Data.Binding() {
					Path = new PropertyPath("(0).ReportModel.SelectedModel", ReportDesigner.DocumentProperty),
					Converter = new ChartElementToChartItemConverter(),
					RelativeSource = new System.Windows.Data.RelativeSource(System.Windows.Data.RelativeSourceMode.TemplatedParent)
				});
				this.SetBinding(DiagramProperty, new System.Windows.Data.Binding() {
					Path = new PropertyPath("(0).Diagram", ReportDesigner.DocumentProperty),
					RelativeSource = new System.Windows.Data.RelativeSource(System.Windows.Data.RelativeSourceMode.TemplatedParent)
				});
			}
			else {
				// Once the bindings are cleared and both values are null, the change callbacks
				// have unsubscribed from the diagram and emptied the gallery.
				System.Windows.Data.BindingOperations.ClearBinding(this, ChartDiagramItemProperty);
				System.Windows.Data.BindingOperations.ClearBinding(this, DiagramProperty);
				ChartDiagramItem = null;
				Diagram = null;
			}
		}
	}
}
