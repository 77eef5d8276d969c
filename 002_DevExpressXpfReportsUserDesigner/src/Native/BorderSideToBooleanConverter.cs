/*
 * Maps a BorderSide flags value to whether the configured Border side is set, and maps a toggle
 * back to a new flags value. Convert stores the last value it saw, and ConvertBack builds its
 * result from that stored value. ConvertBack therefore depends on an earlier Convert on the same
 * instance, and the markup extension creates one instance per use.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BorderSideToBooleanConverter : IValueConverter {
		public BorderSide Border { get; set; }
		BorderSide CurrentBorder { get; set;  }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var borderSide = value as BorderSide?;
			if(borderSide == null)
				return false;
			CurrentBorder = borderSide.Value;
			// None and All require an exact match, so Left|Top with Border set to All gives false.
			if(Border == BorderSide.None || Border == BorderSide.All)
				return borderSide.Value == Border;
			// A single side is tested by mask, so Left|Top with Border set to Left gives true.
			return value != null && ((BorderSide)value & Border) != 0;
		}
		public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			switch(Border) {
				case BorderSide.None:
					return Border;
				case BorderSide.Left:
				case BorderSide.Top:
				case BorderSide.Right:
				case BorderSide.Bottom:
					// The result comes from the stored value with the configured side flipped. The
					// incoming Boolean is not read.
					return CalcActualBorder(CurrentBorder, Border);
				case BorderSide.All:
					return Border;
			}
			// Combined sides other than All leave the source unchanged.
			return Binding.DoNothing;
		}
		/// <summary>
		/// Removes the side if it is present and adds it otherwise. For example, Left|Top with Top
		/// gives Left, and Left with Top gives Left|Top.
		/// </summary>
		static BorderSide CalcActualBorder(BorderSide currentBorder, BorderSide border) {
			bool isExists = (currentBorder & border) > 0;
			if(isExists)
				currentBorder &= ~border;
			else
				currentBorder |= border;
			return currentBorder;
		}
	}
	public class BorderSideToBooleanConverterExtension : MarkupExtension {
		public BorderSide Border { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new BorderSideToBooleanConverter() { Border = Border };
		}
	}
}
