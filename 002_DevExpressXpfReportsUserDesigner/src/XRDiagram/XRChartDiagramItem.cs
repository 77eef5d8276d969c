/*
 * Shows an XRChart report control as a diagram item in the report designer, so that its titles,
 * legends, series, annotations and plot diagram can be selected and edited as child items.
 * InitializeCore builds one list over all of the chart's elements by chaining list adapters. It
 * wraps that list in an observable collection of element items, made through a lazily created
 * factory, and binds those to the item's Items. Selection and highlighting hit-test the chart by
 * listening to its interaction events only for the duration of one call. Ctrl plus the mouse wheel
 * zooms the chart. The nested controller keeps item indices intact across delete and clone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using DevExpress.Charts.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Diagram.Core.Native.Localization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Reports.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Enums;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using Point = System.Windows.Point;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Cursor = System.Windows.Input.Cursor;
using ToolTip = System.Windows.Controls.ToolTip;
using ImageSource = System.Windows.Media.ImageSource;
using IInputElement = DevExpress.Diagram.Core.Native.IInputElement;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRChartDiagramItem : XRDiagramLogicRootItem, IAnnotatedComponent, IMappedContainer {
		/// <summary>
		/// Stays null until the Factory getter first runs, and is then reused for every element
		/// model.
		/// </summary>
		XRChartElementModelFactory factory;
		/// <summary>
		/// The combined adapter list built in InitializeCore; the IMappedContainer.MappedList
		/// getter also returns it.
		/// </summary>
		internal IList<ChartElement> InnerElements;
		public static readonly DependencyProperty ChartDesignerDialogServiceTemplateProperty;
		/// <summary>
		/// Set by the service template registration in the static constructor;
		/// DoWithChartDesignerDialogService calls it to run an action against the dialog service.
		/// </summary>
		static readonly Action<XRChartDiagramItem, Action<IDialogService>> chartDesignerDialogServiceAccessor;
		public static readonly DependencyProperty ShowDisignerProperty;
		/// <summary>
		/// Shown at the mouse position while the pointer is over an annotation and Ctrl is not
		/// pressed.
		/// </summary>
		readonly ToolTip annotationToolTip;

		public XRChartElementModelFactory Factory {
			get {
				if(factory == null) {
					factory = new XRChartElementModelFactory(this);
				}
				return factory;
			}
		}
		public override ImageSource Icon {
			get {
				return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRChart.png", "Images/SVG/Controls/XRChart.svg");
			}
		}
		internal XRSeriesCollection SeriesCollection { get; private set; }
		internal XRAnnotationCollection<Chart, AnnotationCollection> AnnotationCollection { get; private set; }
		internal ChartDiagramFreezer DiagramFreezer { get; private set; }

		protected override void OnAttachItem() {
			base.OnAttachItem();
			// The dialog opens only for a control the report factory reports as new, when a dialog
			// template is set, ShowDisigner is true (true by default) and IsNew is still set.
			if(this.Report.Factory.IsNew(XRObject) && ChartDesignerDialogServiceTemplate != null && ShowDisigner && IsNew) {
				// Clearing IsNew first keeps a second attach of the same item from opening the
				// dialog again.
				IsNew = false;
				// BeginInvoke queues the dialog on the dispatcher instead of showing it from
				// inside the attach call.
				Dispatcher.BeginInvoke(new Action(() => {
					DoWithChartDesignerDialogService(dialog => {
						dialog.ShowDialog(MessageButton.OKCancel, ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Dialog_Title), new ChartDesignerWindowViewModel(Report, this));
					});
				}));
			}
		}

		protected override void InitializeCore() {
			base.InitializeCore();
			// The chart's view controller is updated and told that loading has ended before any
			// element lists are read from the chart.
			XRObject.Chart.ViewController.Update();
			XRObject.Chart.ViewController.OnEndLoading();
			// The freezer has to exist before the adapters below are built, because the diagram
			// adapter and the series collection both call into it.
			this.DiagramFreezer = new ChartDiagramFreezer(XRObject);

			IList<ChartElement> innerElements = ListAdapter<ChartElement>.FromTwoLists(
				ListAdapter<Legend>.FromObject(() => XRObject.Legend, _ => { throw new NotSupportedException(); }, null),
				ListAdapter<DevExpress.XtraCharts.Diagram>.FromObject(() => DiagramFreezer.Diagram, x => DiagramFreezer.Diagram = x, null));
			var seriesTemplate = ListAdapter<SeriesBase>.FromObject(() => XRObject.SeriesTemplate, _ => { throw new NotSupportedException(); });
			AnnotationCollection = new XRAnnotationCollection<Chart, AnnotationCollection>(XRObject.Annotations, AnnotationUpdater.UpdateAnnotations);
			// Each FromTwoLists call pairs one new source with the combination built so far, so
			// one list spans all sources.
			innerElements = ListAdapter<ChartElement>.FromTwoLists(seriesTemplate, innerElements);
			innerElements = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<ChartTitle>.FromObjectList(XRObject.Titles), innerElements);
			// SeriesCollection is assigned inside the call, and it is given the freezer's Freeze
			// and Unfreeze so that series changes can bracket diagram updates.
			innerElements = ListAdapter<ChartElement>.FromTwoLists((IList<Series>)(this.SeriesCollection = new XRSeriesCollection(XRObject, DiagramFreezer.Freeze, DiagramFreezer.Unfreeze)), innerElements);
			innerElements = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<Legend>.FromObjectList(XRObject.Legends), innerElements);
			innerElements = ListAdapter<ChartElement>.FromTwoLists((IList<Annotation>)AnnotationCollection, innerElements);
			InnerElements = innerElements;
			// Each ChartElement in the combined list is turned into an XRChartElementDiagramItem
			// through Factory.
			this.Elements = XRObjectModelCollection<XRChartElementDiagramItem>.Create<ChartElement, ChartElement, XRChartElementDiagramItem>(innerElements, Factory);
			IChartInteractionProvider interactionService = XRObject;
			// Hot-tracking and selection inside the chart only change the chart's own drawing, so
			// both events just ask the report diagram to repaint its render layer.
			interactionService.ObjectHotTracked += OnChartObjectHotTrackedOrSelected;
			interactionService.ObjectSelected += OnChartObjectHotTrackedOrSelected;
			Palettes = new PaletteCollection(XRObject.PaletteRepository);
			IndicatorsPalettes = new PaletteCollection(XRObject.IndicatorsPaletteRepository);
			// An element created through this delegate is marked as new in the factory before its
			// model is fetched.
			ItemFactory = x => {
				Factory.MarkAsNew(x);
				return Factory.GetModel(x);
			};
			BindDiagramItems(Elements, Items);
			// The diagram calls these two callbacks to hit-test inside the chart instead of
			// treating it as one solid item.
			SelectItemAtCallback = SelectObjectAt;
			HighlightItemAtCallback = HighlightObjectAt;
		}

		void OnChartObjectHotTrackedOrSelected(object sender, HotTrackEventArgs e) {
			Report.Diagram.InvalidateRenderLayer();
		}

		public ObservableCollection<XRChartElementDiagramItem> Elements {
			get;
			private set;
		}

		[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public PaletteCollection Palettes { get; private set; }

		[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public PaletteCollection IndicatorsPalettes { get; private set; }

		AnnotationCollection IAnnotatedComponent.Annotations {
			get { return XRObject.Annotations; }
		}
		ILockableCollection IAnnotatedComponent.LockableCollection {
			get { return AnnotationCollection; }
		}
		protected override IEnumerable<System.ComponentModel.PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
				.Concat(new[] {
					ProxyPropertyDescriptor.Create<XRChartDiagramItem>(
						this.GetPropertyDescriptor(x => x.Palettes), x => x)
				})
				.Concat(new[] {
					ProxyPropertyDescriptor.Create<XRChartDiagramItem>(
						this.GetPropertyDescriptor(x => x.IndicatorsPalettes), x => x)
				})
				.InjectProperty(EffectiveValuePropertyDescriptor<XRChart>.Create(x => x.BackColor, x => x.BackColor))
				.InjectProperty(EffectiveValuePropertyDescriptor<XRChart>.Create(x => x.Padding, x => x.Padding))
				.InjectProperty(XRDiagramItemProperties.SeriesDataMember)
				.InjectProperty(XRDiagramItemProperties.ChartDataSourceProperty)
				;
		}

		/// <summary>
		/// Returns an empty option when the point hits nothing or only the chart itself, and
		/// otherwise a present option that holds a null cursor.
		/// </summary>
		Option<Cursor> HighlightObjectAt(Point point) {
			var chartInteractionProvider = (IChartInteractionProvider)this.XRObject;
			object hotTrackedObject = null;
			// The handler records whatever object the chart reports as hot-tracked while
			// HighlightObjectsAt runs.
			HotTrackEventHandler handler = (sender, e) => {
				hotTrackedObject = e.Object;
			};
			chartInteractionProvider.ObjectHotTracked += handler;
			try {
				// The cast to int truncates the WPF point, so (12.7, 30.2) becomes (12, 30) in
				// chart coordinates.
				XRObject.Chart.HighlightObjectsAt(new System.Drawing.Point((int)point.X, (int)point.Y));
			} finally {
				chartInteractionProvider.ObjectHotTracked -= handler;
			}

			if (!IsChartElement(hotTrackedObject)) {
				return Option<Cursor>.Empty;
			}

			return ((Cursor)null).AsOption();
		}

		/// <summary>
		/// Returns the model of the ChartElement that was hit. A hit that is not a ChartElement
		/// leaves selectedObject null through the as cast, so the result falls back to this chart
		/// item, as it does when the chart itself is hit.
		/// </summary>
		DiagramItem SelectObjectAt(Point point) {
			var chartInteractionProvider = ((IChartInteractionProvider)XRObject);
			ChartElement selectedObject = null;
			HotTrackEventHandler handler = (sender, e) => {
				selectedObject = e.Object as ChartElement;
			};
			chartInteractionProvider.ObjectSelected += handler;
			try {
				XRObject.Chart.SelectObjectsAt(new System.Drawing.Point((int)point.X, (int)point.Y));
			} finally {
				chartInteractionProvider.ObjectSelected -= handler;
			}

			if(!IsChartElement(selectedObject)) {
				return this;
			}
			return Factory.GetModel(selectedObject);
		}

		/// <summary>
		/// The chart control itself counts as no element, so a click or hover on the chart's
		/// background acts on the whole item.
		/// </summary>
		bool IsChartElement(object obj) { return obj != null && obj != XRObject; }

		/// <summary>
		/// Mirrors the designer's primary selection into the chart. Only an element item whose
		/// Chart is this item selects its chart object; any other selection turns into null through
		/// the With calls, and Do then does nothing.
		/// </summary>
		public void UpdateSelection() {
			var selected = XRDiagramItemBase.GetDiagram(this).With(x => x.PrimarySelection) as XRChartElementDiagramItem;
			var model = selected.With(x => x.Chart != this ? null : x.XRObject);
			model.Do(XRObject.Chart.SelectHitTestable);
		}

		public bool ShowDisigner {
			get { return (bool)GetValue(ShowDisignerProperty); }
			set { SetValue(ShowDisignerProperty, value); }
		}

		internal bool IsNew { get; set; }

		/// <summary>
		/// Registers ShowDisigner with a default of true. It also registers the dialog service
		/// template property together with the accessor that resolves the service for a given item.
		/// </summary>
		static XRChartDiagramItem() {
			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty<XRChartDiagramItem, IDialogService>(
				DependencyPropertyRegistrator<XRChartDiagramItem>.New()
					.Register(d => d.ShowDisigner, out ShowDisignerProperty, true),
				d => d.ChartDesignerDialogServiceTemplate,
				out ChartDesignerDialogServiceTemplateProperty,
				out chartDesignerDialogServiceAccessor
			)
			.OverrideDefaultStyleKey();
		}

		public XRChartDiagramItem() {
			// Placement at the mouse makes the annotation hint follow the pointer instead of
			// anchoring to the item.
			this.annotationToolTip = new ToolTip { Content = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AnnotationMove), Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse };
		}

		#region IMappedContainer

		ICollectionWithStorage IMappedContainer.Collection {
			// The cast assumes that Elements, as created in InitializeCore, also implements
			// ICollectionWithStorage.
			get { return (ICollectionWithStorage)Elements; }
		}

		IMappedList IMappedContainer.MappedList {
			// Yields null if the combined adapter list does not implement IMappedList.
			get { return InnerElements as IMappedList; }
		}

		#endregion IMappedContainer
		public Func<ChartElement, DiagramItem> ItemFactory { get; set; }

		protected void DoWithChartDesignerDialogService(Action<IDialogService> action) {
			chartDesignerDialogServiceAccessor(this, action);
		}

		public DataTemplate ChartDesignerDialogServiceTemplate {
			get { return (DataTemplate)GetValue(ChartDesignerDialogServiceTemplateProperty); }
			set { SetValue(ChartDesignerDialogServiceTemplateProperty, value); }
		}
		protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e) {
			// A wheel turn zooms only while Ctrl is held and the chart can zoom at the pointer;
			// otherwise it passes through unhandled. The base handler runs in both cases.
			if((ModifierKeysHelper.GetKeyboardModifiers() & System.Windows.Input.ModifierKeys.Control) != 0) {
				if(XRObject.Chart.CanZoom(new System.Drawing.Point((int)e.GetPosition(this).X, (int)e.GetPosition(this).Y))) {
					OnChartMouseWheel(e);
					e.Handled = true;
				}
			}
			base.OnMouseWheel(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			UpdateToolTip(e.GetPosition(this));
			base.OnMouseMove(e);
		}
		protected internal override bool ShouldCreateSmartTag { get { return true; } }
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new XRChartSmartTagViewModel(reportModel);
		}
		protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
			return new XRChartDiagramItemController(this);
		}
		private void UpdateToolTip(Point p) {
			var focusedChartElement = ChartNavigationHelper.GetFocusedAnnotationChartElementByPoint(p, XRObject.Chart);
			// Holding Ctrl suppresses the annotation hint even over an annotation, so that the
			// Ctrl wheel zoom goes ahead without it.
			if(focusedChartElement != null && (ModifierKeysHelper.GetKeyboardModifiers() & System.Windows.Input.ModifierKeys.Control) == 0) {
				ChartToolTipPropertiesExtensions.SetShowToolTips(this, ChartToolTip.Annotation);
				annotationToolTip.IsOpen = true;
			} else {
#pragma warning disable 436
				// When no annotation hint applies, a 3D diagram gets its own tooltip kind and
				// every other diagram gets none.
				if(XRObject.Chart.Diagram is Diagram3D) {
					ChartToolTipPropertiesExtensions.SetShowToolTips(this, ChartToolTip.Diagram3D);
				} else {
					ChartToolTipPropertiesExtensions.SetShowToolTips(this, ChartToolTip.None);
				}
#pragma warning restore 436
				annotationToolTip.IsOpen = false;
			}
		}
		void OnChartMouseWheel(System.Windows.Input.MouseWheelEventArgs e) {
			// A zero delta or a running chart animation skips the zoom, so steps do not pile up
			// during an animation.
			if(e.Delta == 0 || XRObject.Chart.AnimationInProgress)
				return;
			// Only the direction of the wheel is used: a delta of 120 zooms by one step in and
			// -120 by one step out, whatever the magnitude.
			XRObject.Chart.Zoom(Math.Sign(e.Delta), DevExpress.Charts.Native.ZoomingKind.MouseWheel, null);
			((XRDiagramControl)GetDiagram()).InvalidateRenderLayer();
		}
		public XRChart XRObject {
			get { return (XRChart)base.XRObject; }
		}
		protected override void InitializeNewXRControl() {
			base.InitializeNewXRControl();
			// A newly dropped chart starts with one bar series so it has something to draw.
			XRObject.Series.Add(new Series("Series 1", ViewType.Bar));
		}
		protected class XRChartDiagramItemController : XRDiagramLogicRootItemController {
			public new XRChartDiagramItem Item { get { return (XRChartDiagramItem)base.Item; } }

			public XRChartDiagramItemController(XRChartDiagramItem item)
				: base(item) {
			}

			/// <summary>
			/// Delete and copy permission come from the item's own CanDelete and CanCopy.
			/// </summary>
			internal override bool CanDeleteCore() { return Item.CanDelete; }
			internal override bool CanCopyCore() { return Item.CanCopy; }
			protected class ChartInputElement : LogicRootItemInputElement, IInputElement {
				readonly IDiagramControl diagram;

				public ChartInputElement(Func<DiagramItem> getItem, ItemInputElementKind kind, IDiagramControl diagram)
					: base(getItem, kind) {
					this.diagram = diagram;
				}

				protected new XRChartDiagramItem Item { get { return (XRChartDiagramItem)base.Item; } }
				bool IInputElement.IsPrimaryButton(MouseButtonKind button) {
					// The right button is also treated as primary, along with whatever the default
					// input element accepts.
					return button == MouseButtonKind.Right || DefaultInputElement.IsPrimaryButton(button);
				}
			}

			protected internal override IInputElement CreateInputElement(ItemInputElementKind kind) {
				return new ChartInputElement(() => Item, kind, Diagram);
			}
			internal override void BeforeDelete(DevExpress.Utils.ITransaction transaction) {
				base.BeforeDelete(transaction);
				// Registers a step with the transaction that stores the child index map of the
				// item located by the finder, plus a second step that finds the item again,
				// restores that map onto it and returns the finder.
				transaction.Execute(Item.GetFinder(),
					x => {
						var map = DiagramItemIndicesHelper.Store(x.FindItem());
						return Tuple.Create(x, map);
					},
					x => {
						DiagramItemIndicesHelper.Restore(x.Item1.FindItem(), x.Item2);
						return x.Item1;
					}
				);
			}
			/// <summary>
			/// Captures the item's index map and its serialized form right away. Each call of the
			/// returned function then rebuilds a new item from that same snapshot.
			/// </summary>
			internal override Func<IDiagramItem> CustomStore() {
				var d = Diagram;
				var indexMap = DiagramItemIndicesHelper.Store(Item);
				var serializer = d.Controller.CloneSerializer;
				var serialized = serializer.Serialize(Item.YieldToArray<IDiagramItem>());
				return () => {
					// Single requires the deserialized result to hold exactly one item and throws
					// otherwise, and UnwrapException exposes an UnknownItemKindException raised
					// during deserialization.
					var item = serializer.Deserialize(serialized, null).UnwrapException<UnknownItemKindException, IList<IDiagramItem>>().Single();
					DiagramItemIndicesHelper.Restore(item, indexMap);
					return item;
				};
			}
		}
	}
}
