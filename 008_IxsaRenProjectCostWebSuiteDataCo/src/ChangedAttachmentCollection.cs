/*
 * Ordered list of ChangedAttachment entries, serialized with each item written as a
 * ChangedAttachment element.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [CollectionDataContract(Namespace = WebSuiteNameSpace.Types2015, ItemName= "ChangedAttachment")]
    public class ChangedAttachmentCollection : Collection<ChangedAttachment>
    {}
}
