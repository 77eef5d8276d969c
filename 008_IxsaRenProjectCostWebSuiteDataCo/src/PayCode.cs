/*
 * Describes one pay code: identifier, description, decimal places, source and whether it is the
 * default; the two strings start empty.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class PayCode
    {
        public PayCode()
        {
            PayCodeId = String.Empty;
            PayCodeDescription = String.Empty;
        }

        [DataMember]
        public bool DefaultPayCode { get; set; }

        [DataMember]
        public short DecimalPlaces { get; set; }

        [DataMember]
        public string PayCodeDescription { get; set; }

        [DataMember]
        public string PayCodeId { get; set; }

        /// <summary>
        /// Holds a PayCodeSource value, left at its zero value unless set.
        /// </summary>
        [DataMember]
        public PayCodeSource Source { get; set; }
    }
}
