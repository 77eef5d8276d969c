/*
 * Presents a report table-of-contents control in the designer as a diagram container whose
 * children are its levels: the title level, the regular levels and the default level.
 * InitializeCore chains these sources into one list adapter, wraps it in an observable model
 * collection built by the factory, and binds that collection to Items, which are hosted on the
 * template's canvas. The nested controller and layout behavior size the item to the control's
 * width and the summed level heights, and hand most of the stacking to a stock vertical stack
 * behavior. Copy and delete keep a map of nested item indices so a recreated item gets its
 * children back in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core.Native;
using ReportDataFactory = DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.ReportDataFactory;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Diagram.Core.Native.Serialization;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraPrinting.Native;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags.SmartTagHelpers;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	/// <summary>
	/// Acts as both a mapped container, with level models mapped to report levels, and a diagram
	/// container with a fixed vertical layout.
	/// </summary>
	public class XRTableOfContentsDiagramItem : SimpleXRControlDiagramItemBase, IMappedContainer, IDiagramContainerBase {
		/// <summary>
		/// Read-only dependency property; only the key can set it, which lets the LevelTitle setter
		/// stay private.
		/// </summary>
		public static DependencyPropertyKey LevelTitlePropertyKey;
		public static DependencyProperty LevelTitleProperty;

		public static DependencyPropertyKey LevelDefaultPropertyKey;
		public static DependencyProperty LevelDefaultProperty;

		protected new class XRTableOfContentsDiagramItemController : SimpleXRControlDiagramItemController {
			protected new XRTableOfContentsDiagramItem Item { get { return (XRTableOfContentsDiagramItem)base.Item; } }
			public XRTableOfContentsDiagramItemController(XRTableOfContentsDiagramItem item) : base(item) {
			}
			/// <summary>
			/// Pairs this item with the table-of-contents layout behavior below, so measure and
			/// arrange go through it instead of the default.
			/// </summary>
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create(Item, new XRTableOfContentsLayoutBehavior());
			}
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				var result = base.CreateAdorners().Concat(new IAdorner[] { 
					this.Diagram.CreateAdorner(new XRAdorner(Item)) 
				});
				// The selection adorner is added after the base and XR adorners and is made
				// topmost, so it draws above them.
				result = result.Concat(this.Diagram.CreateAdorner(new TableOfContentsSelectionAdorner(Item)).MakeTopmostEx().Yield());
				return result;
			}
			/// <summary>
			/// The index map and the serialized snapshot are taken now, when the store is made;
			/// each call to the returned function deserializes a new copy from that snapshot.
			/// Single() requires the snapshot to give back exactly one item, and the captured
			/// indices are then put back onto its nested items.
			/// </summary>
			internal override Func<IDiagramItem> CustomStore() {
				XRDiagramControl c = this.Diagram;
				IDictionary<DiagramItemFinderPath, IList<int>> indexMap = DiagramItemIndicesHelper.Store(Item);
				var serializer = c.Controller.CloneSerializer;
				var ser = serializer.Serialize(Item.YieldToArray());
				return () => {
					var dec = serializer.Deserialize(ser, null);
					var copied = dec.UnwrapException().Single();
					DiagramItemIndicesHelper.Restore(copied, indexMap);
					return copied;
				};
			}
			/// <summary>
			/// Adds a step to the transaction: the forward part looks the item up through its
			/// finder and saves its nested index map. The undo part looks the item up again through
			/// the same finder and restores that map, so undo acts on whatever instance the finder
			/// resolves at that time.
			/// </summary>
			internal override void BeforeDelete(DevExpress.Utils.ITransaction transaction) {
				base.BeforeDelete(transaction);
				transaction.Execute(
					Item.GetFinder(), 
					x => {
						var map = DiagramItemIndicesHelper.Store(x.FindItem());
						return Tuple.Create(x, map);
					}, 
					x => { 
						DiagramItemIndicesHelper.Restore(x.Item1.FindItem(), x.Item2);
						return x.Item1;
					});
			}
			internal override bool CanDeleteCore() {
				return true;
			}
			/// <summary>
			/// Inside a parent, the bounds are computed here instead of by the base: x is 0, y
			/// comes from ControlLocation.Y, and width comes from the control's WidthF. Height is
			/// the sum of the level heights converted at the item's DPI; for levels of 25, 30 and
			/// 30 units, 85 units are converted. Without a parent, the base logic runs.
			/// </summary>
			protected override void UpdateLayout() {
				if(ParentItem != null) {
					var height = Item.Levels.Select(x => x.XRObject.Height).Sum().ToDouble(Item.GetDpi());
					var rect = new Rect(
						new Point(0, Item.LayoutProperties.ControlLocation.Y),
						new Size(GetActualTableOfContentsWidth(Item), height));
					Item.SetBounds(rect);
					Layout.UpdateLayout();
				} else
					base.UpdateLayout();
			}
		}
		/// <summary>
		/// Converts the control's WidthF to diagram units at the item's DPI. The controller and the
		/// layout behavior share it, so both use the same width.
		/// </summary>
		internal static double GetActualTableOfContentsWidth(XRTableOfContentsDiagramItem item) {
			return BoundsConverter.ToDouble(item.XRObject.WidthF, item.GetDpi());
		}
		class XRTableOfContentsLayoutBehavior : ILayoutBehavior<XRTableOfContentsDiagramItem> {
			/// <summary>
			/// Child bounds limits, minimum resize size, measure info and layout updates are passed
			/// to this stack behavior. Only MeasureBounds and ArrangeNestedItems are custom.
			/// </summary>
			readonly ILayoutBehavior<IDiagramContainerBase> stackBehavior = new DevExpress.Diagram.Core.InteractiveLayout.Native.StackLayoutBehavior(x => false);

			RectArea ILayoutBehavior<XRTableOfContentsDiagramItem>.GetMaxChildBounds(XRTableOfContentsDiagramItem item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
				return stackBehavior.GetMaxChildBounds(item, child, side, measuredDiagram);
			}
			Size? ILayoutBehavior<XRTableOfContentsDiagramItem>.GetMinResizingSize(XRTableOfContentsDiagramItem item, Sides sides, IMeasuredDiagram measuredDiagram) {
				return stackBehavior.GetMinResizingSize(item, sides, measuredDiagram);
			}
			/// <summary>
			/// Height is the sum of each level child's desired height. A child with no desired
			/// bounds falls back to its report height at its DPI. Nested items that are not level
			/// items add nothing. Position stays at the current diagram bounds, width is the
			/// control width, and the angle is 0.
			/// </summary>
			ItemBoundsInfo ILayoutBehavior<XRTableOfContentsDiagramItem>.MeasureBounds(XRTableOfContentsDiagramItem item, IDesiredDiagram desiredDiagram) {
				var sumHeight = item.DesiredNestedItems(desiredDiagram)
					.OfType<XRTableOfContentsLevelDiagramItemBase>()
					.Select(nestedItem => nestedItem.DesiredBounds(x => x.Rect.Height, () => nestedItem.XRObject.Height.ToDouble(nestedItem.GetDpi()), desiredDiagram))
					.Sum();
				var rect = new Rect_Angle(
					new Rect(item.DiagramBounds().X, item.DiagramBounds().Y, GetActualTableOfContentsWidth(item), sumHeight), 0);
				return new ItemBoundsInfo(item, rect);
			}
			IMeasureInfo ILayoutBehavior<XRTableOfContentsDiagramItem>.MeasureInfo(XRTableOfContentsDiagramItem item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
				return stackBehavior.MeasureInfo(item, info, desiredDiagram);
			}
			void ILayoutBehavior<XRTableOfContentsDiagramItem>.UpdateLayout(XRTableOfContentsDiagramItem item) {
				stackBehavior.UpdateLayout(item);
			}
			/// <summary>
			/// The inner area is the pending move bounds shrunk by the desired padding, because the
			/// inverted padding is passed to Inflate. Every nested item is made sticky vertically.
			/// Level heights, desired or else taken from the report, are then stacked from the
			/// inner area's top-left at full control width. The stack helper may return null
			/// entries; these are skipped, and the rest are written as move data with angle 0.
			/// </summary>
			void ILayoutBehavior<XRTableOfContentsDiagramItem>.ArrangeNestedItems(XRTableOfContentsDiagramItem item, IMeasuredDiagram measuredDiagram) {
				var moveData = item.MoveData(measuredDiagram);
				var rect = moveData.DiagramBounds.Rect.Inflate(item.DesiredActualPadding(measuredDiagram).Invert());
				foreach(var nestedItem in item.DesiredNestedItems(measuredDiagram))
					nestedItem.SetStickyOrientations(measuredDiagram, Orientations.Vertical);
				StackLayoutBehaviorHelper.ConvertToBounds(
					item.DesiredNestedItems(measuredDiagram)
						.OfType<XRTableOfContentsLevelDiagramItemBase>()
						.Select(nestedItem => nestedItem.DesiredBoundsInfo(measuredDiagram).Return(x => new Item_Height(x.Item, x.DiagramBounds.Rect.Height), () => new Item_Height(nestedItem, nestedItem.XRObject.Height.ToDouble(nestedItem.GetDpi())))),
					item, GetActualTableOfContentsWidth(item), rect.Location, measuredDiagram)
					.Where(x => x != null)
					.ForEach(x => ItemLayoutBehaviorHelper.WriteMoveData(new ItemBoundsInfo(x.Item, new Rect_Angle(x.Bounds, 0)), null, measuredDiagram, null));
			}
		}
		/// <summary>
		/// Keeps a typed reference to its item next to the base's item accessor.
		/// </summary>
		protected internal class XRTableOfContentsDiagramItemInputElement : DiagramItemInputElement {
			readonly XRTableOfContentsDiagramItem item;
			public XRTableOfContentsDiagramItemInputElement(XRTableOfContentsDiagramItem item, ItemInputElementKind kind)
				: base(() => item, kind) {
				this.item = item;
			}
		}
		readonly DiagramItemCollection items;
		Canvas panel;
		/// <summary>
		/// A combined adapter over the title, the levels and the default level. It is also exposed
		/// as the container's mapped list.
		/// </summary>
		internal IList<DevExpress.XtraReports.UI.XRTableOfContentsLevelBase> InnerElements;
		protected new const string ItemsPanelName = "ItemsPanel";
		public XRTableOfContentsDiagramItem()
			: base(false) {
			// Items exists from construction, before any template is applied; OnApplyTemplate only
			// attaches a host to it.
			this.items = CreateDiagramItemCollection();
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// The template's ItemsPanel part is cast to Canvas, so a part of any other type throws
			// InvalidCastException here.
			Items.SetHost(panel = (Canvas)GetTemplateChild(ItemsPanelName));
		}
		/// <summary>
		/// Registers the two read-only level properties and turns off rotating and copying for this
		/// item type.
		/// </summary>
		static XRTableOfContentsDiagramItem() {
			DependencyPropertyRegistrator<XRTableOfContentsDiagramItem>
				.New()
				.RegisterReadOnly<XRTableOfContentsTitleDiagramItem>(d => d.LevelTitle, out LevelTitlePropertyKey, out LevelTitleProperty, null)
				.RegisterReadOnly<XRTableOfContentsLevelDiagramItem>(d => d.LevelDefault, out LevelDefaultPropertyKey, out LevelDefaultProperty, null)
				.OverrideMetadata(CanRotateProperty, false)
				.OverrideMetadata(CanCopyProperty, false)
				.OverrideDefaultStyleKey();
		}
		public XRTableOfContentsTitleDiagramItem LevelTitle {
			get { return (XRTableOfContentsTitleDiagramItem)GetValue(LevelTitleProperty); }
			private set { SetValue(XRTableOfContentsDiagramItem.LevelTitlePropertyKey, value); }
		}
		public XRTableOfContentsLevelDiagramItem LevelDefault {
			get { return (XRTableOfContentsLevelDiagramItem)GetValue(LevelDefaultProperty); }
			private set { SetValue(XRTableOfContentsDiagramItem.LevelDefaultPropertyKey, value); }
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableOfContentsDiagramItemController(this);
		}
		/// <summary>
		/// Wraps a dependency property descriptor so it shows under the report property's name,
		/// taken from the expression. Values are displayed through the level converter, and setting
		/// a value throws.
		/// </summary>
		class LevelPropertyDescriptor : PropertyDescriptorWrapper {
			public static LevelPropertyDescriptor Create<T, TProperty>(PropertyDescriptor baseDescriptor, System.Linq.Expressions.Expression<Func<T, TProperty>> getProperty) {
				return new LevelPropertyDescriptor(baseDescriptor, ExpressionHelper.GetPropertyName(getProperty));
			}
			readonly string name;
			private LevelPropertyDescriptor(PropertyDescriptor baseDescriptor, string name) : base(baseDescriptor, false) {
				this.name = name;
			}
			public override string Name {
				get { return name; }
			}
			public override TypeConverter Converter {
				get { return new XRTableOfContentsLevelBaseConverterExt(); }
			}
			public override void SetValue(object component, object value) {
				throw new NotSupportedException();
			}
		}
		class XRTableOfContentsLevelBaseConverterExt : DevExpress.XtraReports.Design.XRTableOfContentsLevelBaseConverter {
			/// <summary>
			/// When converting a level diagram item to a string, shows its report object's display
			/// type name in parentheses, for example "(Name)". Every other case goes to the base
			/// converter.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
				var levelItem = value as XRTableOfContentsLevelDiagramItemBase;
				if(destinationType == typeof(string) && levelItem != null) {
					Type levelType = levelItem.XRObject.GetType();
					return string.Format("({0})", DisplayTypeNameHelper.GetDisplayTypeName(levelType));
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		/// <summary>
		/// Adds descriptors named LevelTitle and LevelDefault to the editable properties. They are
		/// read-only, because SetValue throws.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
				.InjectProperty(LevelPropertyDescriptor.Create<DevExpress.XtraReports.UI.XRTableOfContents, DevExpress.XtraReports.UI.XRTableOfContentsTitle>(DependencyPropertyDescriptor.FromProperty(LevelTitleProperty, typeof(XtraReportDiagramItem)), x => x.LevelTitle))
				.InjectProperty(LevelPropertyDescriptor.Create<DevExpress.XtraReports.UI.XRTableOfContents, DevExpress.XtraReports.UI.XRTableOfContentsLevel>(DependencyPropertyDescriptor.FromProperty(LevelDefaultProperty, typeof(XtraReportDiagramItem)), x => x.LevelDefault));
		}

		public new DevExpress.XtraReports.UI.XRTableOfContents XRObject { get { return (DevExpress.XtraReports.UI.XRTableOfContents)base.XRObject; } }
		XRTableOfContentsDiagramItemFactory factory;
		public Func<DevExpress.XtraReports.UI.XRTableOfContentsLevelBase, XRTableOfContentsLevelDiagramItemBase> ItemFactory { get; set; }
		public XRTableOfContentsDiagramItemFactory Factory {
			// Created on first access and reused afterwards; it is the same instance that builds
			// the level models in InitializeCore.
			get { return factory ?? (factory = new XRTableOfContentsDiagramItemFactory(this)); }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Appends the default level after the regular levels. The single-object adapter's
			// setter throws InvalidOperationException, so the default level can't be replaced
			// through this list.
			var xrTableOfContentsLevelCollection = ListAdapter<DevExpress.XtraReports.UI.XRTableOfContentsLevel>.FromTwoLists<DevExpress.XtraReports.UI.XRTableOfContentsLevel, DevExpress.XtraReports.UI.XRTableOfContentsLevel>(
				new Native.XRTableOfContentsLevelCollection(XRObject.Levels),
				ListAdapter<DevExpress.XtraReports.UI.XRTableOfContentsLevel>.FromObject(() => XRObject.LevelDefault, x => { throw new InvalidOperationException(); }),
				null);
			// Puts the title first, ahead of the levels and the default level; the title slot
			// rejects replacement in the same way.
			System.Collections.Generic.IList<DevExpress.XtraReports.UI.XRTableOfContentsLevelBase> innerElements =
				ListAdapter<DevExpress.XtraReports.UI.XRTableOfContentsLevelBase>.FromTwoLists<DevExpress.XtraReports.UI.XRTableOfContentsTitle, DevExpress.XtraReports.UI.XRTableOfContentsLevel>(
					ListAdapter<DevExpress.XtraReports.UI.XRTableOfContentsTitle>.FromObject(() => XRObject.LevelTitle, x => { throw new InvalidOperationException(); }),
					xrTableOfContentsLevelCollection,
					x => false);
			InnerElements = innerElements;
			Levels = XRObjectModelCollection<XRTableOfContentsLevelDiagramItemBase>.Create<DevExpress.XtraReports.UI.XRTableOfContentsLevelBase, DevExpress.XtraReports.UI.XRTableOfContentsLevelBase, XRTableOfContentsLevelDiagramItemBase>(innerElements, Factory);
			// The title list is passed first, so the first model is cast to the title item. The
			// default level, from the last list, is cast after the ItemFactory assignment.
			LevelTitle = (XRTableOfContentsTitleDiagramItem)Levels.First();
			// Registers a report level with the factory as new, then returns its diagram model.
			ItemFactory = x => {
				Factory.MarkAsNew(x);
				return Factory.GetModel(x);
			};
			LevelDefault = (XRTableOfContentsLevelDiagramItem)Levels.Last();
			// Keeps the nested diagram items in step with the level models.
			BindDiagramItems(Levels, Items);
		}
		public override System.Windows.Media.ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("Images/ReportExplorer16x16/XRTableOfContents.png", "Images/SVG/Controls/XRTableOfContents.svg"); } }
		protected internal override bool ShouldCreateSmartTag { get { return true; } }
		protected internal override SmartTagViewModelBase GetSmartTagViewModel(XtraReportDiagramItem reportModel) {
			return new XRTableOfContentsSmartTagViewModel(reportModel);
		}
		public ObservableCollection<XRTableOfContentsLevelDiagramItemBase> Levels { get; private set; }
		public DiagramItemCollection Items { get { return items; } }
		protected internal override IList<DiagramItem> NestedItems { get { return items; } }
		#region IMappedContainer implementation
		/// <summary>
		/// Both casts rely on the collections built in InitializeCore implementing these
		/// interfaces; before initialization they are null.
		/// </summary>
		ICollectionWithStorage IMappedContainer.Collection { get { return (ICollectionWithStorage)Levels; } }
		IMappedList IMappedContainer.MappedList { get { return (IMappedList)InnerElements; } }
		#endregion
		/// <summary>
		/// Fixed values: the setters discard what they are given, so the container is never a snap
		/// scope and never adjusts its bounds.
		/// </summary>
		bool IDiagramContainerBase.IsSnapScope {
			get {
				return false;
			}
			set {
			}
		}
		AdjustBoundaryBehavior IDiagramContainerBase.AdjustBoundsBehavior {
			get {
				return AdjustBoundaryBehavior.None;
			}
			set {
			}
		}
		DevExpress.Diagram.Core.Native.ContainerLayout IDiagramContainerBase.Layout {
			get {
				return ContainerLayout.Vertical;
			}
			set {
			}
		}
	}
}
