/*
 * Declares three rounding choices, Nearest, Up and Down, valued 0, 1 and 2.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    enum RoundingMode
    {
        Nearest,
        Up,
        Down
    }
}
