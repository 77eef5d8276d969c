/*
 * Maps a WPF key press to one character for callers that want ASCII-style input. It covers
 * letters, digits, shifted digit symbols, number-pad digits and operators, space, and a few
 * control codes for navigation keys, and returns '\0' for anything it does not map. The extension
 * overload on KeyEventArgs gets a platform key code through KeyInterop and hands off to the
 * overload that does the work. The Shift state is read from the static Keyboard class when the
 * method is called, not from the event. Punctuation keys that have no Key case of their own are
 * looked up in per-platform tables of numeric key codes.
 */
using System;
using System.Text;
using System.Windows.Input;

namespace IxsaRen.Reporting.WebSuite.Setup.Extensions
{
    /// <summary>
    /// When single-stepping, the debugger steps over these methods rather than into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static class KeyEventArgsExtensions
    {
        // Converts official keys into Ascii KeyCodes if and only if an Ascii Key Code is appropriate.  For unsupported keys like function keys, arrow keys, escape
        // a null character '\0' is returned.
        internal static char GetAsciiKey(this KeyEventArgs keyEventArgs, bool ignoreModifiers = false)
        {
            // The platform code passed on is whatever KeyInterop.VirtualKeyFromKey returns for the
            // key, and the platform tables in the other overload are keyed on that number.
            // Example: Key.A with Shift held returns 'A'.
            return GetAsciiKey(keyEventArgs.Key, KeyInterop.VirtualKeyFromKey(keyEventArgs.Key), ignoreModifiers);
        }

        /// <summary>
        /// Works from the Key enum first and reads platformKeyCode only in the default branch, so
        /// for every key with its own case the code argument is ignored. A caller that already has
        /// a key code can call this directly without a KeyEventArgs.
        /// </summary>
        internal static char GetAsciiKey(Key key, int platformKeyCode, bool ignoreModifiers = false)
        {
            // Every branch of the switch assigns this, including each nested default, so a value
            // always reaches the return.
            char result;

            // Only Shift is tested. Control, Alt and Caps Lock do not change the result, so with
            // Caps Lock on a letter still comes back lowercase unless Shift is also held.
            bool shiftDown = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;

            // Note we use a backup of shiftDown because sometimes the shiftDown will be forced false
            // This must be done for <A>...<Z> because desired result is the same whether key is being held down or not.
            bool shiftDownBackup = shiftDown;

            // ignoreModifiers clears only the working copy, which the digit-row and punctuation
            // cases read. The letter cases read shiftDownBackup, so letter case still follows
            // Shift. Example: Shift+1 with ignoreModifiers gives '1', but Shift+A with
            // ignoreModifiers still gives 'A'.
            if (ignoreModifiers)
            {
                shiftDown = false;
            }

            switch (key)
            {
                // Letters follow the real Shift state through shiftDownBackup, and every letter
                // case below repeats this pattern.
                case Key.A:
                    result = shiftDownBackup ? 'A' : 'a';
                    break;

                // Add, Subtract, Multiply, Divide and Decimal are the number-pad operator keys in
                // the Key enum. Each maps to one fixed character whatever the Shift state.
                case Key.Add:
                    result = '+';
                    break;

                case Key.B:
                    result = shiftDownBackup ? 'B' : 'b';
                    break;

                // Backspace yields code 127, not 8, because code 8 is given to Left further down.
                // Callers must therefore read 127 as backspace.
                case Key.Back:
                    result = (char)127;
                    break;

                case Key.C:
                    result = shiftDownBackup ? 'C' : 'c';
                    break;

                case Key.D:
                    result = shiftDownBackup ? 'D' : 'd';
                    break;

                // The main digit row uses shiftDown, so with ignoreModifiers set these always come
                // back as digits. The shifted symbols follow the US keyboard layout, e.g. Shift+2
                // gives '@'.
                case Key.D0:
                    result = shiftDown ? ')' : '0';
                    break;

                case Key.D1:
                    result = shiftDown ? '!' : '1';
                    break;

                case Key.D2:
                    result = shiftDown ? '@' : '2';
                    break;

                case Key.D3:
                    result = shiftDown ? '#' : '3';
                    break;

                case Key.D4:
                    result = shiftDown ? '$' : '4';
                    break;

                case Key.D5:
                    result = shiftDown ? '%' : '5';
                    break;

                case Key.D6:
                    result = shiftDown ? '^' : '6';
                    break;

                case Key.D7:
                    result = shiftDown ? '&' : '7';
                    break;

                case Key.D8:
                    result = shiftDown ? '*' : '8';
                    break;

                case Key.D9:
                    result = shiftDown ? '(' : '9';
                    break;

                case Key.Decimal:
                    result = '.';
                    break;

                case Key.Divide:
                    result = '/';
                    break;

                // Line Feed [int]10 is used for the Down Arrow.
                case Key.Down:
                    result = (char)10;
                    break;

                case Key.E:
                    result = shiftDownBackup ? 'E' : 'e';
                    break;

                // Return yields carriage return 13, Escape yields 27 and Tab (below) yields 9, the
                // standard ASCII control codes for those keys.
                case Key.Return:
                    result = (char)13;
                    break;

                case Key.Escape:
                    result = (char)27;
                    break;

                case Key.F:
                    result = shiftDownBackup ? 'F' : 'f';
                    break;

                case Key.G:
                    result = shiftDownBackup ? 'G' : 'g';
                    break;

                case Key.H:
                    result = shiftDownBackup ? 'H' : 'h';
                    break;

                case Key.I:
                    result = shiftDownBackup ? 'I' : 'i';
                    break;

                case Key.J:
                    result = shiftDownBackup ? 'J' : 'j';
                    break;

                case Key.K:
                    result = shiftDownBackup ? 'K' : 'k';
                    break;

                case Key.L:
                    result = shiftDownBackup ? 'L' : 'l';
                    break;

                // The arrow keys return control codes rather than '\0': Left is 8, Right 21, Up 11
                // and Down 10, so each arrow can be told apart.
                case Key.Left:
                    result = (char)8;
                    break;

                case Key.M:
                    result = shiftDownBackup ? 'M' : 'm';
                    break;

                case Key.Multiply:
                    result = '*';
                    break;

                case Key.N:
                    result = shiftDownBackup ? 'N' : 'n';
                    break;


                // Number-pad digits ignore Shift entirely and always give the digit.
                case Key.NumPad0:
                    result = '0';
                    break;

                case Key.NumPad1:
                    result = '1';
                    break;

                case Key.NumPad2:
                    result = '2';
                    break;

                case Key.NumPad3:
                    result = '3';
                    break;

                case Key.NumPad4:
                    result = '4';
                    break;

                case Key.NumPad5:
                    result = '5';
                    break;

                case Key.NumPad6:
                    result = '6';
                    break;

                case Key.NumPad7:
                    result = '7';
                    break;

                case Key.NumPad8:
                    result = '8';
                    break;

                case Key.NumPad9:
                    result = '9';
                    break;

                case Key.O:
                    result = shiftDownBackup ? 'O' : 'o';
                    break;

                case Key.P:
                    result = shiftDownBackup ? 'P' : 'p';
                    break;

                case Key.Q:
                    result = shiftDownBackup ? 'Q' : 'q';
                    break;

                case Key.R:
                    result = shiftDownBackup ? 'R' : 'r';
                    break;

                case Key.Right:
                    result = (char)21;
                    break;

                case Key.S:
                    result = shiftDownBackup ? 'S' : 's';
                    break;

                // Space always gives ' ', whatever the Shift state.
                case Key.Space:
                    result = ' ';
                    break;

                case Key.Subtract:
                    result = '-';
                    break;

                case Key.T:
                    result = shiftDownBackup ? 'T' : 't';
                    break;

                case Key.Tab:
                    result = (char)9;
                    break;

                case Key.U:
                    result = shiftDownBackup ? 'U' : 'u';
                    break;

                // REV ARROW [int]11 is used for the Up Arrow.
                case Key.Up:
                    result = (char)11;
                    break;

                case Key.V:
                    result = shiftDownBackup ? 'V' : 'v';
                    break;


                case Key.W:
                    result = shiftDownBackup ? 'W' : 'w';
                    break;

                case Key.X:
                    result = shiftDownBackup ? 'X' : 'x';
                    break;

                case Key.Y:
                    result = shiftDownBackup ? 'Y' : 'y';
                    break;

                case Key.Z:
                    result = shiftDownBackup ? 'Z' : 'z';
                    break;

                default:
                    // Punctuation such as semicolon, brackets and quotes has no case above, so it
                    // is found by the numeric platform key code. A separate table is chosen for
                    // each value of Environment.OSVersion.Platform, and all three tables produce
                    // the same eleven character pairs.
                    switch (Environment.OSVersion.Platform)
                    {
                        case PlatformID.Win32NT:
                            // Example: on Win32NT a code of 186 gives ';', or ':' when Shift is
                            // down and ignoreModifiers is false.
                            switch (platformKeyCode)
                            {
                                case 186:
                                    result = shiftDown ? ':' : ';';
                                    break;

                                case 191:
                                    result = shiftDown ? '?' : '/';
                                    break;

                                case 192:
                                    result = shiftDown ? '~' : '`';
                                    break;

                                case 219:
                                    result = shiftDown ? '{' : '[';
                                    break;

                                case 220:
                                    result = shiftDown ? '|' : '\\';
                                    break;

                                case 221:
                                    result = shiftDown ? '}' : ']';
                                    break;

                                case 222:
                                    result = shiftDown ? '"' : '\'';
                                    break;

                                case 189:
                                    result = shiftDown ? '_' : '-';
                                    break;

                                case 187:
                                    result = shiftDown ? '+' : '=';
                                    break;

                                case 188:
                                    result = shiftDown ? '<' : ',';
                                    break;

                                case 190:
                                    result = shiftDown ? '>' : '.';
                                    break;

                                // Any code not in this table gives '\0'.
                                default:
                                    result = (char)0;
                                    break;
                            }
                            break;

                        case PlatformID.MacOSX:
                            // The Mac and Unix tables map their own code numbers to the same
                            // characters as the Windows table. An entry added to one table does
                            // not appear on the other platforms.
                            switch (platformKeyCode)
                            {
                                case 41:
                                    result = shiftDown ? ':' : ';';
                                    break;

                                case 44:
                                    result = shiftDown ? '?' : '/';
                                    break;

                                case 50:
                                    result = shiftDown ? '~' : '`';
                                    break;

                                case 33:
                                    result = shiftDown ? '{' : '[';
                                    break;

                                case 42:
                                    result = shiftDown ? '|' : '\\';
                                    break;

                                case 30:
                                    result = shiftDown ? '}' : ']';
                                    break;

                                case 39:
                                    result = shiftDown ? '"' : '\'';
                                    break;

                                case 27:
                                    result = shiftDown ? '_' : '-';
                                    break;

                                case 24:
                                    result = shiftDown ? '+' : '=';
                                    break;

                                case 43:
                                    result = shiftDown ? '<' : ',';
                                    break;

                                case 47:
                                    result = shiftDown ? '>' : '.';
                                    break;

                                default:
                                    result = (char)0;
                                    break;
                            }
                            break;

                        case PlatformID.Unix:
                            switch (platformKeyCode)
                            {
                                case 47:
                                    result = shiftDown ? ':' : ';';
                                    break;

                                case 61:
                                    result = shiftDown ? '?' : '/';
                                    break;

                                case 49:
                                    result = shiftDown ? '~' : '`';
                                    break;

                                case 34:
                                    result = shiftDown ? '{' : '[';
                                    break;

                                case 51:
                                    result = shiftDown ? '|' : '\\';
                                    break;

                                case 35:
                                    result = shiftDown ? '}' : ']';
                                    break;

                                case 48:
                                    result = shiftDown ? '"' : '\'';
                                    break;

                                case 20:
                                    result = shiftDown ? '_' : '-';
                                    break;

                                case 21:
                                    result = shiftDown ? '+' : '=';
                                    break;

                                case 59:
                                    result = shiftDown ? '<' : ',';
                                    break;

                                case 60:
                                    result = shiftDown ? '>' : '.';
                                    break;

                                default:
                                    result = (char)0;
                                    break;
                            }
                            break;

                        // Any other platform value, such as Win32Windows, gives '\0' for every key
                        // that reached this default branch.
                        default:
                            result = (char)0;
                            break;
                    }
                    break;
            }

            // '\0' means no character, so callers should test for it before using the result.
            return (result);
        }
    }
}
