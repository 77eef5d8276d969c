/*
 * A FieldListNodeXRTool whose CreateTableCell sets the new cell's Text to the field's display
 * name, passed through NativeMethods.MakeFieldDisplayName. Its constructors only forward to the
 * base.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Browsing;
using DevExpress.XtraReports.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class AlternateFieldListNodeXRTool : FieldListNodeXRTool {
		public AlternateFieldListNodeXRTool(IEnumerable<FieldListNodeBase> fieldListNodes) : base(fieldListNodes) { }
		public AlternateFieldListNodeXRTool(FieldListNodeBase fieldListNode) : base(fieldListNode) { }
		internal AlternateFieldListNodeXRTool(IEnumerable<FieldListNodeBase> fieldListNodes, IDragDropHelper dragDropHelper) : base(fieldListNodes, dragDropHelper) { }
		internal override XRTableCell CreateTableCell(DataInfo dataInfo) {
			return new XRTableCell {
				Text = NativeMethods.MakeFieldDisplayName(dataInfo.DisplayName),
			};
		}
	}
}
