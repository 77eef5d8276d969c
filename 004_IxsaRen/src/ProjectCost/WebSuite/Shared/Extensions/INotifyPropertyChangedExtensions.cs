/*
 * Debug-only check that a name raised for change notification matches a public property on the
 * object's runtime type.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class INotifyPropertyChangedExtensions {
    /// <summary>
    /// Conditional("DEBUG") removes calls to this method from builds where DEBUG is not defined.
    /// </summary>
    [Conditional("DEBUG")]
    internal static void VerifyPropertyName(this INotifyPropertyChanged source, string propertyName, bool assert) {
      // Null, empty or whitespace names pass, since PropertyChanged uses them to mean that all
      // properties changed.
      if (string.IsNullOrWhiteSpace(propertyName))
        return;

      var sourceType = source.GetType();

      if (sourceType.GetProperty(propertyName) == null) {
        var msg = string.Format("{0} is not a public property of {1}", propertyName, sourceType.FullName);

        // A bad name only shows a message and breaks when assert is set and a debugger is
        // attached. Otherwise it is ignored.
        if (assert && Debugger.IsAttached) {
          MessageBox.Show(msg);
          Debugger.Break();
        }
      }
    }
  }
}
