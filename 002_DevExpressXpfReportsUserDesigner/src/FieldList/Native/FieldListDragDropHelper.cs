/*
 * Starts a WPF drag with the given handlers attached to the source only for its duration.
 * DoDragDrop blocks until the drop ends, and finally detaches both handlers even if the drag
 * throws.
 */
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class FieldListDragDropHelper : IDragDropHelper {
		public void DoDragDrop(ContentElement dragSource, object data, DragDropEffects allowedEffects, QueryContinueDragEventHandler queryContinueDragEventHandler, GiveFeedbackEventHandler giveFeedbackEventHandler) {
			dragSource.QueryContinueDrag += queryContinueDragEventHandler;
			dragSource.GiveFeedback += giveFeedbackEventHandler;
			try {
				System.Windows.DragDrop.DoDragDrop(dragSource, data, allowedEffects);
			} finally {
				dragSource.QueryContinueDrag -= queryContinueDragEventHandler;
				dragSource.GiveFeedback -= giveFeedbackEventHandler;
			}
		}
	}
}
