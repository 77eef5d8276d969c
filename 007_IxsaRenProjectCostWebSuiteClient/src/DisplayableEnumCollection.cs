/*
 * Builds a bindable list of an enum's values with display text, in the order given by each value's
 * DisplayAttribute. The constructor reads each field's DisplayAttribute for its description and
 * order, drops values with a negative order, and sorts the rest. Values listed in the constructor
 * argument start disabled, and Enable switches an item on or off later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class DisplayableEnumCollection<TEnum> : Collection<DisplayableEnumItem<TEnum>> where TEnum : struct
    {
        private class Item
        {
            public Item(TEnum value, string description, int order)
            {
                this.Description = description;
                this.Order = order;
                this.Value = value;
            }

            public string Description { get; private set; }
            public int Order { get; private set; }
            public TEnum Value { get; private set; }
        }

        public DisplayableEnumCollection(params TEnum[] disableItems)
        {
            // The struct constraint cannot limit TEnum to enums, so the check is made at run time.
            // For example, TEnum = int throws ArgumentException.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("Generic type parameter TEnum is not an Enum");
            }

            Array values = Enum.GetValues(typeof(TEnum));

            var itemCollection = new Collection<Item>();
            // Values with no explicit order get increasing numbers from 10000, so they come after
            // ordered values and keep their declaration order. Example: A (Order 1), B (no
            // attribute), C (Order -1), D (attribute with no order) give 1, 10000, -1 and 10001.
            // The result is A, B, D.
            int counter = 10000;
            for (int i = 0; i < values.Length; i++)
            {
                TEnum value = (TEnum)values.GetValue(i);
                var attributes = typeof(TEnum).GetField(value.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false) as DisplayAttribute[];
                if (attributes.Length > 0)
                {
                    itemCollection.Add(new Item(value, attributes[0].GetDescription() ?? value.ToString(), attributes[0].GetOrder() ?? counter++));
                }
                else
                {
                    itemCollection.Add(new Item(value, value.ToString(), counter++));
                }
            }

            // A negative order hides the value completely. LINQ's orderby is stable, so values
            // with equal orders stay in declaration order.
            var items = from i in itemCollection where i.Order >= 0 orderby i.Order select i;
            foreach (Item i in items)
            {
                this.Add(new DisplayableEnumItem<TEnum>(i.Value, i.Description ?? i.Value.ToString()));
            }

            // The params array can be an explicit null, so it is checked before use.
            if (disableItems != null && disableItems.Length > 0)
            {
                foreach (var item in this)
                {
                    if (disableItems.Contains(item.Value))
                    {
                        item.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Every item whose value matches is updated. A value that is not in the list, such as one
        /// hidden by a negative order, is ignored without error.
        /// </summary>
        public void Enable(TEnum enumValue, bool isEnabled)
        {
            foreach (var item in this)
            {
                if (EqualityComparer<TEnum>.Default.Equals(item.Value, enumValue))
                {
                    item.IsEnabled = isEnabled;
                }
            }
        }
    }
}
