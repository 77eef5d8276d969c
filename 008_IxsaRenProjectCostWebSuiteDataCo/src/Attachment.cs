/*
 * Describes one attachment of a transaction as it appears in attachment lists: name, file type,
 * comment, size and number, serialized in the namespace held by WebSuiteNameSpace.Types2015.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class Attachment
    {
        public Attachment()
        {
            // FileType and Name start empty rather than null, Comment stays null, and the numeric
            // members start at zero.
            FileType = String.Empty;
            Name = String.Empty;
        }

        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Number { get; set; }
        [DataMember]
        public int Size { get; set; }
        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
