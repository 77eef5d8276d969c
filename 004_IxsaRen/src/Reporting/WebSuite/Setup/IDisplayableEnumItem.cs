/*
 * Requires implementers to declare a ToString method; the interface has no other member.
 */
namespace IxsaRen.Reporting.WebSuite.Setup
{
    internal interface IDisplayableEnumItem
    {
        string ToString();
    }
}
