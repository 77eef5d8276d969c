using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;


namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Generic TypeConverter class.
    /// </summary>
    /// <typeparam name="T">Type of data to which to convert.</typeparam>
    [CLSCompliant(false)]
    [DebuggerStepThrough]
    public class TypeConverter<T> : TypeConverter where T : IConvertible
    {
        /// <summary>
        /// Determines whether we can convert to desired type via implementation of IConvertible.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="sourceType">Source Type.</param>
        /// <returns>True if can use IConvertible, otherwise False.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == null)
                throw new ArgumentNullException("sourceType");

            // Any source type implementing IConvertible is accepted. The interface is found by its
            // exact name, case-sensitive.
            return sourceType.GetInterface("IConvertible", false) != null;
        }

        /// <summary>
        /// Determines whether we can convert from desired type via implementation of IConvertible.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="destinationType">Destination Type.</param>
        /// <returns>True if can use IConvertible, otherwise False.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            // Destination types are accepted on the same IConvertible test, regardless of T.
            return destinationType.GetInterface("IConvertible", false) != null;
        }

        /// <summary>
        /// Converts the value from the given type to the desired type via implementation of IConvertible with culture info.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="culture">Culture Info.</param>
        /// <param name="value">Object value.</param>
        /// <returns>Converted object.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value is rejected here, because it cannot be cast to IConvertible.
            if (value == null)
                throw new ArgumentNullException("value");

            // The result is always of type T, using the supplied culture. The value must implement
            // IConvertible, otherwise the cast fails.
            return ((IConvertible)value).ToType(typeof(T), culture);
        }

        /// <summary>
        /// Converts the value from the given type to the desired type via implementation of IConvertible with culture info.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="culture">Culture Info.</param>
        /// <param name="value">Object value.</param>
        /// <param name="destinationType">Destination Type.</param>
        /// <returns>Converted object.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Unlike ConvertFrom, this converts to destinationType rather than T. The value must
            // be non-null and implement IConvertible.
            return ((IConvertible)value).ToType(destinationType, culture);
        }
    }
}
