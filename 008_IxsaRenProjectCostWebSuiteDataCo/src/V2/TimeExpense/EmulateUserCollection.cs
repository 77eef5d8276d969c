/*
 * An ordered, index-accessible list of EmulateUser items with no added behavior.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class EmulateUserCollection : System.Collections.ObjectModel.Collection<EmulateUser>
    {
    }
}
