/*
 * Builds the XML namespace strings for bindings, services and data contracts by appending fixed
 * path segments to one private base string at compile time. Any change alters the names on the
 * wire, so existing clients would no longer match.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    public static class WcfNamespaces
    {
        private const string APINamespace = "http://contracts.example/WebSuite";

        public const string BindingNamespace = APINamespace+"/2015/02";
        public const string ServiceNamespace = APINamespace+"/Service/2015/02";
        public const string DataContractNamespace = APINamespace+"/Types/2015/02";
        /// <summary>
        /// The approval and time-expense types use the general types path plus a module suffix,
        /// which keeps same-named enums such as DefaultView distinct on the wire.
        /// </summary>
        public const string ApprovalDataContractNamespace = APINamespace+"/Types/2015/02/Approval";
        public const string TimeExpenseDataContractNamespace = APINamespace+"/Types/2015/02/TimeExpense";
    }

    /// <summary>
    /// The name the 2015 types use for the data contract namespace.
    /// </summary>
    public static class WebSuiteNameSpace
    {
        public const string Types2015 = WcfNamespaces.DataContractNamespace;
    }
}
