/*
 * Lists every concrete Indicator subclass in the charting assembly as items of one group, sorted
 * by type name and captioned from the chart localizer. It then turns the item the user picks into
 * a new indicator. CreateGroups stores either a Type or a FibonacciIndicatorKind as each item's
 * value, and ConvertSelectedItem later turns that value into an indicator object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class AddIndicatorControl : ChartDesignerGalleryControlBase {
        /// <summary>
        /// Orders types by their short Name using culture-sensitive string.Compare, so the
        /// namespace plays no part in the order.
        /// </summary>
        private class TypeComparer : IComparer<Type> {
            int IComparer<Type>.Compare(Type x, Type y) {
                return string.Compare(x.Name, y.Name);
            }
        }

        /// <summary>
        /// Overrides the inherited default so that group captions are shown.
        /// </summary>
        static AddIndicatorControl() {
            DependencyPropertyRegistrator<AddIndicatorControl>.New()
                .OverrideMetadata(IsGroupCaptionVisibleProperty, DefaultBoolean.True);
        }

        protected override IEnumerable<ChartElementGroup> CreateGroups() {
            List<ChartElementGroup> groups = new List<ChartElementGroup>();
            var list = GetIndicatorTypes().ToList<Type>();
            list.Sort(new TypeComparer());  
            var items = new List<ChartElementItem>();
            foreach(var type in list) {
                // FibonacciIndicator is split into three items, one per kind, at its own sorted
                // position. Storing the kind instead of the type lets ConvertSelectedItem pass the
                // kind to the constructor.
                if(type == typeof(FibonacciIndicator)) {
                    items.Add(new ChartElementItem(ChartLocalizer.GetString(ChartStringId.IndFibonacciRetracement), null, FibonacciIndicatorKind.FibonacciRetracement));
                    items.Add(new ChartElementItem(ChartLocalizer.GetString(ChartStringId.IndFibonacciFans), null, FibonacciIndicatorKind.FibonacciFans));
                    items.Add(new ChartElementItem(ChartLocalizer.GetString(ChartStringId.IndFibonacciArcs), null, FibonacciIndicatorKind.FibonacciArcs));
                    continue;
                }
                // Every other type needs a ChartStringId member named "Ind" plus its type name; a
                // type named Foo needs IndFoo. Enum.Parse throws ArgumentException when that
                // member is missing.
                ChartStringId id = (ChartStringId)System.Enum.Parse(typeof(ChartStringId), "Ind" + type.Name);
                items.Add(new ChartElementItem(ChartLocalizer.GetString(id), null, type));
            }
            groups.Add(new ChartElementGroup(null, items));
            return groups;
        }
        /// <summary>
        /// For a Type value, Activator.CreateInstance needs the type to have a public parameterless
        /// constructor.
        /// </summary>
        protected override object ConvertSelectedItem(object item) {
            if(item is FibonacciIndicatorKind)
                return new FibonacciIndicator((FibonacciIndicatorKind)item);
            else
                return (item as Type).With(x => Activator.CreateInstance((Type)item));
        }
        /// <summary>
        /// IsSubclassOf leaves out Indicator itself but includes indirect subclasses. Only the
        /// assembly that contains Chart is scanned.
        /// </summary>
        private static IEnumerable<Type> GetIndicatorTypes() {
            var assembly = Assembly.GetAssembly(typeof(Chart));
            return assembly.GetTypes().Where(
                type => type.IsSubclassOf(typeof(Indicator)) && !type.IsAbstract);
        }
        public AddIndicatorControl() {
        }
    }
}
