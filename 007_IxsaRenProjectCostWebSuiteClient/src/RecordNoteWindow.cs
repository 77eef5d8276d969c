using System;
using IxsaRen.ProjectCost.WebSuite.Client.ChildWindows;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    /// <summary>
    /// This class provides a convenient interface into the <see cref="RecordNoteChildWindow"/>.
    /// </summary>
    public static class RecordNoteWindow {
        /// <summary>
        /// Provides a convenience method to display a child window to view and edit the note of a record.
        /// </summary>
        /// <param name="recordNote">RecordNote object. The note on a record to display.</param>
        /// <param name="readOnly">Boolean. If true, the note of a record should only be able to be viewed.</param>
        /// <param name="callback">Action. Action to be performed when the note window is closed.</param>
        public static void Show(RecordNote recordNote, bool readOnly, Action<RecordNote> callback) {
            // The callback, if one is given, is left to RecordNoteChildWindow to call when the
            // window closes.
            var cw = new RecordNoteChildWindow(recordNote, readOnly, callback);
            cw.Show();
        }
    }
}
