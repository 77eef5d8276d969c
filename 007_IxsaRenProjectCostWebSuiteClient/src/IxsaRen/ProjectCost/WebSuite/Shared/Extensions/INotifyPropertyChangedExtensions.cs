/*
 * Debug-only check that a property name exists on the source's type. When it does not, it shows a
 * message box and breaks into an attached debugger.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class INotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Conditional("DEBUG") removes calls, including the evaluation of their arguments, from
        /// builds without DEBUG defined.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void VerifyPropertyName(this INotifyPropertyChanged source, string propertyName, bool assert)
        {
            // Null or blank names pass, matching the PropertyChanged convention that an empty name
            // means all properties changed.
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                return;
            }

            var type = source.GetType();

            // Verify that the property name matches a real, public, instance property on this object.
            var propertyInfo = type.GetProperty(propertyName);
			if (propertyInfo == null)
			{
				var failureMessage = String.Format("{0} is not a public property of {1}", propertyName, type.FullName);

				// With assert false or no debugger attached, an unknown name is ignored.
				if (assert && Debugger.IsAttached)
				{
					MessageBox.Show(failureMessage);
					Debugger.Break();
				}
			}
        }
    }
}
