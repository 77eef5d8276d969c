/*
 * Builds a bindable list of items for TEnum whose labels and order come from the Display
 * attributes on a second enum, TDescriptionEnum. The two enums are paired by position in
 * Enum.GetValues and must have equal lengths and the same member names at each position. Items
 * with a negative Display order are left out, and the rest are sorted by order. Disable and Enable
 * then switch IsEnabled on chosen values after construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Defines a List of enum items for binding to ItemsControl elements.
    /// </summary>
    public class DisplayableEnumCollection<TEnum, TDescriptionEnum> : Collection<DisplayableEnumItem<TEnum>> where TEnum : struct where TDescriptionEnum : struct
    {
        public DisplayableEnumCollection(params TEnum[] disableItems)
        {
            if (!typeof(TEnum).IsEnum) { throw new ArgumentException("TEnum is not an enum"); }
            if (!typeof(TDescriptionEnum).IsEnum) { throw new ArgumentException("TDescriptionEnum is not an enum"); }

            var enumValues = Enum.GetValues(typeof(TEnum));
            var descriptionEnumValues = Enum.GetValues(typeof(TDescriptionEnum));
            // A length mismatch or a name mismatch throws ArgumentException, so TDescriptionEnum
            // must mirror TEnum member for member.
            if (enumValues.Length != descriptionEnumValues.Length) { throw new ArgumentException("Enumeration lengths do not match"); }

            var enumItems = new Collection<Item>();
            // Members with no explicit Order get 10000, 10001 and so on, in value order. For
            // example, members without Order sort after any with Order 5, and stay in their own
            // sequence.
            var orderCounter = 10000;
            for (var i = 0; i < enumValues.Length; i++)
            {
                var enumValue = (TEnum)enumValues.GetValue(i);
                var descriptionEnumValue = (TDescriptionEnum)descriptionEnumValues.GetValue(i);
                if (enumValue.ToString() != descriptionEnumValue.ToString()) { throw new ArgumentException("Enum names do not match"); }

                // Attributes are read from the description enum's field with the same name, so
                // TEnum needs no attributes of its own.
                var annotation = typeof(TDescriptionEnum).GetField(descriptionEnumValue.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false) as DisplayAttribute[];
                if (annotation.Length > 0)
                {
                    // A missing Description falls back to the member name, and a missing Order
                    // takes the next counter value.
                    enumItems.Add(new Item(enumValue, annotation[0].GetDescription() ?? descriptionEnumValue.ToString(), annotation[0].GetOrder() ?? orderCounter++));
                }
                else
                {
                    enumItems.Add(new Item(enumValue, enumValue.ToString(), orderCounter++));
                }
            }

            // A negative Order hides a member. OrderBy is stable, so equal orders keep their value
            // order.
            foreach (var item in enumItems.Where(i => i.Order >= 0).OrderBy(i => i.Order))
            {
                this.Add(new DisplayableEnumItem<TEnum>(item.Value, item.Description ?? item.Value.ToString()));
            }

            // Disabled items are still listed, only with IsEnabled false.
            if (disableItems != null && disableItems.Length > 0) { Disable(disableItems); }
        }

        /// <summary>
        /// Only values present in the list are affected. Null or empty arguments do nothing, and so
        /// does the same value given twice.
        /// </summary>
        public void Disable(params TEnum[] disableItems)
        {
            if (disableItems != null && disableItems.Length > 0)
            {
                foreach (var item in this)
                {
                    if (disableItems.Contains(item.Value)) { item.IsEnabled = false; }
                }
            }
        }

        public void Enable(params TEnum[] enableItems)
        {
            if (enableItems != null && enableItems.Length > 0)
            {
                foreach (var item in this)
                {
                    if (enableItems.Contains(item.Value)) { item.IsEnabled = true; }
                }
            }
        }

        /// <summary>
        /// Holds a value with its resolved label and sort order until filtering and sorting are
        /// done.
        /// </summary>
        private class Item
        {
            public Item(TEnum value, string description, int order)
            {
                Description = description;
                Order = order;
                Value = value;
            }

            public string Description { get; private set; }
            public int Order { get; private set; }
            public TEnum Value { get; private set; }
        }
    }
}
