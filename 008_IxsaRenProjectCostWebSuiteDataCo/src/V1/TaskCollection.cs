/*
 * Converts V1 task lists to and from the V2 collection, creating a new collection each time and
 * adding every source task in order. Each Task is converted by its own implicit operators where
 * the element types differ, and null yields null.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class TaskCollection : Collection<Task>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TaskCollection(TaskCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TaskCollection();
            foreach (var p in v1)
            {
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator TaskCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TaskCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new TaskCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
