/*
 * Lets a type receive key-down events through OnLowLevelKeyDown.
 */
using System.Windows.Input;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    internal interface ILowLevelKeyDown
    {
        void OnLowLevelKeyDown(KeyEventArgs e);
    }
}
