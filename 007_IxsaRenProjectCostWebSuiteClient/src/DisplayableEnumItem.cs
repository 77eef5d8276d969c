/*
 * Pairs an enum value with display text: ToString gives the description for controls, while the
 * explicit IDisplayableEnumItem.ToString gives the enum member name, and IsEnabled raises change
 * notification when toggled.
 */
using System;
using System.ComponentModel;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Enum that can be displayed
    /// </summary>
    public class DisplayableEnumItem<TEnum> : Observable, IDisplayableEnumItem where TEnum : struct
    {
        public DisplayableEnumItem(TEnum value, string description)
        {
            // The struct constraint still admits non-enum types such as int, so the enum check has
            // to happen here at run time.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("Generic type parameter TEnum is not an Enum");
            }

            this.Value = value;
            this.Description = description;
        }

        public string Description
        {
            get; private set;
        }

        private bool isEnabledField = true;
        public bool IsEnabled
        {
            get
            {
                return isEnabledField;
            }
            set
            {
                // Notifies only on an actual change, so setting the same value raises no
                // PropertyChanged.
                if (value != this.IsEnabled)
                {
                    this.isEnabledField = value;
                    this.OnPropertyChanged("IsEnabled");
                }
            }

        }

        
        public TEnum Value
        {
            get; private set;
        }

        /// <summary>
        /// Description used for display in DataGrid and other controls
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Description;
        }

        /// <summary>
        /// Reached only through an IDisplayableEnumItem reference; returns Value's name rather than
        /// Description.
        /// </summary>
        string IDisplayableEnumItem.ToString()
        {
            return this.Value.ToString();
        }
    }
}
