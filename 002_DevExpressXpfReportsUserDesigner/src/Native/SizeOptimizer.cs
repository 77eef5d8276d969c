/*
 * Decorator subclass that adds no members of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class SizeOptimizer : Decorator
    {
    }
}
