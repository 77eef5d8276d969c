/*
 * Extends the diagram control so that an area (rubber-band) selection only picks items sharing one
 * selection layer. The control's sealed controller factory delegates to a virtual method, so
 * subclasses can supply their own DiagramControllerEx. The class also registers a read-only
 * attached Owner property for diagram items, null by default. Only this class can set it, through
 * the private property key.
 */
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DiagramControlEx : DiagramControl {
		protected class DiagramControllerEx : DiagramController {
			public DiagramControllerEx(DiagramControlEx diagram) : base(diagram) {
			}
			
			/// <summary>
			/// Collects items inside the dragged rectangle, then hands them to the selection in one
			/// call with the given modify mode.
			/// </summary>
			internal override void SelectItemAreaCore(System.Windows.Point startPosition, System.Windows.Point endPosition, ModifySelectionMode modifySelectionMode) {
			   var itemsForSelection = new System.Collections.Generic.List<IDiagramItem>();
			   var inputSelectionRect = MathHelper.RectFromPoints(startPosition, endPosition); 
			   ((IDiagramItem)this.RootItem).IterateChildren(item => {
				   if (this.AllowSelectItemInArea(item) && this.ShouldSelectItem(item, inputSelectionRect)) {
					  // The first qualifying item fixes the layer: if it is on layer A, later
					  // items on layer A are added and items on layer B are skipped, so which
					  // layer wins depends on iteration order.
					  if(!itemsForSelection.Any()) {
                        itemsForSelection.Add(item);
						return true;
					  } else if(item.SelectionLayer == itemsForSelection.First().SelectionLayer) {
						itemsForSelection.Add(item);
						return true;
					  }
				   }
				   // False is passed back to IterateChildren for every item not taken, and true
				   // for each item added.
				   return false;
			   }); 
			   this.Selection.SelectItemsArea(itemsForSelection, modifySelectionMode); 
			}
		}

		/// <summary>
		/// Sealed so that controller creation can only be changed through CreateControllerEx, which
		/// must return a DiagramControllerEx.
		/// </summary>
		protected sealed override DiagramController CreateController() {
			return CreateControllerEx();
		}

		protected virtual DiagramControllerEx CreateControllerEx() {
			return new DiagramControllerEx(this);
		}

		static DiagramControlEx() {
			// The property key is kept private and only SetOwner uses it, so outside code can read
			// Owner but never write it.
			DependencyPropertyRegistrator<DiagramControlEx>.New()
				.RegisterAttachedReadOnly((DiagramItem d) => GetOwner(d), out OwnerPropertyKey, out OwnerProperty, (DiagramItem)null)
				;
		}

		public static DiagramItem GetOwner(DiagramItem d) { return (DiagramItem)d.GetValue(OwnerProperty); }
		static void SetOwner(DiagramItem d, DiagramItem value) { d.SetValue(OwnerPropertyKey, value); }
		public static readonly System.Windows.DependencyProperty OwnerProperty;
		static readonly System.Windows.DependencyPropertyKey OwnerPropertyKey;
	}
}
