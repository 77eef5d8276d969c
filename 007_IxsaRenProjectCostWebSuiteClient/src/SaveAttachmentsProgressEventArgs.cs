/*
 * Holds one SaveAttachments progress report: the 1-based attachment being uploaded, how many are
 * queued, and the uploaded share of the declared total size.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class SaveAttachmentsProgressEventArgs : EventArgs
    {
        #region Constructor
        public SaveAttachmentsProgressEventArgs(int currentAttachment, int totalAttachments, double percentComplete)
        {
            this.CurrentAttachment = currentAttachment;
            this.TotalAttachments = totalAttachments;
            this.PercentComplete = percentComplete;
        }
        #endregion

        #region Properties
        public int CurrentAttachment { get; private set; }

        /// <summary>
        /// Holds a fraction, such as 0.402, not a value out of 100.
        /// </summary>
        public double PercentComplete { get; private set; }

        public int TotalAttachments { get; private set; }
        #endregion
    }
}
