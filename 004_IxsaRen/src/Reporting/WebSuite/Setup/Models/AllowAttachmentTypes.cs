/*
 * Names three modes for allowed attachment types: all, allow-listed or deny-listed.
 */
namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    public enum AllowAttachmentTypes
    {
        All,
        AllowListed,
        DenyListed
    }
}
