/*
 * Wraps one object as Content, set once in the constructor, so it can be bound as a view model.
 */
using System.Windows;
using System.ComponentModel.DataAnnotations;
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    internal class PropertyContentViewModel: ImmutableObject {
        public object Content { get; private set; }
        public PropertyContentViewModel(object content) {
            Content = content;
        }
    }
}
