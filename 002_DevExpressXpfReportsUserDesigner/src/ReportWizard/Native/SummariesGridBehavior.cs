/*
 * Adds validation and notification to a grid of column summaries. A new row is checked against
 * AvailableColumns before it is committed, and validation failures are absorbed instead of going
 * through the grid's default handling. Each committed ColumnSummaries row is passed to
 * NewSummariesAddedCommand. Attaching also queues a best fit of the service column on the
 * dispatcher.
 */
using System;
using DevExpress.Xpf.Editors;
using System.Windows.Input;
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Wizards;
using System.Collections.Generic;
using DevExpress.Data.XtraReports.DataProviders;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	public class SummariesGridBehavior : Behavior<TableView> {
		public static readonly DependencyProperty AvailableColumnsProperty;
		public IEnumerable<ColumnInfo> AvailableColumns {
			get { return (IEnumerable<ColumnInfo>)GetValue(AvailableColumnsProperty); }
			set { SetValue(AvailableColumnsProperty, value); }
		}

		public static readonly DependencyProperty NewSummariesAddedCommandProperty;
		public ICommand NewSummariesAddedCommand {
			get { return (ICommand)GetValue(NewSummariesAddedCommandProperty); }
			set { SetValue(NewSummariesAddedCommandProperty, value); }
		}

		static SummariesGridBehavior() {
			DependencyPropertyRegistrator<SummariesGridBehavior>.New()
				.Register(d => d.AvailableColumns, out AvailableColumnsProperty, default(IEnumerable<ColumnInfo>))
				.Register(d => d.NewSummariesAddedCommand, out NewSummariesAddedCommandProperty, default(ICommand));
		}
		protected override void OnAttached() {
			base.OnAttached();
			// Queued rather than run at once, so the best fit happens after the attach call
			// returns and pending dispatcher work is done.
			Dispatcher.BeginInvoke(new Action(() => {
				AssociatedObject.BestFitColumn(AssociatedObject.Columns.GetColumnByName("PART_ServiceColumn"));
			}));
			AssociatedObject.ValidateRow += ValidateRow;
			AssociatedObject.InvalidRowException += AssociatedObject_InvalidRowException;
			AssociatedObject.RowUpdated += AssociatedObject_RowUpdated;
		}

		void AssociatedObject_InvalidRowException(object sender, InvalidRowExceptionEventArgs e) {
			// Marking the exception handled with NoAction keeps the grid from taking its own
			// action on an invalid row.
			e.Handled = true;
			e.ExceptionMode = ExceptionMode.NoAction;
		}

		void AssociatedObject_RowUpdated(object sender, RowEventArgs e) {
			var summaries = e.Row as ColumnSummaries;
			// Rows that are not ColumnSummaries are ignored, so the command runs only for summary
			// rows.
			summaries.Do(x => NewSummariesAddedCommand.Execute(summaries));
		}

		void ValidateRow(object sender, GridRowValidationEventArgs e) {
			// Only the new-item row is checked here; edits to existing rows skip this check.
			if(e.RowHandle == DataControlBase.NewItemRowHandle) {
				e.Handled = true;
				var summaries = e.Row as ColumnSummaries;
				if(summaries == null) {
					e.IsValid = false;
					return;
				}
				// The column needs a non-empty name that matches an entry in AvailableColumns by
				// Name. For example, a row naming a column that is not in the list is rejected
				// with an error.
				if(string.IsNullOrEmpty(summaries.Column.Name) || !AvailableColumns.Any(x => x.Name == summaries.Column.Name)) {
					e.IsValid = false;
					e.SetError("Wrong column name.");
				}
			}
		}
	}
}
