/*
 * One node of a task or user hierarchy, sent inside a flat list. Because a node has no child
 * collection, any tree shape has to come from its integer fields, such as ParentNodeNumber and
 * Sequence.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class HierarchyNode
    {
        /// <summary>
        /// HierarchyType is the enum from the unversioned Approval namespace, while NodeType is a
        /// plain int.
        /// </summary>
        [JsonProperty("hierarchyType")]
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.HierarchyType HierarchyType { get; set; }

        [JsonProperty("nodeDescription")]
        public string NodeDescription { get; set; }

        [JsonProperty("nodeId")]
        public string NodeId { get; set; }

        [JsonProperty("nodeNumber")]
        public int NodeNumber { get; set; }

        [JsonProperty("nodeType")]
        public int NodeType { get; set; }

        [JsonProperty("parentNodeNumber")]
        public int ParentNodeNumber { get; set; }

        [JsonProperty("sequence")]
        public int Sequence { get; set; }
    }
}
