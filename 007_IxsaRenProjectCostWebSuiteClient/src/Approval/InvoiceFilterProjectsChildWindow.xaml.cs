/*
 * Shows a window for picking which projects the caller's filter includes. Its controls are bound
 * to the given ProjectFilter. Clicking a row flips that project's Include flag. Both buttons run
 * the caller's callback and then close the window, and Clear first sets HeaderIsChecked to true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
	public partial class InvoiceFilterProjectsChildWindow : ChildWindow
	{
		private Action callback;
		private ProjectFilter projectFilter;


		/// <summary>
		/// The constructor is private, so windows are only created through FilterProjects.
		/// </summary>
		private InvoiceFilterProjectsChildWindow()
		{
			InitializeComponent();

			// The handler is attached when a row loads and removed when it unloads, so a reused
			// row never toggles twice per click.
			this.projectsDataGrid.LoadingRow += (s, e) => e.Row.MouseLeftButtonUp += Row_MouseLeftButtonUp;
			this.projectsDataGrid.UnloadingRow += (s, e) => e.Row.MouseLeftButtonUp -= Row_MouseLeftButtonUp;
			this.clearFilterButton.Click += ClearFilterButton_Click;
			this.okButton.Click += OKButton_Click;
		}

		public static void FilterProjects(ProjectFilter projectFilter, Action filterProjectsCallback)
		{
			InvoiceFilterProjectsChildWindow window = new InvoiceFilterProjectsChildWindow();
			window.callback = filterProjectsCallback;
			window.projectFilter = projectFilter;
			window.layoutRoot.DataContext = projectFilter;

			// Show returns at once, so the caller learns the outcome only through the callback.
			window.Show();
		}

		private void ClearFilterButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.projectFilter != null)
			{
				this.projectFilter.HeaderIsChecked = true;
			}
			this.callback?.Invoke();
			this.DialogResult = true;
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			this.callback?.Invoke();
			this.DialogResult = true;
		}

		private void Row_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A row whose DataContext is not a CustomerProject is ignored.
			CustomerProject customerProject = ((DataGridRow)sender).DataContext as CustomerProject;
			if (customerProject != null)
			{
				customerProject.Include = !customerProject.Include;
			}
		}
	}

}
