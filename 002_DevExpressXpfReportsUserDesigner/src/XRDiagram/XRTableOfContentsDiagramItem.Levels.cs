/*
 * Diagram items for the title and the levels of a table of contents inside its parent diagram
 * item. A factory owned by the table-of-contents item builds each level item from its report
 * object and initializes it with that owner. Each level item binds its layout height one way to
 * source into the report object's Height, so edits in the diagram flow into the report and not
 * back. A shared controller keeps each level as wide as the table of contents and as tall as its
 * level height. The title item also carries its text into the report object and into the in-place
 * text editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableOfContentsDiagramItemFactory : ModelFactory<XRTableOfContentsLevelBase, XRTableOfContentsLevelDiagramItemBase> {
		internal XRTableOfContentsDiagramItemFactory(XRTableOfContentsDiagramItem owner)
			: base((item, element) => item.Initialize(element, owner)) {
			Initialize(this, owner.Report.ModelOwner.ModelRegistries);
		}
	}

	public abstract class XRTableOfContentsLevelDiagramItemBase : XRObjectDiagramItem {
		public readonly XRTableOfContentsLevelLayoutProperties LayoutProperties;

		public new XRTableOfContentsLevelBase XRObject {
			get { return (XRTableOfContentsLevelBase)base.XRObject; }
		}

		public XRTableOfContentsDiagramItem TableOfContents {
			get { return (XRTableOfContentsDiagramItem)(this.ModelOwner); }
		}

		/// <summary>
		/// Level items get no default style key and cannot be copied, moved or deleted in the
		/// diagram.
		/// </summary>
		static XRTableOfContentsLevelDiagramItemBase() {
			DependencyPropertyRegistrator<XRTableOfContentsLevelDiagramItemBase>
				.New()
				.OverrideMetadata(DefaultStyleKeyProperty, null)
				.OverrideMetadata(CanCopyProperty, false, null, FrameworkPropertyMetadataOptions.None)
				.OverrideMetadata(CanMoveProperty, false, null, FrameworkPropertyMetadataOptions.None)
				.OverrideMetadata(CanDeleteProperty, false, null, FrameworkPropertyMetadataOptions.None);
		}

		/// <summary>
		/// The layout properties are created and attached here, before initialization, because
		/// BindToXRObject binds to them.
		/// </summary>
		protected XRTableOfContentsLevelDiagramItemBase() {
			LayoutProperties = new XRTableOfContentsLevelLayoutProperties(this);
			SetLayoutProperties(this, LayoutProperties);
		}

		protected override void InitializeCore() {
			base.InitializeCore();
			BindToXRObject();
		}

		void BindToXRObject() {
			// The height is read before binding: the one-way-to-source binding writes the target
			// value into the report object, so the captured value is set back afterwards to keep
			// the report's original height. For example, a level with Height 30 still has 30 once
			// binding is done.
			float heightDefaultValue = XRObject.Height;
			BindingOperations.SetBinding(LayoutProperties, XRTableOfContentsLevelLayoutProperties.LevelHeightFProperty,
					new Binding(BindableBase.GetPropertyName(() => XRObject.Height)) {
						Source = XRObject,
						Mode = BindingMode.OneWayToSource,
						FallbackValue = heightDefaultValue
					});
			LayoutProperties.LevelHeightF = heightDefaultValue;
		}

		/// <summary>
		/// Level items use a controller that adds an extra adorner and ties the item's bounds to
		/// the table of contents.
		/// </summary>
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableOfContentsLevelBaseDiagramItemController(this);
		}
		/// <summary>
		/// Adds the table-of-contents level height to the editable properties under the name
		/// Height.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
				.InjectProperty(XRDiagramItemProperties.TableOfContentsLevelHeightFProperty, "Height");
		}


		protected class XRTableOfContentsLevelBaseDiagramItemController : XRDiagramItemControllerBase {
			protected new XRTableOfContentsLevelDiagramItemBase Item { get { return (XRTableOfContentsLevelDiagramItemBase)base.Item; } }

			public XRTableOfContentsLevelBaseDiagramItemController(XRTableOfContentsLevelDiagramItemBase item)
				: base(item) {
			}

			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				// The extra adorner is not hit-test visible, so it draws over the level without
				// taking mouse input.
				return base.CreateAdorners().Concat(new[] { Diagram.CreateAdorner(new XRAdorner(Item) { IsHitTestVisible = false }) });
			}

			/// <summary>
			/// The right edge may exceed its limit and go negative, the bottom may go negative, and
			/// every other side gets ExceedsParentSize.
			/// </summary>
			internal override AdjustBoundaryBehavior GetAdjustBoundaryBehavior(Side side) {
				switch(side) {
					case Side.Right: return AdjustBoundaryBehavior.ExceedsAllowNegativeSize;
					case Side.Bottom: return AdjustBoundaryBehavior.AllowNegativeSize;
				}
				return AdjustBoundaryBehavior.ExceedsParentSize;
			}

			internal override DevExpress.Diagram.Core.InteractiveLayout.IAdjustment CreateLayoutAdjustment(DevExpress.Diagram.Core.Native.Rect_Angle diagramBounds, DevExpress.Diagram.Core.InteractiveLayout.IActualPaddingInfo actualPaddingInfo) {
				// The level-height adjustment comes before the base adjustment in the combined
				// one, and reads its height from the diagram bounds when it is applied.
				DevExpress.Diagram.Core.InteractiveLayout.IAdjustment baseAdjustment = base.CreateLayoutAdjustment(diagramBounds, actualPaddingInfo);
				return new DevExpress.Diagram.Core.InteractiveLayout.Native.CombinedAdjustment(new DevExpress.Diagram.Core.InteractiveLayout.IAdjustment[] { new DevExpress.Diagram.Core.InteractiveLayout.DoubleAdjustment(Item, XRDiagramItemProperties.TableOfContentsLevelHeightProperty, () => diagramBounds.Rect.Height), baseAdjustment });
			}
			protected override void UpdateLayout() {
				base.UpdateLayout();
				// Only a level with a parent is resized: its top-left stays put, its width follows
				// the table of contents' actual width and its height the layout level height. For
				// example, a width of 500 and a level height of 30 give a 500 by 30 rect at the
				// current position.
				if(ParentItem != null)
					Item.SetBounds(new Rect(Item.Bounds().TopLeft, new Size(XRTableOfContentsDiagramItem.GetActualTableOfContentsWidth(Item.TableOfContents), Item.LayoutProperties.LevelHeight)));
			}
		}
	}


	public class XRTableOfContentsTitleDiagramItem : XRTableOfContentsLevelDiagramItemBase {
		public new XRTableOfContentsTitle XRObject {
			get { return (XRTableOfContentsTitle)base.XRObject; }
		}
		/// <summary>
		/// Registered in the static constructor; InitializeCore binds it one way to source into the
		/// title object's Text.
		/// </summary>
		public static DependencyProperty TitleTextProperty;
		static XRTableOfContentsTitleDiagramItem() {
			DependencyPropertyRegistrator<XRTableOfContentsTitleDiagramItem>.New()
				.Register(d => d.TitleText, out TitleTextProperty, null);
		}

		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
				.InjectProperty(XRDiagramItemProperties.TOCTitleTextProperty, "Text");
		}

		public string TitleText {
			get { return (string)GetValue(TitleTextProperty); }
			set { SetValue(TitleTextProperty, value); }
		}


		/// <summary>
		/// Text flows from TitleText into the report object, and the text editor's text is bound
		/// two ways to TitleText, so in-place edits reach the report through that chain.
		/// </summary>
		protected override void InitializeCore() {
			base.InitializeCore();

			// Read before binding so it can be set back afterwards, as with the height, leaving
			// the report's title text intact.
			string initialText = XRObject.Text;
			BindingOperations.SetBinding(this, TitleTextProperty,
					new Binding(BindableBase.GetPropertyName(() => XRObject.Text)) {
						Source = XRObject,
						Mode = BindingMode.OneWayToSource,
						FallbackValue = initialText
					}
			);
			TitleText = initialText;
			// Marks the title as a text item whose editable text is TextItemAspect.TextProperty,
			// bound just below.
			TextItemAspect.SetIsTextItem(this, true);
			SetBinding(TextItemAspect.TextProperty,
					new Binding("TitleText") {
						Source = this,
						Mode = BindingMode.TwoWay
					});
		}
	}


	public class XRTableOfContentsLevelDiagramItem : XRTableOfContentsLevelDiagramItemBase {
		public new XRTableOfContentsLevel XRObject {
			get { return (XRTableOfContentsLevel)base.XRObject; }
		}

		/// <summary>
		/// Plain levels get a controller that can also store a level and rebuild it later.
		/// </summary>
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableOfContentsLevelDiagramItemController(this);
		}


		protected class XRTableOfContentsLevelDiagramItemController : XRTableOfContentsLevelBaseDiagramItemController {
			protected new XRTableOfContentsLevelDiagramItem Item { get { return (XRTableOfContentsLevelDiagramItem)base.Item; } }

			public XRTableOfContentsLevelDiagramItemController(XRTableOfContentsLevelDiagramItem item)
				: base(item) {
			}


			/// <summary>
			/// The finder is taken now, while the item is at hand; the returned function finds the
			/// table of contents again when called and asks its factory for the model of the stored
			/// copy.
			/// </summary>
			internal override Func<IDiagramItem> CustomStore() {
				var tocFinder = Item.TableOfContents.GetFinder();
				// Only the listed appearance and size settings are copied; anything else on the
				// new level keeps its default value.
				XRTableOfContentsLevel storedObject = new XRTableOfContentsLevel() {
					BackColor = Item.XRObject.BackColor,
					Font = Item.XRObject.Font,
					ForeColor = Item.XRObject.ForeColor,
					Height = Item.XRObject.Height,
					LeaderSymbol = Item.XRObject.LeaderSymbol,
					Indent = Item.XRObject.Indent,
					Padding = Item.XRObject.Padding
				};
				return () => {
					return ((XRTableOfContentsDiagramItem)tocFinder.FindItem()).Factory.GetModel(storedObject);
				};
			}
		}
	}
}
