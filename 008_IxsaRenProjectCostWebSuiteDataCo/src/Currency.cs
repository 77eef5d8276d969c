/*
 * Describes one currency for display and amount formatting: identifiers, ISO code, symbol, number
 * of decimal places, and the decimal and thousands separators. It also records whether it is the
 * functional currency.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class Currency
    {
        public Currency()
        {
            CurrencyId = String.Empty;
            IsoCurrencyCode = String.Empty;
            CurrencyDescription = String.Empty;
            CurrencySymbol = String.Empty;
        }

        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string IsoCurrencyCode { get; set; }
        [DataMember]
        public string CurrencyDescription { get; set; }
        [DataMember]
        public bool FunctionalCurrency { get; set; }
        [DataMember]
        public string CurrencySymbol { get; set; }
        /// <summary>
        /// Held as a short. The four strings start empty, while this member and the flag start at
        /// zero or false.
        /// </summary>
        [DataMember]
        public short DecimalPlaces { get; set; }
        [DataMember]
        public DecimalSymbol DecimalSymbol { get; set; }
        [DataMember]
        public ThousandsSymbol ThousandsSymbol { get; set; }
    }
}
