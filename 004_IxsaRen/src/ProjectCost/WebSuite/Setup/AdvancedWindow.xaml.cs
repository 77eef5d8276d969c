/*
 * Modal dialog bound to the setup view model from its event args. The data context is set on
 * Loaded, outside design mode only, and any failure appears in a message box titled
 * AdvancedWindow.Loaded.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
	/// <summary>
	/// Interaction logic for AdvancedWindow.xaml
	/// </summary>
	internal partial class AdvancedWindow : Window
	{
		private AdvancedWindow(OpenAdvancedWindowEventArgs args)
		{
			InitializeComponent();

			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				Loaded += (s, e) =>
				{
					try
					{
						DataContext = args.SetupViewModel;
					}
					catch (Exception X)
					{
                        MessageBox.Show(this, X.Message, string.Format("{0}.{1}", nameof(AdvancedWindow), nameof(Loaded)));
					}
				};
			}
		}

		public static bool? ShowDialog(Window owner, OpenAdvancedWindowEventArgs args)
		{
			var retval = new AdvancedWindow(args) { Owner = owner };
			return retval.ShowDialog();
		}
	}
}
