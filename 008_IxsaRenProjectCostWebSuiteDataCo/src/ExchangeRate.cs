/*
 * One exchange rate for a currency, rate type and exchange table on a transaction date, with the
 * time the rate applies; a copy constructor duplicates it member by member.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class ExchangeRate
    {
        public ExchangeRate()
        {
            // The three identifiers start empty, Rate starts at zero and both dates start at
            // DateTime.MinValue.
            CurrencyId = String.Empty;
            ExchangeTableId = String.Empty;
            RateTypeId = String.Empty;
        }

        /// <summary>
        /// A copy of the given rate, for the client's cache.
        /// </summary>
        public ExchangeRate(ExchangeRate exchangeRate)
        {
            // Copies all six members; passing null throws a NullReferenceException at this first
            // read.
            CurrencyId = exchangeRate.CurrencyId;
            ExchangeDateTime = exchangeRate.ExchangeDateTime;
            ExchangeTableId = exchangeRate.ExchangeTableId;
            Rate = exchangeRate.Rate;
            RateTypeId = exchangeRate.RateTypeId;
            TransactionDate = exchangeRate.TransactionDate;
        }

        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public DateTime ExchangeDateTime { get; set; }
        [DataMember]
        public string ExchangeTableId { get; set; }
        [DataMember]
        public decimal Rate { get; set; }
        [DataMember]
        public string RateTypeId { get; set; }
        [DataMember]
        public DateTime TransactionDate { get; set; }
    }
}
