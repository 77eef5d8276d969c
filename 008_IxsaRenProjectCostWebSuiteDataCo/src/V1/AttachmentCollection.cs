/*
 * Implicit operators convert an attachment list from V1 to V2 and back. Each conversion builds a
 * new collection and converts the items one by one, so the source and result are distinct
 * collection objects.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class AttachmentCollection : Collection<Attachment>
    {
        public static implicit operator V2.AttachmentCollection(AttachmentCollection v1)
        {
            // A null source returns null rather than an empty list, so an absent list stays
            // absent.
            if (v1 == null)
            {
                return null;
            }

            V2.AttachmentCollection v2 = new V2.AttachmentCollection();
            // Items are added in the order they are enumerated, so indexes in the result match the
            // source.
            foreach (Attachment v1Element in v1)
            {
                v2.Add(v1Element); // Needs the operator on the class
            }

            return v2;
        }

        public static implicit operator AttachmentCollection(V2.AttachmentCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }

            AttachmentCollection v1 = new AttachmentCollection();
            foreach (V2.Attachment v2Element in v2)
            {
                v1.Add(v2Element); // Needs the operator on the class
            }

            return v1;
        }
    }
}
