/*
 * Captures the current company and user ids and a new request Guid when an asynchronous call
 * starts, to be passed along as its user state. On completion IsCurrentContext checks that the
 * same company and user are still active; the Guid overload also requires a matching request id,
 * so replies to superseded requests can be ignored.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class AsyncUserState
    {
        public AsyncUserState()
        {
            // Throws ArgumentException when no company or user is set; a null App.Data throws
            // NullReferenceException instead.
            if (App.Data.CurrentCompany == null)
            {
                throw new ArgumentException("App.Data.CurrentCompany is null");
            }
            if (App.Data.CurrentUser == null)
            {
                throw new ArgumentException("App.Data.CurrentUser is null");
            }

            this.CompanyId = App.Data.CurrentCompany.CompanyId;
            this.CurrentRequest = Guid.NewGuid();
            this.UserId = App.Data.CurrentUser.UserId;
        }

        public AsyncUserState(object state) : this()
        {
            this.State = state;
        }

        public string CompanyId
        {
            get;
            private set;
        }

        public Guid CurrentRequest
        {
            get;
            private set;
        }

        public object State
        {
            get;
            private set;
        }

        public string UserId
        {
            get;
            private set;
        }

        public bool IsCurrentContext()
        {
            // A null anywhere in the chain yields false rather than throwing.
            return App.Data?.CurrentCompany?.CompanyId.Equals(this.CompanyId) == true &&
                App.Data?.CurrentUser?.UserId.Equals(this.UserId) == true;
        }

        public bool IsCurrentContext(Guid currentRequest)
        {
            return IsCurrentContext() ? this.CurrentRequest.Equals(currentRequest) : false;
        }
    }
}
