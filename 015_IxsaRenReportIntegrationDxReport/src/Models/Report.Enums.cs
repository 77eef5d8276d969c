/*
 * Report enums are numbered from 1, so the default value 0 matches no member, and WebEnabled
 * stores a two-valued flag as 1 or 2.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Models
{
    public enum ReportOwner
    {
        ProjectCost = 1,
        Company = 2
    }

    public enum ReportType
    {
        Base = 1,
        Modified = 2,
        User = 3,
        New = 4
    }

    public enum WebEnabled
    {
        True = 1,
        False = 2
    }
}
