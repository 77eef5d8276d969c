/*
 * Applies picture box property changes so that control sizes stay in step and can be undone
 * together. StateFactory snapshots each picture box's current size and one property value, and the
 * PictureBoxState subclass chooses which property. PictureBoxAutoSizeHelper runs the property
 * change in an undoable step that restores the saved sizes, resizes the diagram items to the
 * controls' new sizes, then adds a step whose undo restores the saved property values.
 * AffectStyleAndCorrectSizeActionBase takes the snapshot before passing set and reset calls to its
 * base action and routes the extended calls through the helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public static class StateFactory {
		/// <summary>
		/// Snapshots are built eagerly into a list, so they record the picture boxes as they are
		/// when this runs, not when the result is enumerated.
		/// </summary>
		public static IEnumerable<TState> CreateState<TState>(IEnumerable<DiagramItemFinder> itemFinders) where TState : PictureBoxState, new() {

			var list = new List<TState>();
			foreach (var item in itemFinders) {
				var state = new TState {
					Size = item.FindItem().GetXRObject<XRPictureBox>().SizeF,
					ItemFinder = item
				};
				state.StateProperty = state.GetPropertyValue(item.FindItem().GetXRObject<XRPictureBox>());
				list.Add(state);
			}
			return list;
		}
	}
	public abstract class PictureBoxState {
		public SizeF Size { get; set; }
		public DiagramItemFinder ItemFinder { get; set; }
		public object StateProperty { get; set; }
		/// <summary>
		/// Reads the tracked property from a control that must be an XRPictureBox; StateFactory
		/// stores the result in StateProperty.
		/// </summary>
		public abstract object GetPropertyValue(XRControl control);

	}
	public class PictureBoxSizeModState : PictureBoxState {
		public override object GetPropertyValue(XRControl control) {
			return (control as XRPictureBox).Sizing;
		}
	}
	public class PictureBoxPaddingState : PictureBoxState {
		public override object GetPropertyValue(XRControl control) {
			return (control as XRPictureBox).Padding;
		}
	}
	public class PictureBoxBorderWidthState : PictureBoxState {
		public override object GetPropertyValue(XRControl control) {

			return (control as XRPictureBox).BorderWidth;
		}
	}
	public class PictureBoxBordersState : PictureBoxState {
		public override object GetPropertyValue(XRControl control) {

			return (control as XRPictureBox).Borders;
		}
	}


	public class PictureBoxAutoSizeHelper<TState> where TState : PictureBoxState, new() {
		/// <summary>
		/// Holds the snapshot from the latest SaveState call. Each call replaces it, and it is
		/// filled lazily only when no snapshot exists yet.
		/// </summary>
		IEnumerable<TState> state;
		void DoMoveItems(ITransaction transaction, IEnumerable<SizeF> size, IEnumerable<XRPictureBoxDiagramItem> pictureboxitems, IDiagramControl diagramControl) {
			// There is nothing to resize when no picture boxes were passed.
			if (!pictureboxitems.Any())
				return;
			// Each SizeF is converted to diagram units at the item's DPI and applied as a resize
			// that keeps the item's location and rotation.
			var resizeEntries = pictureboxitems.Zip(size, (item, value) => new { item, value = BoundsConverter.ToSize(value, item.GetDpi()) })
				.GetParentsOnly(x => x.item)
				.Select(x => new { x.item, size = x.value, bounds = x.item.RotatedDiagramBounds() })
				.Select(x => ItemMoveInfo.Resize(x.item, x.item.ParentItem(), new Rect_Angle(new Rect(x.bounds.Rect.Location, x.size), x.bounds.Angle)))
				.ToArray();

			MoveHelper.DoMoveItems(diagramControl, transaction, resizeEntries, true);
		}

		public void SaveState(IEnumerable<IDiagramItem> components) {
			var finders = components.OfType<XRPictureBoxDiagramItem>()
				.Select(x => x.GetFinder())
				.ToArray();
			state = StateFactory.CreateState<TState>(finders);
		}
		public void SetPropertyValueAndSyncControlSize(IDiagramControl diagram, Action<IEnumerable<TState >> transactionAction, ITransaction rooTransaction, IEnumerable<IDiagramItem> components, System.ComponentModel.PropertyDescriptor property, IEnumerable<object> values) {
			if (state == null) {
				SaveState(components);
			}
			// Redo runs the caller's property change on the saved state; undo sets each control
			// back to the size captured in the snapshot.
			rooTransaction.Execute(state, redo => {
				transactionAction(redo);
				return redo;
			}, undo => {
				foreach (var item in undo) {
					DiagramPropertyActions.SetItemProperty(rooTransaction, item.ItemFinder.FindItem(), item.Size, XRDiagramItemProperties.ControlSizeFProperty);
				}
				return undo;
			});
			// Sizes are read from the controls after the property change and paired by position
			// with the picture box components, so the snapshot must come from the same components
			// in the same order.
			DoMoveItems(rooTransaction, state.Select(a => a.ItemFinder.FindItem().GetXRObject<XRPictureBox>().SizeF).ToList(), components.OfType<XRPictureBoxDiagramItem>(), diagram);
			// Redo does nothing here; undo writes each saved property value back through the
			// property being edited.
			rooTransaction.Execute(state, redo => {

				return redo;
			}, undo => {
				foreach (var item in undo) {
					DiagramPropertyActions.SetItemProperty(rooTransaction, item.ItemFinder.FindItem(), item.StateProperty, property);
				}
				return undo;
			});


		}
	}
	class AffectStyleAndCorrectSizeActionBase<TState> : AffectsStylePriorityActionBase where TState : PictureBoxState, new() {
		readonly PictureBoxAutoSizeHelper<TState> helper = new PictureBoxAutoSizeHelper<TState>();
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return true;
		}

		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
		}
		protected override void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, System.ComponentModel.PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			// The snapshot is taken before the base action is called, so it records sizes and
			// values before anything changes here.
			helper.SaveState(components.OfType<IDiagramItem>());
			base.ResetPropertyValues(diagram, rootTransaction, allowMerge, components, property, getFinder, getComponent);
		}
		protected override void ResetPropertyValuesEx<TRoot, T>(IDiagramControl diagram, DevExpress.Utils.ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			// An empty action is passed, so redo only resizes the items to their current control
			// sizes, while both undo steps still restore the size and the property.
			helper.SetPropertyValueAndSyncControlSize(diagram, state => {

			}, rootTransaction, components.OfType<IDiagramItem>(), property, null);
		}
		protected override void SetPropertyValues<TRoot, T>(IDiagramControl diagram, TransactionWithContext rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			helper.SaveState(components.OfType<IDiagramItem>());
			base.SetPropertyValues(diagram, rootTransaction, allowMerge, components, property, values, getFinder, getComponent);
		}
		protected override void SetPropertyValuesEx<TRoot, T>(IDiagramControl diagram, DevExpress.Utils.ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			helper.SetPropertyValueAndSyncControlSize(diagram, state => {
				// New values go to the items found again through the saved finders, in snapshot
				// order.
				PropertyActions.SetMultipleItemsPropertyValues<IDiagramItem, IDiagramItem>(rootTransaction, state.Select(x => x.ItemFinder.FindItem()).ToList(), property, values, i => i.GetFinder(), i => i, null);
			}, rootTransaction, components.OfType<IDiagramItem>(), property, values);
		}
	}
}
