/*
 * Turns a keystroke into a single character for text-style input handling, or '\0' when the key
 * has no character. The extension method takes Key and PlatformKeyCode from the event and passes
 * them to the overload, which combines them with the live Shift state from Keyboard.Modifiers.
 * Most keys are resolved by a fixed switch on Key. Keys reported as Key.None fall back to a
 * per-operating-system table of platform key codes for punctuation. Nothing is cached, so each
 * call reflects the keyboard state at that moment.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these helpers instead of into them when
    /// stepping through calling code.
    /// </summary>
    [DebuggerStepThrough]
    internal static class KeyEventArgsExtensions
    {

        #region Internal Methods

        /// <summary>
        /// Returns the ASCII character represented by the provided <see cref="KeyEventArgs"/>.
        /// </summary>
        /// <param name="keyEventArgs">The keystroke event arguments.</param>
        /// <param name="ignoreModifiers">true to ignore (remove) modifiers (e.g.: control, alt, shift, etc.) while processing the keystroke event.</param>
        /// <returns>The ASCII character represented by the provided <see cref="KeyEventArgs"/>.</returns>
        internal static char GetAsciiKey(this KeyEventArgs keyEventArgs, bool ignoreModifiers = false)
        {
            // Only Key and PlatformKeyCode are taken from the event, and the modifiers are read
            // separately. A null keyEventArgs raises NullReferenceException at this member access.
            return GetAsciiKey(keyEventArgs.Key, keyEventArgs.PlatformKeyCode, ignoreModifiers);
        }

        /// <summary>
        /// Returns the ASCII character represented by the provided <see cref="Key"/>.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="platformKeyCode">The platform key code.</param>
        /// <param name="ignoreModifiers">true to ignore (remove) modifiers (e.g.: control, alt, shift, etc.) while processing the keystroke event.</param>
        /// <returns>The ASCII character represented by the provided <see cref="Key"/>.</returns>
        internal static char GetAsciiKey(Key key, int platformKeyCode, bool ignoreModifiers = false)
        {
            // Modifier state comes from the global keyboard, not from the event, so a call made
            // after the key event has passed can see a different Shift state than the keystroke
            // had.
            ModifierKeys modifierKeys = Keyboard.Modifiers;
            // Both flags start from the Shift bit alone. The flag named control picks between
            // characters for digits and punctuation, and shift picks letter case.
            bool control = (modifierKeys & ModifierKeys.Shift) != 0;
            bool shift = control;
            // Clearing only control means ignoreModifiers affects digit-row and punctuation
            // symbols but not letters. For example, with Shift held and ignoreModifiers true,
            // Key.D2 gives '2' while Key.A still gives 'A'.
            if (ignoreModifiers)
            {
                control = false;
            }
            // Keys with no case here, and listed cases that only break, leave the switch and end
            // at the final '\0' return.
            switch (key)
            {
                // Letters follow the shift flag, which ignoreModifiers never clears, so Shift+A
                // gives 'A' and A alone gives 'a'. Caps Lock state is never consulted.
                case Key.A:
                    return (shift ? 'A' : 'a');
                case Key.Add:
                    return '+';
                case Key.B:
                    return (shift ? 'B' : 'b');
                // Back, Escape, Right and Up return control characters rather than printable ones,
                // so callers comparing results must compare against these same values.
                case Key.Back:
                    return (char)0x7F;
                case Key.C:
                    return (shift ? 'C' : 'c');
                case Key.D:
                    return (shift ? 'D' : 'd');
                // Digit-row keys return the shifted symbol given here when the control flag is
                // set. For example, Shift+D9 gives '(' and D9 alone gives '9'.
                case Key.D0:
                    return (control ? ')' : '0');
                case Key.D1:
                    return (control ? '!' : '1');
                case Key.D2:
                    return (control ? '@' : '2');
                case Key.D3:
                    return (control ? '#' : '3');
                case Key.D4:
                    return (control ? '$' : '4');
                case Key.D5:
                    return (control ? '%' : '5');
                case Key.D6:
                    return (control ? '^' : '6');
                case Key.D7:
                    return (control ? '&' : '7');
                case Key.D8:
                    return (control ? '*' : '8');
                case Key.D9:
                    return (control ? '(' : '9');
                case Key.Decimal:
                    return '.';
                case Key.Divide:
                    return '/';
                // Arrow keys are mapped to whitespace or control characters, such as Down to '\n'
                // and Left to '\b'. A caller therefore cannot tell Down from a typed line feed by
                // the result alone.
                case Key.Down:
                    return '\n';
                case Key.E:
                    return (shift ? 'E' : 'e');
                case Key.Enter:
                    return '\r';
                case Key.Escape:
                    return (char)0x1B;
                case Key.F:
                    return (shift ? 'F' : 'f');
                case Key.G:
                    return (shift ? 'G' : 'g');
                case Key.H:
                    return (shift ? 'H' : 'h');
                case Key.I:
                    return (shift ? 'I' : 'i');
                case Key.J:
                    return (shift ? 'J' : 'j');
                case Key.K:
                    return (shift ? 'K' : 'k');
                case Key.L:
                    return (shift ? 'L' : 'l');
                case Key.Left:
                    return '\b';
                case Key.M:
                    return (shift ? 'M' : 'm');
                case Key.Multiply:
                    return '*';
                case Key.N:
                    return (shift ? 'N' : 'n');
                // Numeric keypad keys ignore both flags and always return their digit, even with
                // Shift held.
                case Key.NumPad0:
                    return '0';
                case Key.NumPad1:
                    return '1';
                case Key.NumPad2:
                    return '2';
                case Key.NumPad3:
                    return '3';
                case Key.NumPad4:
                    return '4';
                case Key.NumPad5:
                    return '5';
                case Key.NumPad6:
                    return '6';
                case Key.NumPad7:
                    return '7';
                case Key.NumPad8:
                    return '8';
                case Key.NumPad9:
                    return '9';
                case Key.O:
                    return (shift ? 'O' : 'o');
                case Key.P:
                    return (shift ? 'P' : 'p');
                case Key.Q:
                    return (shift ? 'Q' : 'q');
                case Key.R:
                    return (shift ? 'R' : 'r');
                case Key.Right:
                    return (char)0x15;
                case Key.S:
                    return (shift ? 'S' : 's');
                case Key.Space:
                    return ' ';
                case Key.Subtract:
                    return '-';
                case Key.T:
                    return (shift ? 'T' : 't');
                case Key.Tab:
                    return '\t';
                case Key.U:
                    return (shift ? 'U' : 'u');
                case Key.Up:
                    return (char)0x0B;
                case Key.V:
                    return (shift ? 'V' : 'v');
                case Key.W:
                    return (shift ? 'W' : 'w');
                case Key.X:
                    return (shift ? 'X' : 'x');
                case Key.Y:
                    return (shift ? 'Y' : 'y');
                case Key.Z:
                    return (shift ? 'Z' : 'z');
                // Punctuation keys without their own Key value arrive as Key.None, so the
                // character is found from PlatformKeyCode instead. The meaning of that code
                // differs per operating system, which is why the next switch is on
                // Environment.OSVersion.Platform.
                case Key.None: // Silverlight Key.Unknown
                    // Only Win32NT, Unix and MacOSX have tables. On any other platform value,
                    // control breaks out and the method returns '\0'.
                    switch (Environment.OSVersion.Platform)
                    {
                        case PlatformID.Win32NT:
                            // On Win32NT, PlatformKeyCode 186 with Shift held returns ':', and
                            // without Shift it returns ';'. Codes missing from this table break
                            // out and end in '\0'.
                            switch (platformKeyCode)
                            {
                                case 186:
                                    return (control ? ':' : ';');
                                case 191:
                                    return (control ? '?' : '/');
                                case 192:
                                    return (control ? '~' : '`');
                                case 219:
                                    return (control ? '{' : '[');
                                case 220:
                                    return (control ? '|' : '\\');
                                case 221:
                                    return (control ? '}' : ']');
                                case 222:
                                    return (control ? '"' : '\'');
                                case 189:
                                    return (control ? '_' : '-');
                                case 187:
                                    return (control ? '+' : '=');
                                case 188:
                                    return (control ? '<' : ',');
                                case 190:
                                    return (control ? '>' : '.');
                            }
                            break;
                        // The same characters use different code numbers per platform. For
                        // instance, 47 yields ';' under Unix but '.' under MacOSX, so these tables
                        // cannot be merged into one.
                        case PlatformID.Unix:
                            switch (platformKeyCode)
                            {
                                case 47:
                                    return (control ? ':' : ';');
                                case 61:
                                    return (control ? '?' : '/');
                                case 49:
                                    return (control ? '~' : '`');
                                case 34:
                                    return (control ? '{' : '[');
                                case 51:
                                    return (control ? '|' : '\\');
                                case 35:
                                    return (control ? '}' : ']');
                                case 48:
                                    return (control ? '"' : '\'');
                                case 20:
                                    return (control ? '_' : '-');
                                case 21:
                                    return (control ? '+' : '=');
                                case 59:
                                    return (control ? '<' : ',');
                                case 60:
                                    return (control ? '>' : '.');
                            }
                            break;
                        // As with the other tables, the Shift-derived control flag chooses between
                        // the two characters of each code, and an unmatched code yields '\0'.
                        case PlatformID.MacOSX:
                            switch (platformKeyCode)
                            {
                                case 41:
                                    return (control ? ':' : ';');
                                case 44:
                                    return (control ? '?' : '/');
                                case 50:
                                    return (control ? '~' : '`');
                                case 33:
                                    return (control ? '{' : '[');
                                case 42:
                                    return (control ? '|' : '\\');
                                case 30:
                                    return (control ? '}' : ']');
                                case 39:
                                    return (control ? '"' : '\'');
                                case 27:
                                    return (control ? '_' : '-');
                                case 24:
                                    return (control ? '+' : '=');
                                case 43:
                                    return (control ? '<' : ',');
                                case 47:
                                    return (control ? '>' : '.');
                            }
                            break;
                    }
                    break;
                // Modifier, navigation, editing and function keys are listed only to break out
                // explicitly. They reach the final return exactly like any unlisted key.
                case Key.LeftShift:
                case Key.RightShift:
                    break;
                case Key.LeftCtrl:
                case Key.RightCtrl:
                    break;
                case Key.LeftAlt:
                case Key.RightAlt:
                    break;
                case Key.CapsLock:
                    break;
                case Key.PageUp:
                    break;
                case Key.PageDown:
                    break;
                case Key.End:
                    break;
                case Key.Home:
                    break;
                case Key.Insert:
                    break;
                case Key.Delete:
                    break;
                case Key.F1:
                    break;
                case Key.F2:
                    break;
                case Key.F3:
                    break;
                case Key.F4:
                    break;
                case Key.F5:
                    break;
                case Key.F6:
                    break;
                case Key.F7:
                    break;
                case Key.F8:
                    break;
                case Key.F9:
                    break;
                case Key.F10:
                    break;
                case Key.F11:
                    break;
                case Key.F12:
                    break;
            }
            // '\0' means the key has no character, so callers should test for it before treating
            // the result as text.
            return '\0';
        }

        #endregion Internal Methods

    }
}
