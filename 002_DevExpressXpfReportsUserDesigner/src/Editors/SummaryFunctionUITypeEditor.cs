/*
 * Edits a chart series' summary function string as a function name plus a list of argument
 * strings. Each change of EditValue builds a new SummaryFunctionParser, and changes to EditValue,
 * Series or ReportModel run InitializeEditor. That method resolves the function's display name,
 * offers the field-list node for the series' data member, and rebuilds Arguments from the parser.
 * The parser's argument list and the Arguments collection are kept in step by position, so adding,
 * removing or filling an argument changes both at the same index. Save writes the parser's rebuilt
 * string back to EditValue, which starts the cycle again.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class SummaryFunctionUITypeEditor : Control {
		public static readonly DependencyProperty EditValueProperty;
		public static readonly DependencyProperty SeriesProperty;
		public static readonly DependencyProperty NodesProperty;
		public static readonly DependencyProperty ReportModelProperty;
		public static readonly DependencyProperty ArgumentsProperty;
		public static readonly DependencyProperty SelectedArgumentProperty;
		public static readonly DependencyProperty SelectedSummaryFunctionProperty;
		public static readonly DependencyProperty SelectedFieldListNodeProperty;
		/// <summary>
		/// Replaced on every EditValue change; holds the function name and the argument strings
		/// that Arguments mirrors one-to-one.
		/// </summary>
		private SummaryFunctionParser parser;
		private readonly ICommand saveCommand;
		private readonly ICommand addArgumentCommand;
		private readonly ICommand removeArgumentCommand;
		static SummaryFunctionUITypeEditor() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<SummaryFunctionUITypeEditor>.New()
				.Register(d => d.EditValue, out EditValueProperty, (string)null, d => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.Register(d => d.Series, out SeriesProperty, (SeriesBase)null, d => d.InitializeEditor())
				.Register(d => d.Nodes, out NodesProperty, (IEnumerable<FieldListNodeBase>)null)
				.Register(d => d.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null, d => d.InitializeEditor())
				.Register(d => d.Arguments, out ArgumentsProperty, (ObservableCollection<SummaryFunctionArgumentViewModel>)null)
				.Register(d => d.SelectedArgument, out SelectedArgumentProperty, (SummaryFunctionArgumentViewModel)null)
				.Register(d => d.SelectedSummaryFunction, out SelectedSummaryFunctionProperty, (string)null, d => d.OnSelectedSummaryFunctionChanged())
				.Register(d => d.SelectedFieldListNode, out SelectedFieldListNodeProperty, (FieldListNodeBase)null, d => d.OnSelectedFieldListNodeChanged());
			dependencyPropertyRegistrator.OverrideDefaultStyleKey();
		}
		public ICommand SaveCommand { get { return saveCommand; } }
		public ICommand AddArgumentCommand { get { return addArgumentCommand; } }
		public ICommand RemoveArgumentCommand { get { return removeArgumentCommand; } }
		public SummaryFunctionUITypeEditor() {
			saveCommand = DelegateCommandFactory.Create(Save, CanSave);
			addArgumentCommand = DelegateCommandFactory.Create(AddArgument);
			// Remove is enabled only while an argument is selected.
			removeArgumentCommand = DelegateCommandFactory.Create(RemoveArgument, () => SelectedArgument != null);
		}
		/// <summary>
		/// The parser gets its new argument first so both lists grow at the same index; the new
		/// entry is empty, which keeps Save disabled until a field is picked for it.
		/// </summary>
		void AddArgument() {
			parser.AddNewArgument();
			Arguments.Add(SummaryFunctionArgumentViewModel.Create("Argument", String.Empty));
			SelectedArgument = Arguments.Last();
		}
		void RemoveArgument() {
			// The index is read before removal, because after Arguments.Remove the selected item
			// would no longer be found; with [A, B, C] and B selected, index 1 leaves the parser,
			// B leaves Arguments and A becomes selected.
			parser.RemoveArgument(Arguments.IndexOf(SelectedArgument));
			Arguments.Remove(SelectedArgument);
			SelectedArgument = Arguments.FirstOrDefault();
		}
		/// <summary>
		/// Picking a field writes its data member into the selected argument, both in the parser
		/// and in the view model at the same index.
		/// </summary>
		void OnSelectedFieldListNodeChanged() {
			if(SelectedArgument == null || SelectedFieldListNode == null)
				return;
			// A list node yields an empty argument, which makes CanSave false.
			string argument = SelectedFieldListNode.IsListNode() ? String.Empty : GetDataMember();
			parser.Arguments[Arguments.IndexOf(SelectedArgument)] = argument;
			SelectedArgument.Argument = argument;
		}
		void InitializeEditor() {
			// All three inputs can arrive in any order, and each one's change callback calls this
			// method, so the work runs once the last of them is set.
			if (EditValue != null && ReportModel != null && Series != null) {
				var summaryFunction = CommonUtils.GetSummaryFunctions(((IOwnedElement)Series).ChartContainer.Chart).FirstOrDefault(x => x.Name == parser.FunctionName);
				// Falls back to the raw parsed name when the chart knows no function by that name;
				// if the value changes, OnSelectedSummaryFunctionChanged also rebuilds the
				// arguments.
				SelectedSummaryFunction = summaryFunction
					.With(x => x.DisplayName) ?? parser.FunctionName;
				var dataSource = SeriesDataBindingUtils.GetDataSource(Series);
				var node = GroupSortUtils.FindDataMemberNode(ReportModel, dataSource, SeriesDataBindingUtils.GetDataMember(Series) ?? string.Empty, true);
				// If no node is found, Nodes keeps its previous value.
				if (node != null)
					Nodes = node.Yield();
				UpdateArguments();
			}
		}
		void OnSelectedSummaryFunctionChanged() {
			// Clears the picked field when no function is chosen or the localized Count name is
			// chosen.
			if (SelectedSummaryFunction == null || SelectedSummaryFunction == ReportDesignerLocalizer.GetString(ReportDesignerStringId.FunctionNameCount))
				SelectedFieldListNode = null;
			UpdateArguments();
		}
		void OnEditValueChanged() {
			parser = new SummaryFunctionParser(EditValue);
			InitializeEditor();
		}
		void UpdateArguments() {
			if (Series != null) {
				var functions = CommonUtils.GetSummaryFunctions(((IOwnedElement)Series).ChartContainer.Chart);
				// Converts the display name back to the internal name, with an empty name when
				// nothing is selected, so the parser can change its function before the arguments
				// are read.
				parser.UpdateFunctionName(SelectedSummaryFunction == null ? String.Empty : GetFunctionByDisplayName(SelectedSummaryFunction, functions), functions);
				var arguments = new List<SummaryFunctionArgumentViewModel>();
				for (int i = 0; i < parser.Arguments.Count(); i++)
					arguments.Add(SummaryFunctionArgumentViewModel.Create("Argument", parser.Arguments[i]));
				// A new collection replaces the old one rather than being edited, so the selection
				// is reset to the first argument or to null when there are none.
				Arguments = new ObservableCollection<SummaryFunctionArgumentViewModel>(arguments);
				SelectedArgument = Arguments.FirstOrDefault();
			}
		}
		string GetFunctionByDisplayName(string displayName, SummaryFunctionsStorage functions) {
			// An unknown display name is returned unchanged as the function name.
			return functions.FirstOrDefault(x => x.DisplayName == displayName).With(y => y.Name) ?? displayName;
		}
		bool CanSave() {
			// True when there is no collection or it is empty; otherwise every argument must have
			// text.
			return Arguments != null ? Arguments.All(x => !String.IsNullOrEmpty(x.Argument)) : true;
		}
		void Save() {
			// This changes EditValue, so OnEditValueChanged re-parses the saved string and
			// rebuilds the editor from it.
			this.SetCurrentValue(EditValueProperty, parser.GetSummaryFunction());
		}
		/// <summary>
		/// Makes the field path relative to the series' data member: with data member "Orders",
		/// "Orders.Amount" becomes "Amount", while "OrdersTotal" and "Customers.Name" stay
		/// unchanged because the prefix must end in a dot.
		/// </summary>
		string GetDataMember() {
			string valueMember = SelectedFieldListNode.DataMember;
			string dataMember = SeriesDataBindingUtils.GetDataMember(Series);
			if (!string.IsNullOrEmpty(dataMember) && valueMember.StartsWith(dataMember + ".")) {
				valueMember = valueMember.Substring(dataMember.Length + 1);
			}
			return valueMember;
		}
		#region Dependency properties
		public string EditValue {
			get { return (string)GetValue(EditValueProperty); }
			set { SetValue(EditValueProperty, value); }
		}
		public SeriesBase Series {
			get { return (SeriesBase)GetValue(SeriesProperty); }
			set { SetValue(SeriesProperty, value); }
		}
		public IEnumerable<FieldListNodeBase> Nodes {
			get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
			set { SetValue(NodesProperty, value); }
		}
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
		public ObservableCollection<SummaryFunctionArgumentViewModel> Arguments {
			get { return (ObservableCollection<SummaryFunctionArgumentViewModel>)GetValue(ArgumentsProperty); }
			set { SetValue(ArgumentsProperty, value); }
		}
		public SummaryFunctionArgumentViewModel SelectedArgument {
			get { return (SummaryFunctionArgumentViewModel)GetValue(SelectedArgumentProperty); }
			set { SetValue(SelectedArgumentProperty, value); }
		}
		public string SelectedSummaryFunction {
			get { return (string)GetValue(SelectedSummaryFunctionProperty); }
			set { SetValue(SelectedSummaryFunctionProperty, value); }
		}
		public FieldListNodeBase SelectedFieldListNode {
			get { return (FieldListNodeBase)GetValue(SelectedFieldListNodeProperty); }
			set { SetValue(SelectedFieldListNodeProperty, value); }
		}
		#endregion
	}
}
