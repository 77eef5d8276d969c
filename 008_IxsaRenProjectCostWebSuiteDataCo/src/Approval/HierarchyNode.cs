/*
 * One node of a user or task hierarchy, sent as a flat list in which each node names its parent
 * through ParentNodeNumber. The constructor sets NodeId and NodeDescription to empty strings, so
 * nodes built in code start with empty text rather than null, while every number starts at zero.
 * Data contract deserialization does not run this constructor.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
    public class HierarchyNode
    {
        public HierarchyNode()
        {
            NodeDescription = String.Empty;
            NodeId = String.Empty;
        }

        [DataMember]
        public HierarchyType HierarchyType
        {
            get;
            set;
        }

        [DataMember]
        public string NodeDescription
        {
            get;
            set;
        }

        [DataMember]
        public string NodeId
        {
            get;
            set;
        }

        [DataMember]
        public int NodeNumber
        {
            get;
            set;
        }

        [DataMember]
        public int NodeType
        {
            get;
            set;
        }

        [DataMember]
        public int ParentNodeNumber
        {
            get;
            set;
        }

        [DataMember]
        public int Sequence
        {
            get;
            set;
        }
    }
}
