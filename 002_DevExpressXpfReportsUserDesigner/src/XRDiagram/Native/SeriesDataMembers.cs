/*
 * Holds the data member names that a series binds for arguments, values, colors and tool tips, and
 * for charts also the series member, as read-only values fixed at construction.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public class ChartDataMembers : SeriesDataMembers, IChartDataMembers {
		readonly string seriesDataMember;
		/// <summary>
		/// The parameterless form sets all five names to empty strings.
		/// </summary>
		public ChartDataMembers(): base(string.Empty, string.Empty, string.Empty, string.Empty) {
			this.seriesDataMember = string.Empty;
		}
		/// <summary>
		/// The series data member comes first; the remaining four are forwarded in the same order
		/// to the base constructor.
		/// </summary>
		public ChartDataMembers(string seriesDataMember, string argumentDataMember, string valueDataMember, string colorDataMember, string toolTipHindDataMember) : base(argumentDataMember, valueDataMember, colorDataMember, toolTipHindDataMember) {
			this.seriesDataMember = seriesDataMember;
		}
		public String SeriesDataMember { get { return seriesDataMember; } }
	}
	public class SeriesDataMembers : ISeriesDataMembers {
		readonly string argumentDataMember;
		readonly string valueDataMember;
		readonly string colorDataMember;
		readonly string toolTipHindDataMember;
		public SeriesDataMembers(): this(string.Empty, string.Empty, string.Empty, string.Empty) {
		}
		/// <summary>
		/// Arguments are stored as given with no checks, so a null passes straight through to the
		/// matching property.
		/// </summary>
		public SeriesDataMembers(string argumentDataMember, string valueDataMember, string colorDataMember, string toolTipHindDataMember) {
			this.argumentDataMember = argumentDataMember;
			this.valueDataMember = valueDataMember;
			this.colorDataMember = colorDataMember;
			this.toolTipHindDataMember = toolTipHindDataMember;
		}
		public string ArgumentDataMember { get { return argumentDataMember; } }
		public string ValueDataMember { get { return valueDataMember; } }
		public string ColorDataMember { get { return colorDataMember; } }
		public string ToolTipHindDataMember { get { return toolTipHindDataMember; } }
	}
}
