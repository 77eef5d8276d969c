/*
 * Groups weekly project-task summaries by company name, reusing GetWeekSummaryResponse.ProjectTask
 * as the per-task shape, so any change to that nested type alters both responses.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetWeekSummaryAllCompaniesResponse : Response
    {
        public GetWeekSummaryAllCompaniesResponse(string message)
            : base(message)
        {
            this.Companies = new Collection<Company>();
        }

        public GetWeekSummaryAllCompaniesResponse(Collection<Company> companies)
            : base()
        {
            this.Companies = companies;
        }

        [DataMember]
        public Collection<Company> Companies { get; set; }

        /// <summary>
        /// Has only a name-taking constructor. That does not hinder DataContractSerializer, which
        /// never calls constructors, but code building a Company must supply the name and gets an
        /// empty task list.
        /// </summary>
        [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
        public class Company
        {
            public Company(string companyName)
            {
                this.CompanyName = companyName;
                this.ProjectTaskSummaries = new Collection<GetWeekSummaryResponse.ProjectTask>();
            }

            [DataMember]
            public string CompanyName { get; set; }

            [DataMember]
            public Collection<GetWeekSummaryResponse.ProjectTask> ProjectTaskSummaries { get; set; }
        }
    }
}
