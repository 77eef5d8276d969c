/*
 * Observable list of attachments with an extra state flag. HasAttachment is true when the flag is
 * Exists, or otherwise when any item is not marked Removed; IsChanged is true when any item is
 * added, updated or removed. Clearing the items also resets the flag to None, so a reused
 * collection starts fresh.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class AttachmentsCollection : ObservableCollection<Attachment>
    {
        private AttachmentsState attachmentsState;

        public AttachmentsCollection()
        {
            this.AttachmentsState = AttachmentsState.None;
        }

        public AttachmentsState AttachmentsState
        {
            get
            {
                return attachmentsState;
            }
            set
            {
                // The field is written only when the value differs, and no change notification is
                // raised.
                if (value != this.AttachmentsState)
                {
                    attachmentsState = value;
                }
            }
        }

        public bool HasAttachment
        {
            get
            {
                if (this.AttachmentsState == AttachmentsState.Exists)
                {
                    return true;
                }
                else
                {
                    return this.Count(attachment => !attachment.Removed) > 0;
                }
            }
        }

        public bool IsChanged
        {
            get
            {
                return this.Count(attachment => attachment.Removed || attachment.Added || attachment.Updated) > 0;
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Writes the field directly, after the base class has removed the items.
            this.attachmentsState = AttachmentsState.None;
        }
    }
}
