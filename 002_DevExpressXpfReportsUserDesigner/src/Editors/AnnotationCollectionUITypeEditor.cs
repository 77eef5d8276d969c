/*
 * Edits the annotation list of a chart component in the report designer's diagram. Only
 * annotations owned by AnnotatedComponent count as editor items. Adding an item first asks the
 * user for an annotation kind through a dialog service built from a template. It then names a new
 * annotation and wraps it through the containing chart's item factory. Reordering swaps two items
 * by removing both and inserting clones in each other's place.
 */
using DevExpress.Xpf.Diagram.Native;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class AnnotationCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<AnnotationDiagramItem> {
		readonly IAddRemoveActions addRemoveActions = new AnnotationCollectionUITypeEditorHelper.AnnotationAddRemoveActions();
		public static readonly DependencyProperty AnnotatedComponentProperty;
		public static readonly DependencyProperty ChooseAnnotationTypeDialogServiceTemplateProperty;
		/// <summary>
		/// Invoked by DoWithChooseAnnotationTypeDialogService with the dialog service created from
		/// ChooseAnnotationTypeDialogServiceTemplate; assigned by the registration in the static
		/// constructor.
		/// </summary>
		static readonly Action<AnnotationCollectionUITypeEditor, Action<IDialogService>> chooseAnnotationTypeDialogService;
		static AnnotationCollectionUITypeEditor() {
			// Registers AnnotatedComponent with a null default and the dialog template property,
			// and obtains the service accessor delegate.
			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty<AnnotationCollectionUITypeEditor, IDialogService>(DependencyPropertyRegistrator<AnnotationCollectionUITypeEditor>.New()
				.Register(d => d.AnnotatedComponent, out AnnotatedComponentProperty, default(XRObjectDiagramItem)),
				d => d.ChooseAnnotationTypeDialogServiceTemplate, out ChooseAnnotationTypeDialogServiceTemplateProperty, out chooseAnnotationTypeDialogService, null).OverrideDefaultStyleKey();
		}
		public XRObjectDiagramItem AnnotatedComponent
		{
			get { return (XRObjectDiagramItem)GetValue(AnnotatedComponentProperty); }
			set { SetValue(AnnotatedComponentProperty, value); }
		}
		protected void DoWithChooseAnnotationTypeDialogService(Action<IDialogService> action) {
			chooseAnnotationTypeDialogService(this, action);
		}
		public DataTemplate ChooseAnnotationTypeDialogServiceTemplate
		{
			get { return (DataTemplate)GetValue(ChooseAnnotationTypeDialogServiceTemplateProperty); }
			set { SetValue(ChooseAnnotationTypeDialogServiceTemplateProperty, value); }
		}
		public override System.Predicate<IMultiModel> IsEditorItem {
			get {
				// Yields false while AnnotatedComponent is null or when the underlying object is
				// not an Annotation of that component.
				return item => {
					Annotation annotation = item.GetUnderlyingItem().XRObject as Annotation;
					return annotation != null && AnnotatedComponent != null && ((IAnnotatedComponent)AnnotatedComponent).Annotations.Contains(annotation);
				};
			}
		}
		public override IAddRemoveActions AddRemoveActions { get { return addRemoveActions; } }
		protected override void AddItem(object item) {
			// Queued on the dispatcher rather than run in place, so the dialog opens after the
			// current call returns.
			Dispatcher.BeginInvoke(new Action(() => {
				DoWithChooseAnnotationTypeDialogService(dialog => {
					var viewModel = ChooseAnnotationKindViewModel.Create(GetAnnotationKinds());
					if(dialog.ShowDialog(MessageButton.OKCancel, "Choose Annotation Type", viewModel) == MessageResult.OK) {
						var kind = viewModel.CurrentKind;
						// Cancelling the dialog or leaving no kind selected adds nothing.
						if(kind != null)
							base.AddItem(CreateAnnotationDiagramItem(kind));
					}
				});
			}));
		}
		protected override void MoveItems(bool moveDown) {
			// Example moving down with the selected item at index 2 and the next at 5: after the
			// swap firstIndex is 5 and secondIndex is 2. Removing 5 before 2 keeps index 2 valid.
			// The clone from 5 goes in at 2 and the clone from 2 goes in at 5, and the selection
			// follows to newIndex 5.
			controller.DoWithEditorItems(firstIndex => {
				var model = (EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, System.Collections.Generic.IList<DiagramItem>, DiagramItem>)this.EditableCollectionModel;
				var secondIndex = controller.GeNextEditorItemIndex(firstIndex, moveDown);
				var newIndex = secondIndex;
				if(moveDown)
					Swap(ref firstIndex, ref secondIndex);
				// Clones are taken before either removal, while both indices still point at the
				// original items.
				var item1 = GetCloneEditorItem(model.ElementAt(firstIndex));
				var item2 = GetCloneEditorItem(model.ElementAt(secondIndex));
				model.RemoveAt(firstIndex);
				model.RemoveAt(secondIndex);
				model.Insert(secondIndex, item1);
				model.Insert(firstIndex, item2);
				SetSelected(model.ElementAt(newIndex));
			}, x => ItemIsSelected(x), moveDown, false);
		}
		AnnotationDiagramItem GetCloneEditorItem(IMultiModel multiModel) {
			Guard.ArgumentNotNull(multiModel, "multiModel");
			return (AnnotationDiagramItem)((ICloneable)multiModel.GetUnderlyingItem()).Clone();
		}
		AnnotationDiagramItem CreateAnnotationDiagramItem(AnnotationKind kind) {
			// Needs AnnotatedComponent to be set, since it supplies both the chart and the
			// annotation list.
			var containingChart = AnnotatedComponent.GetChartDiagramItem();
			var annotation = kind.CreateAnnotation();
			var annotationCollection = ((IAnnotatedComponent)AnnotatedComponent).Annotations;
			// The name comes from the component's annotation collection, using the annotation's
			// own name prefix.
			annotation.Name = annotationCollection.GenerateName(((INamedElement)annotation).NamePrefix);
			return (AnnotationDiagramItem)containingChart.ItemFactory(annotation);
		}
		public override object CreateItem() {
			// New items are built in CreateAnnotationDiagramItem after the kind dialog instead.
			throw new NotSupportedException();
		}
		AnnotationKind[] GetAnnotationKinds() {
			// Offers text and image annotations as the only kinds; a new array is built on each
			// call.
			AnnotationKind[] result = {
				new TextAnnotationKind(),
				new ImageAnnotationKind()
			};
			return result;
		}
		static void Swap<T>(ref T item1, ref T item2) {
			var temp = item1;
			item1 = item2;
			item2 = temp;
		}
	}
}
