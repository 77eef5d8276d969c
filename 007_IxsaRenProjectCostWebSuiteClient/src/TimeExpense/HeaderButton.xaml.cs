/*
 * A XAML user control that shows one date as a clickable day header. Setting Date fills two labels
 * with the abbreviated weekday and the day number, and sets a tooltip. Hovering highlights the
 * layout root. Releasing the left button raises Click and then runs ClickCommand with that Date.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
	public partial class HeaderButton : UserControl
	{
		public HeaderButton()
		{
			InitializeComponent();
		}

		public event RoutedEventHandler Click;

		public static readonly DependencyProperty ClickCommandProperty =
					DependencyProperty.Register("ClickCommand", typeof(DelegateCommand<DateTime>), typeof(HeaderButton), new PropertyMetadata(new PropertyChangedCallback(OnCommandChanged)));

		public DelegateCommand<DateTime> ClickCommand
		{
			get
			{
				return (DelegateCommand<DateTime>)GetValue(ClickCommandProperty);
			}
			set
			{
				SetValue(ClickCommandProperty, value);
			}
		}

		private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		public static readonly DependencyProperty DateProperty =
								DependencyProperty.Register("Date", typeof(DateTime), typeof(HeaderButton), new PropertyMetadata(new PropertyChangedCallback(OnDateChanged)));

		public DateTime Date
		{
			get { return (DateTime)GetValue(DateProperty); }
			set { SetValue(DateProperty, value); }
		}


		/// <summary>
		/// This callback runs on every change of Date, including changes made through bindings. For
		/// example, a Tuesday the 5th gives "Tue" and "5", formatted with the current culture.
		/// </summary>
		private static void OnDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			HeaderButton headerButton = d as HeaderButton;

			if (headerButton != null)
			{
				headerButton.headerLabel1.Text = string.Format("{0:ddd}", headerButton.Date);
				headerButton.headerLabel2.Text = string.Format("{0}", headerButton.Date.Day);

				ToolTipService.SetToolTip(headerButton.layoutRoot, string.Format("Click to open day view for {0:D}", headerButton.Date));
			}
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			layoutRoot.Background = AppResources.LightBlueHeaderSolidColorBrush;

			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			layoutRoot.Background = new SolidColorBrush(Colors.Transparent);

			base.OnMouseLeave(e);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (Click != null)
			{
				Click(this, new RoutedEventArgs());
			}

			// Click has already been raised whether or not the command runs. The command runs only
			// when CanExecute accepts the current Date, and only then is the highlight cleared, so
			// a refused command leaves the hover color in place.
			if (ClickCommand != null && ClickCommand.CanExecute(Date))
			{
				ClickCommand.Execute(Date);
				layoutRoot.Background = new SolidColorBrush(Colors.Transparent);
			}

			base.OnMouseLeftButtonUp(e);
		}
	}
}
