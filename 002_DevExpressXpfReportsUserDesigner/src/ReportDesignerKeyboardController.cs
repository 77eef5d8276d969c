/*
 * Maps key presses to designer commands. A hotkey is registered as a key, optional modifiers, a
 * command factory and a parameter. ProcessKeyDown turns each key-down into a hotkey, looks up its
 * entry, and runs the command only if it belongs to the given scope and can execute. Registrations
 * live in one dictionary, so registering the same key and modifiers again replaces the earlier
 * entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
	internal class ReportDesignerKeyboardController {
		readonly ICommandScopeAnalyzer commandScopeAnalyzer;
		readonly Dictionary<HotKey, CommandInfo> hotKeys = new Dictionary<HotKey, CommandInfo>();

		public ReportDesignerKeyboardController(ICommandScopeAnalyzer commandScopeAnalyzer) {
			GuardHelper.ArgumentNotNull(commandScopeAnalyzer, "commandScopeAnalyzer");
			this.commandScopeAnalyzer = commandScopeAnalyzer;
		}
		public void ProcessKeyDown(KeyEventArgs e, CommandScope processingScope) {
			HotKey hotKey = GetHotKey(e);
			if(hotKey == null)
				return;
			CommandInfo commandInfo = FindCommandInfo(hotKey);
			if(commandInfo == null)
				return;
			// The command is fetched from its factory on every press rather than stored.
			ICommand command = commandInfo.GetCommand();
			if(commandScopeAnalyzer.GetCommandScope(command) != processingScope)
				return;
			if(!command.CanExecute(commandInfo.Parameter))
				return;
			// Handled is set only when the command is about to run, so unmatched or disabled keys
			// still reach other handlers.
			e.Handled = true;
			command.Execute(commandInfo.Parameter);
		}
		/// <summary>
		/// An exact modifier match wins; otherwise a key registered with null modifiers acts as a
		/// catch-all. For example, with Delete registered without modifiers and no Shift+Delete
		/// entry, Shift+Delete runs the Delete command.
		/// </summary>
		internal CommandInfo FindCommandInfo(HotKey hotKey) {
			var hotKeysWithEqualKey = hotKeys.Keys.Where(x => x.Key == hotKey.Key);
			var matchingHotKey = hotKeysWithEqualKey.Where(x => x.Modifiers == hotKey.Modifiers).SingleOrDefault()
									?? hotKeysWithEqualKey.Where(x => !x.Modifiers.HasValue).SingleOrDefault();
			return matchingHotKey != null ? hotKeys[matchingHotKey] : null;
		}
		public void RegisterHotKey(Key key, ModifierKeys? modifiers, Func<ICommand> getCommand, object parameter) {
			GuardHelper.ArgumentNotNull(getCommand, "getCommand");
			HotKey hotKey = new HotKey(key, modifiers);
			hotKeys[hotKey] = new CommandInfo(getCommand, parameter);
		}
		public void UnregisterHotKey(Key key, ModifierKeys? modifiers) {
			HotKey hotKey = new HotKey(key, modifiers);
			hotKeys.Remove(hotKey);
		}
		public void UnregisterHotKeys() {
			hotKeys.Clear();
		}
		HotKey GetHotKey(KeyEventArgs args) {
			// While Alt is held, WPF reports Key.System and puts the real key in SystemKey.
			Key key = (args.Key == Key.System) ? args.SystemKey : args.Key;
			if(IsModifierKey(key))
				return null;
			return new HotKey(key, Keyboard.Modifiers);
		}
		static bool IsModifierKey(Key key) {
			return key == Key.LeftCtrl || key == Key.RightCtrl ||
				key == Key.LeftAlt || key == Key.RightAlt;
		}

		internal class CommandInfo {
			public Func<ICommand> GetCommand { get; private set; }
			public object Parameter { get; private set; }

			public CommandInfo(Func<ICommand> getCommand, object parameter) {
				GetCommand = getCommand;
				Parameter = parameter;
			}
		}
		internal class HotKey {
			public Key Key { get; private set; }
			public ModifierKeys? Modifiers { get; private set; }

			public HotKey(Key key, ModifierKeys? modifiers) {
				Key = key;
				Modifiers = modifiers;
			}
			/// <summary>
			/// A null Modifiers adds nothing to the hash, and Equals treats null as distinct from
			/// any set value, including None.
			/// </summary>
			public override int GetHashCode() {
				int hash = Key.GetHashCode();
				if(Modifiers.HasValue)
					hash ^= Modifiers.GetHashCode();
				return hash;
			}
			public override bool Equals(object obj) {
				HotKey hotKey = obj as HotKey;
				if(hotKey == null || Key != hotKey.Key)
					return false;
				return Modifiers == hotKey.Modifiers;
			}
		}
	}
}
