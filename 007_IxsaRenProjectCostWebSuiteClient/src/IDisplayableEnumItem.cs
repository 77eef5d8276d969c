/*
 * Interface that redeclares ToString so callers can get a display string through it.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public interface IDisplayableEnumItem
    {
        new string ToString();
    }
}
