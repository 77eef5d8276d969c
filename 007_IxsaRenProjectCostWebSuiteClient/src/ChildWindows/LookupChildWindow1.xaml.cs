/*
 * Shows LookupItems in a grid and returns a selection through DialogResult. Opening the window and
 * receiving the data can happen in either order. The flags isOpened and dataRetrieved let
 * whichever comes second bind the grid and clear the busy indicator. A row is chosen with the
 * Select button, a double-click or Enter. On close, focus goes back to the control that had it
 * when the window was created.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    public partial class LookupChildWindow1 : ChildWindow
    {
        bool isOpened;
        bool dataRetrieved;
        Control lastFocusedControl;

        public LookupChildWindow1()
        {
            InitializeComponent();
            LookupItems = new ObservableCollection<LookupItem>();
            // Captured in the constructor, before the window takes focus, so the close handler can
            // return focus to the caller's control.
            lastFocusedControl = FocusManager.GetFocusedElement() as Control;
            this.Closed += new System.EventHandler(LookupWindow1_Closed);
        }

        public ObservableCollection<LookupItem> LookupItems { get; private set; }

        bool IsBusy
        {
            get { return BusyIndicator.IsBusy; }
            // Turning busy on disables Select, but turning it off does not enable it. Select is
            // enabled again only by a grid selection change.
            set
            {
                BusyIndicator.IsBusy = value;
                if (value) { SelectButton.IsEnabled = false; }
            }
        }

        protected override void OnOpened()
        {
            base.OnOpened();

            isOpened = true;

            // If data already arrived, bind now; otherwise show the busy text until DataRetrieved
            // binds the grid.
            if (dataRetrieved) { LookupDataGrid.ItemsSource = LookupItems; }
            else
            {
                this.IsBusy = true;
                BusyIndicator.BusyContent = string.Format("Retrieving {0}", Title);
            }
        }

        void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        void DataRetrieved()
        {
            dataRetrieved = true;

            // If data arrives before OnOpened, only the flag is set, and OnOpened does the
            // binding.
            if (isOpened)
            {
                LookupDataGrid.ItemsSource = LookupItems;
                this.IsBusy = false;
            }
        }

        void LookupDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectButton.IsEnabled = LookupDataGrid.SelectedItem != null;
        }

        void LookupWindow1_Closed(object sender, System.EventArgs e)
        {
            if (lastFocusedControl != null)
            {
                lastFocusedControl.Focus();
                this.Closed -= new System.EventHandler(LookupWindow1_Closed);
            }
        }

        void Row_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount 2 marks a double-click, which acts like pressing Select.
            if (e.ClickCount == 2) { SelectButton_Click(null, null); }
        }

        void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (LookupDataGrid.SelectedItem != null) { this.DialogResult = true; }
            else { MessageWindow.Show("Please select a line", "Warning", Images.Warning); }
        }

        void LookupDataGrid_PreKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Marking the key handled stops the grid from acting on Enter itself, so Enter
                // only runs the selection.
                e.Handled = true;
                SelectButton_Click(null, null);
            }
        }
    }
}
