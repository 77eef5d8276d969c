/*
 * View model behind the report script editor. Refresh lists the scriptable components in the
 * designer container. Selecting a component fills its sorted event list. Selecting an event makes
 * sure a handler method exists in the shared script text, binds that method to the event, and asks
 * the view to move the cursor to it through ChangeCursorPosition. The script change and the
 * binding change run as one transaction, through either a supplied properties provider or the undo
 * manager. Validate compiles the report scripts into Errors and HighlightedErrors, and any change
 * to the script text clears the highlights.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm;
	using DevExpress.Utils;
	using DevExpress.Xpf.CodeView.Selection;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.XtraPrinting.Native;
	using DevExpress.XtraReports;
	using DevExpress.XtraReports.UI;
	using DevExpress.Mvvm.Native;
	public class ScriptingModel : BindableBase {
		readonly MethodsParsingService methodsParsingService;
		readonly IDesignerHost designerHost;
		readonly UndoManager undoManager;
		readonly IDiagramItem rootDiagramItem;
		/// <summary>
		/// Maps a component to its diagram item. The item's finder is what the transaction
		/// delegates use to reach the component later.
		/// </summary>
		readonly Func<IComponent, DiagramItem> itemFactory;
		/// <summary>
		/// Shared holder of the current script text. This model reads and replaces it, and it
		/// subscribes to its changes.
		/// </summary>
		readonly Observable<ScriptContent> scriptContentObservable;
		public ScriptingModel(IDesignerHost designerHost, UndoManager undoManager, IDiagramItem rootDiagramItem, Func<IComponent, DiagramItem> itemFactory, Observable<ScriptContent> scriptContentObservable) : this(designerHost, undoManager, rootDiagramItem, itemFactory, scriptContentObservable, new MethodsParsingService()) {
		}
		public ScriptingModel(IDesignerHost designerHost, UndoManager undoManager, IDiagramItem rootDiagramItem, Func<IComponent, DiagramItem> itemFactory, Observable<ScriptContent> scriptContentObservable, MethodsParsingService methodsParsingService) {
			Guard.ArgumentNotNull(designerHost, "designerHost");
			Guard.ArgumentNotNull(undoManager, "undoManager");
			Guard.ArgumentNotNull(rootDiagramItem, "rootDiagramItem");
			Guard.ArgumentNotNull(itemFactory, "itemFactory");
			Guard.ArgumentNotNull(scriptContentObservable, "scriptContentObservable");
			Guard.ArgumentNotNull(methodsParsingService, "methodsParsingService");
			this.designerHost = designerHost;
			this.undoManager = undoManager;
			this.rootDiagramItem = rootDiagramItem;
			this.itemFactory = itemFactory;
			this.scriptContentObservable = scriptContentObservable;
			this.methodsParsingService = methodsParsingService;
			ComponentModels = new ObservableCollection<ScriptingComponentModel>();
			SelectedComponentEventModels = new ObservableCollection<ScriptingEventModel>();
			ValidateCommand = new DelegateCommand(Validate);
			Errors = new ObservableCollection<CompilerError>();
			MoveToErrorCommand = new DelegateCommand<MoveToErrorCommandParameter>(MoveToError);
			// An edit of the script text makes the old error positions stale, so the highlights
			// are cleared. Errors itself stays until the next validation.
			scriptContentObservable.ValueChanged += () => {
				HighlightedErrors = new DevExpress.XtraPrinting.Native.TextPosition[0];
			};
			// The command is disabled for a null argument, so AddMethod can read the argument's
			// members directly.
			AddMethodCommand = new DelegateCommand<AddMethodCommandArgument>(AddMethod, x => x != null);
		}
		public ObservableCollection<ScriptingComponentModel> ComponentModels { get; private set; }
		ScriptingComponentModel selectedComponentModel;
		public ScriptingComponentModel SelectedComponentModel {
			get { return selectedComponentModel; }
			set {
				selectedComponentModel = value;
				// The event list is rebuilt before the event selection is reset. Resetting it to
				// null triggers no content update, because that update needs both a component and
				// an event.
				PopulateSelectedComponentEvents();
				SelectedComponentEventModel = null;
				RaisePropertyChanged(() => SelectedComponentModel);
			}
		}
		public ObservableCollection<ScriptingEventModel> SelectedComponentEventModels { get; private set; }
		ScriptingEventModel selectedComponentEventModel;
		public ScriptingEventModel SelectedComponentEventModel {
			get { return selectedComponentEventModel; }
			set {
				selectedComponentEventModel = value;
				RaisePropertyChanged(() => SelectedComponentEventModel);
				UpdateContentAndMoveCursorPosition();
			}
		}
		public ICommand ValidateCommand { get; private set; }
		public ObservableCollection<CompilerError> Errors { get; private set; }
		DevExpress.XtraPrinting.Native.TextPosition[] highlightedErrors;
		public DevExpress.XtraPrinting.Native.TextPosition[] HighlightedErrors {
			get {
				return highlightedErrors;
			}
			set {
				// Skips the notification when both the old and the new value are null or empty.
				// That way, clearing highlights that are already clear on every script edit raises
				// nothing.
				if(IsNullOrEmpty(highlightedErrors) && IsNullOrEmpty(value))
					return;
				highlightedErrors = value;
				RaisePropertyChanged(() => HighlightedErrors);
			}
		}
		public ICommand MoveToErrorCommand { get; private set; }
		public void Refresh(IScriptable selectedComponent) {
			// Only container components that implement IScriptable are listed.
			var refreshedComponentModels = designerHost.Container.Components.Cast<IComponent>().OfType<IScriptable>().Select(x => new ScriptingComponentModel(x));
			Repopulate(ComponentModels, refreshedComponentModels);
			// Matches by reference and selects nothing if the component is absent. The assignment
			// goes through the setter, so the events are repopulated.
			SelectedComponentModel = ComponentModels.FirstOrDefault(x => x.Scriptable == selectedComponent);
		}
		public ICommand AddMethodCommand { get; private set; }
		public void AddMethod(AddMethodCommandArgument arg) {
			var multiModel = arg.MultiModel;
			// forceCreateNew is true, so a fresh method name is generated even when the event
			// already has a handler bound.
			UpdateContentAndMoveCursorPosition(arg.ScriptableComponent, arg.EventName, multiModel.With(x => ((IMultiModel)x).PropertiesProvider), true);
			// An empty property name notifies listeners that all properties of the multi-model
			// changed.
			multiModel.Do(x => x.RaisePropertyChanged(""));
			// The editor is shown only when the root diagram's document selector is a
			// ReportDesignerDocumentSelector. Otherwise the chain stops silently.
			rootDiagramItem
				.With(x => x.GetRootDiagram() as DependencyObject)
				.With(x => ReportDesigner.GetDocumentSelector(x) as ReportDesignerDocumentSelector)
				.Do(x => x.ScriptEditorIsShown = true);
		}
		public string[] GetCompatibleMethodsNames(IScriptable scriptableComponent, string eventName) {
			return methodsParsingService.GetCompatibleMethodsNames(scriptContentObservable.Value, scriptableComponent, eventName);
		}
		void Validate() {
			// The designer root must be an XtraReport. While the report is loading or has no
			// script source, only Errors is cleared, and the highlights keep their value.
			var report = (XtraReport)designerHost.RootComponent;
			if(report.ReportIsLoading || string.IsNullOrEmpty(report.ScriptsSource)) {
				Errors.Clear();
				return;
			}
			var errors = report.ValidateScripts();
			Repopulate(Errors, errors.Cast<CompilerError>());
			HighlightedErrors = GenerateHighlightedErrors(Errors);
		}
		void PopulateSelectedComponentEvents() {
			// With no selected component, or a null Scripts, the event list is emptied.
			var scripts = SelectedComponentModel.With(x => x.Scriptable).With(x => x.Scripts);
			if(scripts == null) {
				SelectedComponentEventModels.Clear();
				return;
			}
			var refreshedEventModels = scripts.EnumerateScriptsProperties(x => CreateScriptingEventModel(x, scripts)).ToList();
			// Uses string.CompareTo, so the order follows the current culture's comparison of
			// display names.
			refreshedEventModels.Sort((x1, x2) => {
				return x1.DisplayName.CompareTo(x2.DisplayName);
			});
			Repopulate(SelectedComponentEventModels, refreshedEventModels);
		}
		void UpdateContentAndMoveCursorPosition() {
			if(SelectedComponentModel != null && SelectedComponentEventModel != null) {
				UpdateContentAndMoveCursorPosition(SelectedComponentModel.Scriptable, SelectedComponentEventModel.EventName, null);
			}
		}
		void UpdateContentAndMoveCursorPosition(IScriptable scriptableComponent, string eventName, IPropertiesProvider propertiesProvider = null, bool forceCreateNew = false) {
			var scripts = scriptableComponent.Scripts;
			// A forced call derives a fresh name from the event's default value. Otherwise the
			// bound method name is used, or the default if none is bound.
			var methodName = forceCreateNew ? GenerateNewMethodName(scripts.GetDefaultPropertyValue(eventName)) : scripts.GetProcNameOrDefault(eventName);
			SafeAppendContentAndMoveCursorPosition(scriptableComponent, eventName, methodName, propertiesProvider);
		}
		/// <summary>
		/// Appends _1, _2 and so on to the original name until the parser no longer finds it. For
		/// example, if M and M_1 already exist, the result is M_2. Suffixes are never chained.
		/// </summary>
		string GenerateNewMethodName(string originalMethodName) {
			var scriptContent = scriptContentObservable.Value;
			var methodName = originalMethodName;
			int counter = 1;
			while(methodsParsingService.ContainsMethod(scriptContent, methodName)) {
				methodName = originalMethodName + "_" + counter;
				counter++;
			}
			return methodName;
		}
		void SafeAppendContentAndMoveCursorPosition(IScriptable scriptableComponent, string eventName, string methodName, IPropertiesProvider propertiesProvider = null) {
			var scripts = scriptableComponent.Scripts;
			// Read once before the transaction. The existence check and the leading-newline choice
			// both use this snapshot.
			var scriptContent = scriptContentObservable.Value;
			var diagramItemFinder = GetXRControlDiagramFinder(scriptableComponent);
			DoInTransaction(transaction => {
				// A method that already exists is reused, so only the event binding changes.
				// Otherwise the generated default handler is appended, preceded by a newline
				// unless the script was empty.
				if(!methodsParsingService.ContainsMethod(scriptContent, methodName)) {
					var headerNewLine = string.IsNullOrEmpty(scriptContent.Script) ? "" : Environment.NewLine;
					var methodScript = scripts.GenerateDefaultEventScript(eventName, methodName);
					var newScriptContent = scriptContentObservable.Value.NewAppendScript(headerNewLine + methodScript);
					var finder = rootDiagramItem.GetFinder();					
					// Execute receives the new value plus an apply delegate and a revert delegate.
					// Each update helper returns the value it replaced.
					transaction.Execute(newScriptContent,
						newValue => UpdateScriptContent(scriptContentObservable, newValue),
						oldValue => UpdateScriptContent(scriptContentObservable, oldValue));
				}
				// The binding is written to whatever item the finder locates at the moment the
				// delegate runs.
				transaction.Execute(methodName,
					newValue => UpdateComponent(diagramItemFinder, eventName, newValue),
					oldValue => UpdateComponent(diagramItemFinder, eventName, oldValue));
			}, propertiesProvider);
			// Runs after the transaction, so the method's line is looked up in the current script
			// text.
			UpdateCursorPosition(methodName);
		}
		void DoInTransaction(Action<ITransaction> action, IPropertiesProvider propertiesProvider = null) {
			if(propertiesProvider != null)
				propertiesProvider.ExecuteTransactionAction(action);
			else
				undoManager.Execute(action, true);
		}
		/// <summary>
		/// The item factory takes an IComponent, so any other scriptable object is rejected with
		/// ArgumentException.
		/// </summary>
		DiagramItemFinder GetXRControlDiagramFinder(IScriptable scriptableComponent) {
			var icomponent = scriptableComponent as IComponent;
			if(icomponent == null)
				throw new ArgumentException("Parameter should implement IComponent interface", "scriptableComponent");
			var diagram = itemFactory(icomponent);
			var finder = diagram.GetFinder();
			return finder;
		}
		/// <summary>
		/// Requires the found item to be an IXRDiagramItem whose XRObject is IScriptable. The
		/// current method name is read by the property's Name, and the new name is written by its
		/// DisplayName. The old name is returned for the reverse step.
		/// </summary>
		static string UpdateComponent(DiagramItemFinder diagramItemFinder, string propertyName, string value) {
			var item = ((IXRDiagramItem)diagramItemFinder.FindItem());
			var scriptable = ((IScriptable)item.XRObject);
			var scripts = scriptable.Scripts;
			var property = TypeDescriptor.GetProperties(scripts)[propertyName];
			var oldValue = (string)property.GetValue(scripts);
			scripts.SetPropertyValue(property.DisplayName, value);
			return oldValue;
		}
		static ScriptContent UpdateScriptContent(Observable<ScriptContent> scriptContentObservable, ScriptContent scriptContent) {
			var oldValue = scriptContentObservable.Value;
			scriptContentObservable.Value = scriptContent;
			return oldValue;
		}
		void UpdateCursorPosition(string methodName) {
			var scriptContent = scriptContentObservable.Value;
			var methodLine = methodsParsingService.GetMethodLine(scriptContent, methodName);
			// Column 0 of the method's line is converted into a character offset within the script
			// text.
			var lastLineTextPosition = new DevExpress.XtraPrinting.Native.TextPosition(methodLine, 0);
			var cursorPosition = CodeViewPositionCalculator.CalculatePosition(scriptContent.Script, lastLineTextPosition);
			RaiseChangeCursorPosition(cursorPosition);
		}
		public event Action<int> ChangeCursorPosition;
		void RaiseChangeCursorPosition(int position) {
			// Nothing happens when no handler is subscribed.
			ChangeCursorPosition.Do(x => x(position));
		}
		static void MoveToError(MoveToErrorCommandParameter parameter) {
			var position = CodeViewPositionCalculator.CalculatePosition(parameter.ScriptsContent, DevExpress.XtraPrinting.Native.TextPosition.Create(parameter.CompilerError));
			// Every supplied selection model gets the same cursor offset.
			foreach(var selectionModel in parameter.SelectionModels) {
				selectionModel.CursorPosition = position;
			}
		}
		static ScriptingEventModel CreateScriptingEventModel(PropertyDescriptor property, XRScriptsBase scripts) {
			// DisplayName is shown in the list, while Name is the key used for lookup and binding.
			return new ScriptingEventModel(property.DisplayName, property.Name, scripts.GetDefaultSuffix(property.Name));
		}
		/// <summary>
		/// Clears and refills the same instance, so bound views keep their collection. Each step
		/// raises its own change notification.
		/// </summary>
		static void Repopulate<T>(ObservableCollection<T> collection, IEnumerable<T> items) {
			collection.Clear();
			foreach(var item in items) {
				collection.Add(item);
			}
		}
		static DevExpress.XtraPrinting.Native.TextPosition[] GenerateHighlightedErrors(ObservableCollection<CompilerError> errors) {
			// Distinct merges errors that fall on the same position. Two errors at one spot give a
			// single highlight.
			return errors.Select(DevExpress.XtraPrinting.Native.TextPosition.Create).Distinct().ToArray();
		}
		static bool IsNullOrEmpty<T>(T[] array) {
			return array == null || array.Length == 0;
		}
	}
}
