using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Media;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class VisualTreeExtensions
    {

        #region Internal Methods

        /// <summary>
        /// Finds the provided element's parent.
        /// </summary>
        /// <typeparam name="T">The parent element type.</typeparam>
        /// <param name="element">The element.</param>
        /// <returns>The element's parent.</returns>
        internal static T FindParentByType<T>(this UIElement element) where T : UIElement
        {
            // Walks up the visual tree until an ancestor of type T is found. The element itself is
            // never returned. The result is null when no ancestor matches or the chain reaches a
            // non-UIElement parent.
            UIElement parent = VisualTreeHelper.GetParent(element) as UIElement;

            if (parent != null)
            {
                T typedParent = parent as T;

                // Here will be returned UIElements from T type if element will be found  
                if (typedParent != null)
                {
                    return typedParent;
                }
                return parent.FindParentByType<T>();
            }
            return null;
        }

        /// <summary>
        /// Gets the elements' direct children of the provided element via a Visual Tree.
        /// </summary>
        /// <typeparam name="T">The children element type.</typeparam>
        /// <param name="element">The element.</param>
        /// <returns>A list of the provided element's children.</returns>
        internal static List<T> GetChildrenByType<T>(this UIElement element) where T : UIElement
        {
            return element.GetChildrenByType<T>(null);
        }

        /// <summary>
        /// Gets the elements' direct children via a Visual Tree matching the provided condition.
        /// </summary>
        /// <typeparam name="T">The children element type.</typeparam>
        /// <param name="element">The element.</param>
        /// <param name="condition">The conditions which children to return.</param>
        /// <returns>A list of the provided element's children.</returns>
        internal static List<T> GetChildrenByType<T>(this UIElement element, Func<T, bool> condition) where T : UIElement
        {
            List<T> results = new List<T>();
            GetChildrenByType(element, condition, results);
            return results;
        }

        internal static bool HasChildrenByType<T>(this UIElement element, Func<T, bool> condition) where T : UIElement
        {
            return element.GetChildrenByType(condition).Count > 0;
        }

        /// <summary>
        /// Despite the plural "direct children" in the summaries, this recurses through all
        /// descendants, depth-first in pre-order. Matches are added before their own descendants,
        /// and non-matching elements are still searched.
        /// </summary>
        internal static void GetChildrenByType<T>(UIElement element, Func<T, bool> condition, List<T> results) where T : UIElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                UIElement e = VisualTreeHelper.GetChild(element, i) as UIElement;
                if (e != null)
                {
                    T c = e as T;
                    if (c != null)
                    {
                        if (condition == null || condition(c))
                        {
                            results.Add(c);
                        }
                    }
                    GetChildrenByType<T>(e, condition, results);
                }
            }
        }

        /// <summary>
        /// Gets the first element's child with a matching AcceleratorKey in an element's VisualTree, beginning with the given element.
        /// </summary>
        /// <returns>The shallowest element where given accelerator key is found.</returns>
        internal static UIElement FindChildByAcceleratorKey(this UIElement element, string acceleratorKey)
        {
            // Each match is stored with a depth-and-position rank, so the shallowest match wins,
            // and within one level the lower child index wins.
            var elements = new List<Tuple<int, UIElement>>();
            FindChildrenByAcceleratorKey(element, acceleratorKey, elements, 0);
            return
                (
                    from e in elements
                    orderby e.Item1
                    select e.Item2
                )
                .FirstOrDefault();
        }

        /// <summary>
        /// Gets all element's child in an element's VisualTree, beginning with the given element.
        /// </summary>
        internal static void FindChildrenByAcceleratorKey(UIElement element, string acceleratorKey, List<Tuple<int, UIElement>> elements, int level)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                UIElement childElement = VisualTreeHelper.GetChild(element, i) as UIElement;
                // Collapsed or non-hit-testable elements are skipped together with their entire
                // subtree.
                if (
                    childElement != null // Ignore non visual elements
                    && childElement.Visibility == Visibility.Visible
                    && childElement?.IsHitTestVisible == true)
                {
                    // The comparison ignores case, and elements with no accelerator key set never
                    // match.
                    if ((childElement.GetValue(AutomationProperties.AcceleratorKeyProperty) as string)?.Equals(acceleratorKey, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        // The rank is level * 65536 plus the child index. Level 1, child 2 ranks
                        // 65538, which is still below any level-2 match as long as no element has
                        // more than 65535 children.
                        elements.Add(new Tuple<int, UIElement>(level * 0x10000 + i, childElement));
                    }

                    FindChildrenByAcceleratorKey(childElement, acceleratorKey, elements, level + 1);
                }
            }
        }

        #endregion Internal Methods

    }
}
