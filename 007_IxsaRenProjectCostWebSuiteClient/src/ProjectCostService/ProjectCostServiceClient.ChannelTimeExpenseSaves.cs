/*
 * Asynchronous Begin/End pairs for the time-expense save operations, plus the End half of the
 * all-companies week summary call, each forwarding to the WCF channel's BeginInvoke and EndInvoke
 * by operation name. A Begin method packs its single request object into an argument array and
 * returns an IAsyncResult. The caller later hands that same result to the End method carrying the
 * same operation name, which returns the reply cast to its contract type. No state is kept here
 * beyond the channel itself.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    
    
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        private partial class ProjectCostServiceClientChannel : System.ServiceModel.ClientBase<IProjectCostService>.ChannelBase<IProjectCostService>, IProjectCostService {
            
            /// <summary>
            /// The result passed in must come from a Begin call for
            /// TimeExpense_GetWeekSummaryAllCompanies; if the reply has not arrived yet, ending the
            /// call waits for it.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse EndTimeExpense_GetWeekSummaryAllCompanies(System.IAsyncResult result) {
                // The array is empty because the operation has no out or ref parameters for
                // EndInvoke to fill.
                object[] _args = new object[0];
                // EndInvoke rethrows any fault or communication error from the call here, and the
                // cast throws if the reply is not of this response type.
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse)(base.EndInvoke("TimeExpense_GetWeekSummaryAllCompanies", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginTimeExpense_SaveStatementTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest SaveStatementTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // The request sits at index 0 because it is the contract's only input parameter.
                _args[0] = SaveStatementTransactionsRequest;
                // This operation name must match both the contract operation and the string used
                // in the End method. The callback runs when the call completes, and asyncState
                // comes back to the caller through the returned result.
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_SaveStatementTransactions", _args, callback, asyncState);
                return _result;
            }
            
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndTimeExpense_SaveStatementTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("TimeExpense_SaveStatementTransactions", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginTimeExpense_SaveSubmissionTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveSubmissionTransactionsRequest SaveSubmissionTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SaveSubmissionTransactionsRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_SaveSubmissionTransactions", _args, callback, asyncState);
                return _result;
            }
            
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndTimeExpense_SaveSubmissionTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("TimeExpense_SaveSubmissionTransactions", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginTimeExpense_SaveTransaction(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionRequest SaveTransactionRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SaveTransactionRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_SaveTransaction", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unlike the other two save operations, which return the shared Response type, this
            /// one returns its own SaveTransactionResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse EndTimeExpense_SaveTransaction(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse)(base.EndInvoke("TimeExpense_SaveTransaction", _args, result)));
                return _result;
            }
        }
    }
}
