/*
 * Gives indexed, untyped read and write access to a series point's values, as DateTime or double,
 * through IPointValuesAccessor. Subclasses supply the typed array and the conversion. Writes copy
 * the array, change one slot and assign the whole array back.
 */
using System;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    abstract class PointValuesAccessor<TValue> : IPointValuesAccessor {
        readonly SeriesPoint point;
        protected abstract TValue[] Values { get; set; }
        protected abstract TValue ConvertValue(object value);

        public PointValuesAccessor(SeriesPoint point) {
            this.point = point;
        }

        protected SeriesPoint Point {
            get { return point; }
        }
        object IPointValuesAccessor.this[int index] {
            get { return Values[index]; }
            set { SetPointValue(value, index); }
        }
        /// <summary>
        /// The point's array is never edited in place; the new array goes through the Values
        /// setter. For example, with Values {1, 2}, writing "5" at index 1 assigns {1, 5}. An index
        /// outside the array throws.
        /// </summary>
        void SetPointValue(object value, int index) {
            int size = Values.Length;
            TValue[] values = new TValue[size];
            Array.Copy(Values, values, size);
            values[index] = ConvertValue(value);
            Values = values;
        }
    }
    class DateTimePointValuesAccessor : PointValuesAccessor<DateTime> {
        public DateTimePointValuesAccessor(SeriesPoint point)
            : base(point) {
        }
        protected override DateTime[] Values {
            get { return Point.DateTimeValues; }
            set { Point.DateTimeValues = value; }
        }
        /// <summary>
        /// Convert.ToDateTime returns DateTime.MinValue for null.
        /// </summary>
        protected override DateTime ConvertValue(object value) {
            return Convert.ToDateTime(value);
        }
    }
    class NumericPointValuesAccessor : PointValuesAccessor<double> {
        public NumericPointValuesAccessor(SeriesPoint point)
            : base(point) {
        }
        protected override double[] Values {
            get { return Point.Values; }
            set { Point.Values = value; }
        }
        protected override double ConvertValue(object value) {
            return Convert.ToDouble(value);
        }
    }
}
