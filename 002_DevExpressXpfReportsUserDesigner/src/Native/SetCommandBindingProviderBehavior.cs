/*
 * On attach, copies the CommandBindingProvider of the ScrollableView's model into the
 * ScriptsCommandBindingProvider dependency property, so XAML can bind to it. The copy happens only
 * once, so a provider replaced later on the model is not reflected.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Linq.Expressions;
	using System.Windows;
	using DevExpress.Xpf.CodeView.View;
	using DevExpress.Xpf.CodeView.ViewModel;
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Mvvm.UI.Native;

	public class SetCommandBindingProviderBehavior : Behavior<ScrollableView> {
		public static readonly DependencyProperty ScriptsCommandBindingProviderProperty;

		static SetCommandBindingProviderBehavior() {
			DependencyPropertyRegistrator<SetCommandBindingProviderBehavior>.New()
				.Register(
					d => d.ScriptsCommandBindingProvider, out ScriptsCommandBindingProviderProperty, 
					null
				);
		}

		protected override void OnAttached() {
			base.OnAttached();
			// The explicit cast throws InvalidCastException if the model's provider is of a
			// different type.
			ScriptsCommandBindingProvider = (CommandBindingProvider)AssociatedObject.Model.CommandBindingProvider;
		}

		public CommandBindingProvider ScriptsCommandBindingProvider {
			get { return (CommandBindingProvider)GetValue(ScriptsCommandBindingProviderProperty); }
			set { SetValue(ScriptsCommandBindingProviderProperty, value); }
		}
	}
}
