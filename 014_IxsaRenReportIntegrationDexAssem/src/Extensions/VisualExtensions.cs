using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
    [DebuggerStepThrough]
    public static class VisualExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T; with includeSelf the element itself counts.
        /// </summary>
        public static T FindParentByType<T>(this DependencyObject element, bool includeSelf) where T : DependencyObject
        {
            var current = includeSelf ? element : VisualTreeHelper.GetParent(element);
            while (current != null && !(current is T))
            {
                current = VisualTreeHelper.GetParent(current);
            }
            return current as T;
        }

        /// <summary>
        /// Every descendant of type T that matches the predicate, depth first.
        /// </summary>
        public static IEnumerable<T> GetChildrenByType<T>(this DependencyObject element, Func<T, bool> predicate) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match && predicate(match))
                {
                    yield return match;
                }
                foreach (var descendant in child.GetChildrenByType(predicate))
                {
                    yield return descendant;
                }
            }
        }
    }
}
