/*
 * Lets the user pick a text in-place editor by name from a list grouped by category, and closes
 * the popup that hosts the picker once a choice is made. The constructor builds the grouped view,
 * and SelectEditorCommand pushes the chosen name into the nested strategy's value container. When
 * the edit value changes, the strategy calls SetCurrentInplaceEditorName, which keeps the name
 * only if it matches a listed editor. The resulting property change syncs the strategy back and,
 * after a command pick, closes the owning popup.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Markup;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.POCO;
	using DevExpress.Mvvm.UI;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Core.Native;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Editors.Internal;
	using DevExpress.Xpf.Editors.Validation.Native;
	using DevExpress.Xpf.Printing;

	public class InplaceEditorPicker : BaseEdit {
		#region static
		public static readonly DependencyProperty CurrentInplaceEditorNameProperty;
		public static readonly DependencyProperty EditorProperty;
		public static readonly DependencyPropertyKey EditorPropertyKey;
		public static readonly DependencyPropertyKey InplaceEditorItemsSourcePropertyKey;
		public static readonly DependencyProperty InplaceEditorItemsSourceProperty;

		static InplaceEditorPicker() {
			// CurrentInplaceEditorName changes are routed to OnCurrentInplaceEditorNameChanged.
			// Editor is attached with Inherits, so a picker set on an ancestor is returned by
			// GetEditor for its descendants. OverrideDefaultStyleKey gives the control its own
			// default style.
			DependencyPropertyRegistrator<InplaceEditorPicker>.New()
				.RegisterReadOnly(d => d.InplaceEditorItemsSource, out InplaceEditorItemsSourcePropertyKey, out InplaceEditorItemsSourceProperty, null)
				.Register(d => d.CurrentInplaceEditorName, out CurrentInplaceEditorNameProperty, null,
						(d, o, n) => d.OnCurrentInplaceEditorNameChanged(o, n))
				.RegisterAttached((DependencyObject d) => GetEditor(d), out EditorProperty, null, FrameworkPropertyMetadataOptions.Inherits)
				.OverrideDefaultStyleKey();
		}
		public static InplaceEditorPicker GetEditor(DependencyObject d) {
			return (InplaceEditorPicker)d.GetValue(EditorProperty);
		}
		public static void SetEditor(DependencyObject d, InplaceEditorPicker value) {
			d.SetValue(EditorProperty, value);
		}
		#endregion
		/// <summary>
		/// Only SelectInplaceEditor sets this, and nothing resets it. After the first command pick,
		/// every later name change also closes the popup.
		/// </summary>
		bool acceptClose = false;

		public System.ComponentModel.ICollectionView InplaceEditorItemsSource {
			get { return (System.ComponentModel.ICollectionView)GetValue(InplaceEditorItemsSourceProperty); }
			private set { SetValue(InplaceEditorItemsSourcePropertyKey, value); }
		}
		public string CurrentInplaceEditorName {
			get { return (string)GetValue(CurrentInplaceEditorNameProperty); }
			set { SetValue(CurrentInplaceEditorNameProperty, value); }
		}
		private InplaceEditorPickerStrategy EditStrategy { get; set; }
		public ICommand SelectEditorCommand { get; private set; }
		protected PopupBaseEdit OwnerPopupEdit {
			get {
				// Walks layout and visual parents up to the first element whose owner edit is a
				// PopupBaseEdit, then returns that owner. Returns null when the picker sits in no
				// such popup; it is recomputed on each access.
				var popupOwner = LayoutHelper.FindLayoutOrVisualParentObject(this, (DependencyObject element) => BaseEdit.GetOwnerEdit(element) is PopupBaseEdit);
				return popupOwner == null ? null : BaseEdit.GetOwnerEdit(popupOwner) as PopupBaseEdit;
			}
		}

		public InplaceEditorPicker() {
			// ToArray snapshots the editor list. Grouping by the Category property gives the view
			// one group per category value.
			var edits = new CollectionViewSource() { Source = EditingFieldExtensions.Instance.GetTextInplaceEditors().Cast<InplaceEditorInfo>().ToArray() };
			edits.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
			InplaceEditorItemsSource = edits.View;
			SelectEditorCommand = DelegateCommandFactory.Create<string>(SelectInplaceEditor);
		}
		#region overrides
		private void OnCurrentInplaceEditorNameChanged(string oldValue, string newValue) {
			// EditStrategy is the instance stored by CreateEditStrategy, so it must exist before
			// the name is changed.
			EditStrategy.SyncValue(oldValue, newValue);
			if(acceptClose)
				CloseOwnedPopup(true);
		}
		void SetCurrentInplaceEditorName(string newValue) {
			// SingleOrDefault yields null for an unknown name, which clears the property. It
			// throws if two listed editors share the name.
			var inplaceEditorInfo = InplaceEditorItemsSource.Cast<InplaceEditorInfo>().SingleOrDefault(x => x.EditorName == newValue);
			CurrentInplaceEditorName = inplaceEditorInfo == null ? null : inplaceEditorInfo.EditorName;
		}
		protected override EditStrategyBase CreateEditStrategy() {
			// The typed reference is kept so the command handler and the property callback can
			// reach the strategy's own methods.
			EditStrategy = new InplaceEditorPickerStrategy(this);
			return EditStrategy;
		}
		#endregion
		void SelectInplaceEditor(string editorName) {
			// The flag is raised before the value is pushed, so the property callback it triggers
			// already sees it and closes the popup.
			acceptClose = true;
			EditStrategy.OnCurrentInplaceEditorNameChanged(editorName);
		}
		protected internal void CloseOwnedPopup(bool accept) {
			// Focus returns to the owning popup edit before it closes: ClosePopup on accept,
			// CancelPopup otherwise. Without such an owner, only the accept path searches for a
			// plain Popup; a cancel then does nothing.
			if(OwnerPopupEdit != null) {
				OwnerPopupEdit.Focus();
				if(accept) OwnerPopupEdit.ClosePopup(); else OwnerPopupEdit.CancelPopup();
			} else if(accept)
				FindOwnedPopupAndClose();
		}
		void FindOwnedPopupAndClose() {
			// Stops at the nearest Popup ancestor. Bar popups close their whole branch through
			// PopupMenuManager, and other popups just set IsOpen to false. If there is no popup
			// ancestor, nothing happens.
			for(DependencyObject element = this; element != null; element = LayoutHelper.GetParent(element, true))
			{
				var popup = element as Popup;
				if(popup != null)
				{
					if(popup is BarPopupBase)
						PopupMenuManager.ClosePopupBranch((BarPopupBase)popup);
					else
						popup.IsOpen = false;
					break;
				}
			}
		}

		/// <summary>
		/// Bridges the editor's edit value and CurrentInplaceEditorName in both directions.
		/// </summary>
		public class InplaceEditorPickerStrategy : EditStrategyBase {
			protected InplaceEditorPicker Editor {
				get { return (InplaceEditorPicker)base.Editor; }
			}
			public InplaceEditorPickerStrategy(InplaceEditorPicker editor)
				: base(editor) {
			}
			public void OnCurrentInplaceEditorNameChanged(string newValue) {
				ValueContainer.SetEditValue(newValue, UpdateEditorSource.ValueChanging);
			}
			public void SyncValue(string oldValue, string newValue) {
				// Returns without syncing while the strategy reports ShouldLockUpdate.
				if(ShouldLockUpdate) return;
				SyncWithValue(InplaceEditorPicker.CurrentInplaceEditorNameProperty, oldValue, newValue);
			}
			protected override void RegisterUpdateCallbacks() {
				base.RegisterUpdateCallbacks();
				// Both converters pass the value through; the second first casts it with as
				// string.
				PropertyUpdater.Register(InplaceEditorPicker.CurrentInplaceEditorNameProperty,
				baseValue => baseValue,
				baseValue => MayBe.WithString((baseValue as string), x => x));
			}
			public override void RaiseValueChangedEvents(object oldValue, object newValue) {
				base.RaiseValueChangedEvents(oldValue, newValue);
				if(ShouldLockRaiseEvents) return;
			}
			public override void EditValueChanged(object oldValue, object newValue) {
				base.EditValueChanged(oldValue, newValue);
				// Casting to string throws for a non-string edit value. The name is then filtered
				// against the listed editors.
				Editor.SetCurrentInplaceEditorName((string)newValue);
			}
		}
	}
	/// <summary>
	/// Turns an EditValueChangedEventArgs into its new value as a string for event-to-command
	/// bindings. Other argument types or a null new value give an empty string, and a non-string
	/// value throws on the cast. ProvideValue returns the instance itself, so the converter can be
	/// written inline in XAML.
	/// </summary>
	public class SelectionEventArgsToEditorNameConverter : MarkupExtension, IEventArgsConverter {
		public object Convert(object sender, object args) {
			var eventArgs = args as DevExpress.Xpf.Editors.EditValueChangedEventArgs;
			if(eventArgs == null)
				return string.Empty;
			if(eventArgs.NewValue == null)
				return string.Empty;
			return (string)eventArgs.NewValue;
		}

		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
