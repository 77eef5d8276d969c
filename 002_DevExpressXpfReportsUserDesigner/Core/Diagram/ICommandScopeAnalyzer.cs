using System.Windows.Input;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner {
    /// <summary>Where a key gesture's command runs: on the designer as a whole or on the design surface.</summary>
    public enum CommandScope { Designer, Diagram }
    /// <summary>Tells whether a command acts on the designer as a whole or on the design surface.</summary>
    public interface ICommandScopeAnalyzer {
        CommandScope GetCommandScope(ICommand command);
    }
}
