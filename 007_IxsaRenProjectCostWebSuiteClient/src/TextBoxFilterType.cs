using System;
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Kinds of input filter a text box can apply; None is the zero default.
    /// </summary>
    public enum TextBoxFilterType
    {
        None,
        PositiveInteger,
        PositiveDecimal,
        Integer,
        Decimal,
        Alpha,
        Uppercase
    }
}
