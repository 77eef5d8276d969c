using System;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    /// <summary>
    /// Marks a window whose F1 key opens the help topic named by the window's title
    /// (see WindowsMessageHook).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ShowHelpAttribute : Attribute
    {
    }
}
