using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    /// <summary>
    /// Dictates what type of data to return.
    /// </summary>
    [DataContract(
        Namespace="http://contracts.example/WebSuite/Types/2015/02"
    )]
    public enum GetProjectsReturnType
    {
        /// <summary>
        /// A single projects, identified by a project ID.
        /// </summary>
        [EnumMember]
        Single,
        /// <summary>
        /// All recent projects matching criteria.
        /// </summary>
        [EnumMember]
        Recent,
        /// <summary>
        /// Any project matching the criteria.
        /// </summary>
        [EnumMember]
        All
    }
}
