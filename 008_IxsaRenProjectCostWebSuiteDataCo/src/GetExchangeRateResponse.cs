/*
 * Response carrying one ExchangeRate.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetExchangeRateResponse : Response
    {
        public GetExchangeRateResponse(string message)
            : base(message)
        {
            // On the message path an empty rate is supplied, so readers get empty identifiers and
            // a zero rate instead of a null object.
            ExchangeRate = new ExchangeRate();
        }

        public GetExchangeRateResponse(ExchangeRate exchangeRate)
        {
            this.ExchangeRate = exchangeRate;
        }
        [DataMember]
        public ExchangeRate ExchangeRate { get; set; }
    }
}
