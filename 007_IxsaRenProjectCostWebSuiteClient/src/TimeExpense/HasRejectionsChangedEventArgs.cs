namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    #region Using Directives

    using System;

    #endregion



    /// <summary>
    /// Provides encapsulated data about changes to whether rejected items exist in the collection.
    /// </summary>
    public class HasRejectionsChangedEventArgs : EventArgs
    {
        public HasRejectionsChangedEventArgs(bool hasRejections)
        {
            this.HasRejections = hasRejections;
        }



        public bool HasRejections
        {
            get;
            private set;
        }
    }
}
