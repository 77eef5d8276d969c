/*
 * Moves the code editor's cursor when the bound ScriptingModel raises ChangeCursorPosition. The
 * position is pushed into the selection model of every EditingBehavior on the same view, and then
 * the view is focused. Subscription follows the ScriptingModel property, not attachment, so events
 * may arrive while detached. In that case there are no selection models and focus is skipped.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.CodeView.Selection;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CursorNavigationBehavior : Behavior<DevExpress.Xpf.CodeView.View.ScrollableView> {
		public static readonly System.Windows.DependencyProperty ScriptingModelProperty;
		IEnumerable<ISelectionViewModel> selectionModels = EmptyArray<ISelectionViewModel>.Instance;
		static CursorNavigationBehavior() {
			DependencyPropertyRegistrator<CursorNavigationBehavior>.New()
				.Register(x => x.ScriptingModel, out ScriptingModelProperty, default(ScriptingModel), (x, e) => x.ScriptingModelChanged(e));
		}
		protected override void OnAttached() {
			base.OnAttached();
			// Kept as an unevaluated query, so behaviors added to the view after attachment are
			// still found when the cursor moves.
			selectionModels = Interaction
				.GetBehaviors(AssociatedObject)
				.OfType<DevExpress.Xpf.CodeView.Editing.EditingBehavior>()
				.Select(x => x.SelectionModel);
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			selectionModels = EmptyArray<ISelectionViewModel>.Instance;
		}
		public ScriptingModel ScriptingModel {
			get { return (ScriptingModel)GetValue(ScriptingModelProperty); }
			set { SetValue(ScriptingModelProperty, value); }
		}
		/// <summary>
		/// Moves the handler from the old model to the new one, so only the current model drives
		/// the cursor.
		/// </summary>
		void ScriptingModelChanged(System.Windows.DependencyPropertyChangedEventArgs e) {
			(e.OldValue as ScriptingModel).Do(x => x.ChangeCursorPosition -= ScriptingModel_ChangeCursorPosition);
			(e.NewValue as ScriptingModel).Do(x => x.ChangeCursorPosition += ScriptingModel_ChangeCursorPosition);
		}
		void ScriptingModel_ChangeCursorPosition(int position) {
			foreach(var selectionModel in selectionModels) {
				selectionModel.CursorPosition = position;
			}
			if(AssociatedObject != null)
				AssociatedObject.Focus();
		}
	}
}
