/*
 * Converts a property value to and from its virtual form, given the owner, and exposes both types.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface IXRPropertyConverter {
        object Convert(object value, object owner);
        object ConvertBack(object value, object owner);
        Type VirtualPropertyType { get; }
        Type PropertyType { get; }
    }
}
