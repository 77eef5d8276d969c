/*
 * Response wrapping a Company. The message constructor passes the text to the base class and
 * leaves Company null.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetCompanyResponse : Response
    {
        public GetCompanyResponse(string message)
            : base(message)
        { }

        public GetCompanyResponse(Company company)
        {
            this.Company = company;
        }

        [DataMember]
        public Company Company { get; set; }
    }
}
