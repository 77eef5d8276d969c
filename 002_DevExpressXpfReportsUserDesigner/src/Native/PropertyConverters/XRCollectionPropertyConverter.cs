/*
 * Exposes a collection property of type TOwner to the grid as an IList of TItem, in one direction
 * only. Convert wraps the owner list in a ListAdapter; ConvertBack throws NotSupportedException,
 * so the property cannot be set from a converted value. Conversion to string shows the shared
 * collection display name instead of the list's contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRCollectionPropertyConverter<TOwner, TItem> : TypeConverter, IXRPropertyConverter where TOwner : IList {
		public Type PropertyType {
			get { return typeof(TOwner); }
		}
		public Type VirtualPropertyType {
			get { return typeof(IList<TItem>); }
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			// Claiming string support makes the grid call ConvertTo below for the collection's
			// display text.
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(string))
				return CollectionTypeConverter.DisplayName;
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public object Convert(object value, object owner) {
			// The cast requires the value to be a TOwner; the adapter wraps that list and is not
			// built as a separate copy.
			return ListAdapter<TItem>.FromObjectList((TOwner)value);
		}
		public object ConvertBack(object value, object owner) {
			throw new NotSupportedException();
		}
	}
}
