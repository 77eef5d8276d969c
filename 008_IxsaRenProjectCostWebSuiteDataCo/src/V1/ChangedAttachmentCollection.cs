/*
 * Lets a V1 list of attachment changes be assigned to and from the V2 collection. Each operator
 * creates a new collection and adds the source elements in order, converting each one through
 * ChangedAttachment's implicit operators.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ChangedAttachmentCollection : Collection<ChangedAttachment>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangedAttachmentCollection(ChangedAttachmentCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangedAttachmentCollection();
            // For example, a source of three entries with a null in the middle yields three
            // entries with null in the middle.
            foreach (var p in v1)
            {
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator ChangedAttachmentCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangedAttachmentCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new ChangedAttachmentCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
