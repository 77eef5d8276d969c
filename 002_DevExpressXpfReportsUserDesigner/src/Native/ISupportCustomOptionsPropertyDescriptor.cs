/*
 * Lets a property descriptor return an extra option looked up by an object id.
 */
using System.ComponentModel.Design.Serialization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface ISupportCustomOptionsPropertyDescriptor {
        object GetCustomOption(object optionId);
    }
}
