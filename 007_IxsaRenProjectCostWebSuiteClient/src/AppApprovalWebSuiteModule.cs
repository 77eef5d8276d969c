/*
 * Event hub for the approval module: each On method raises the matching event with the caller's
 * sender and empty arguments, and does nothing when no handler is attached. App creates one
 * instance and exposes it, so publishers and subscribers find each other through
 * App.Current.ApprovalWebSuiteModule instead of referencing each other.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public class AppApprovalWebSuiteModule
	{
        public event EventHandler<EventArgs> ApprovalDisplayOptionsChanged;

        public event EventHandler<EventArgs> ApprovalSelected;

        public event EventHandler<EventArgs> InvoiceSelected;

        public event EventHandler<EventArgs> RejectionsSelected;

        public event EventHandler<EventArgs> ReviewApprovedSelected;

        public void OnApprovalDisplayOptionsChanged(object sender)
		{
			this.ApprovalDisplayOptionsChanged?.Invoke(sender, EventArgs.Empty);
		}

        public void OnApprovalSelected(object sender)
        {
            this.ApprovalSelected?.Invoke(sender, EventArgs.Empty);
        }

        public void OnInvoiceSelected(object sender)
        {
            this.InvoiceSelected?.Invoke(sender, EventArgs.Empty);
        }

        public void OnRejectionsSelected(object sender)
		{
			this.RejectionsSelected?.Invoke(sender, EventArgs.Empty);
		}

		public void OnReviewApprovedSelected(object sender)
		{
			this.ReviewApprovedSelected?.Invoke(sender, EventArgs.Empty);
		}
	}
}
