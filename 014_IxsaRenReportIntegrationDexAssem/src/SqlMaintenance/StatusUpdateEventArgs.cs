/*
 * Progress event data pairing a process type, an item index and a short status message.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance {
    public class StatusUpdateEventArgs : EventArgs {
        public StatusUpdateEventArgs(ProcessType processType, int itemIndex, string statusMessage) {
            // Messages longer than 75 characters throw; a null message throws when .Length is
            // read.
            if (statusMessage.Length > 75) {
                throw new ArgumentException("statusMessage too large", nameof(statusMessage));
            }
            this.ProcessType = processType;
            this.ItemIndex = itemIndex;
            this.StatusMessage = statusMessage;
        }
        public int ItemIndex { get; private set; }
        public ProcessType ProcessType { get; private set; }
        public string StatusMessage { get; private set; }
    }
}
