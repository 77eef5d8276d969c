/*
 * Parameter names covering a report's identity, ownership, definition, audit dates and user
 * defaults. Values run from 0 in declaration order, so reordering members changes them.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Utils
{
    public enum ParamNames
    {
        Guid,
        WebEnabled,
        ReportName,
        ReportDescription,
        ReportType,
        ReportOwner,
        ReportDefenition,
        OrigGuid,
        UserLastModified,
        DateCreated,
        DateModified,
        UserID,
        UserDefaultType,
        UserDefaultValue
    }
}
