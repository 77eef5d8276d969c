/*
 * Declares two option enums: one picks a line break sequence (CR, LF or CR+LF), the other picks
 * which empty lines, if any, to remove.
 */
using Microsoft.Web.Administration;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace IxsaRen.Reporting.WebSuite.Setup.Extensions
{
    internal enum LineEnding
    {
        Cr,
        Lf,
        CrLf
    }
    internal enum RemoveEmptyLines
    {
        None,
        Trailing,
        All
    }
}
