/*
 * Opens the attachments child window for one transaction, passing the read-only flag and
 * completion callback through unchanged.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.Client.ChildWindows;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
	public static class AttachmentsWindow
	{
		public static void Show(AttachmentsCollection attachments, int transactionNumber, bool readOnly, Action<AttachmentsCollection> callback)
		{
			AttachmentsChildWindow attachmentsChildWindow = new AttachmentsChildWindow(attachments, transactionNumber, readOnly, callback);
			attachmentsChildWindow.Show();
		}
	}
}
