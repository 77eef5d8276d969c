/*
 * Lets a double-click on a compiler error row in a grid control move the attached script view to
 * that error through a bindable command. Setting ErrorsGridControl moves the double-click handler
 * from the old grid to the new one. Attaching collects the selection models of EditingBehaviors on
 * the same view. Each double-click packs them with the view's text and the clicked error into a
 * MoveToErrorCommandParameter, and the view takes focus only if the command ran.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.CodeView.Editing;
using DevExpress.Xpf.CodeView.Selection;
using DevExpress.Xpf.CodeView.View;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ErrorsNavigationBehavior : Behavior<ScrollableView> {
		public static readonly DependencyProperty ErrorsGridControlProperty;
		public static readonly DependencyProperty MoveToErrorCommandProperty;
		static ErrorsNavigationBehavior() {
			DependencyPropertyRegistrator<ErrorsNavigationBehavior>.New()
				.Register(x => x.ErrorsGridControl, out ErrorsGridControlProperty, null, (x, e) => x.ErrorsGridControlChanged(e))
				.Register(x => x.MoveToErrorCommand, out MoveToErrorCommandProperty, null);
		}
		public GridControl ErrorsGridControl {
			get { return (GridControl)GetValue(ErrorsGridControlProperty); }
			set { SetValue(ErrorsGridControlProperty, value); }
		}
		public ICommand MoveToErrorCommand {
			get { return (ICommand)GetValue(MoveToErrorCommandProperty); }
			set { SetValue(MoveToErrorCommandProperty, value); }
		}
		protected override void OnAttached() {
			base.OnAttached();
			// The LINQ query is deferred, so it reads the behaviors collection whenever it is
			// enumerated, not once here.
			selectionModels = Interaction.GetBehaviors(AssociatedObject).OfType<EditingBehavior>().Select(x => x.SelectionModel);
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			selectionModels = EmptyArray<ISelectionViewModel>.Instance;
		}
		/// <summary>
		/// Unhooking the old grid keeps a replaced grid from still triggering navigation.
		/// </summary>
		void ErrorsGridControlChanged(DependencyPropertyChangedEventArgs e) {
			(e.OldValue as GridControl).Do(x => x.MouseDoubleClick -= ErrorsGridControl_MouseDoubleClick);
			(e.NewValue as GridControl).Do(x => x.MouseDoubleClick += ErrorsGridControl_MouseDoubleClick);
		}
		void ErrorsGridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
			IEventArgsConverter eventArgsConverter = new EventArgsToDataRowConverter();
			// A click that doesn't resolve to a CompilerError row does nothing.
			CompilerError error = eventArgsConverter.Convert(sender, e) as CompilerError;
			if(error == null)
				return;
			string scripts = (string)AssociatedObject.Content;
			if(ExecuteCommand(MoveToErrorCommand, new MoveToErrorCommandParameter(selectionModels, scripts, error)))
				AssociatedObject.Focus();
		}
		bool ExecuteCommand(ICommand command, object parameter) {
			if(command == null || !command.CanExecute(parameter))
				return false;
			command.Execute(parameter);
			return true;
		}
		/// <summary>
		/// Starts as, and returns to, an empty array so the field is never null.
		/// </summary>
		IEnumerable<ISelectionViewModel> selectionModels = EmptyArray<ISelectionViewModel>.Instance;
	}
}
