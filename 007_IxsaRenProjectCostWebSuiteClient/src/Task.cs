/*
 * Wraps a data-contract task in a client-side object whose identity is a key that GetKey derives
 * from the ProjectId and TaskId pair, so equal task ids under different projects stay distinct.
 * Every property reads straight through to the wrapped contract, and implicit conversions move
 * between wrapper and contract, mapping null to null.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using DataContracts = IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class Task : IEquatable<Task>
    {
        /// <summary>
        /// Computed once from both ids; Equals and GetHashCode use nothing else.
        /// </summary>
        readonly string taskKey = null;

        private DataContracts.Task taskField = null;

        public Task(DataContracts.Task task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            taskField = task;
            // The wrapped contract must be assigned before this call, as its ids feed the key.
            taskKey = this.GetKey(task.ProjectId, task.TaskId);
        }

        public bool BillingAllowed { get { return taskField.BillingAllowed; } }
        public string DefaultBillingDescription { get { return taskField.DefaultBillingDescription; } }
        public string DefaultTransactionDescription { get { return taskField.DefaultTransactionDescription; } }
        public bool ExpenseAllowed { get { return taskField.ExpenseAllowed; } }
        public int ParentNumber { get { return taskField.ParentNumber; } }
        public string ProjectId { get { return taskField.ProjectId; } }
        public int Sequence { get { return taskField.Sequence; } }
        public string TaskDescription { get { return taskField.TaskDescription; } }
        public string TaskId { get { return taskField.TaskId; } }
        public int TaskLevel { get { return taskField.TaskLevel; } }
        public int TaskNumber { get { return taskField.TaskNumber; } }
        public bool TimeAllowed { get { return taskField.TimeAllowed; } }

        /// <summary>
        /// Creates a new wrapper per conversion; wrappers of the same ids still compare equal.
        /// </summary>
        public static implicit operator Task(DataContracts.Task task)
        {
            if (task == null)
            {
                return null;
            }

            return new Task(task);
        }

        /// <summary>
        /// Gives back the exact contract instance held, not a rebuilt one.
        /// </summary>
        public static implicit operator DataContracts.Task(Task task)
        {
            if (ReferenceEquals(task, null))
            {
                return null;
            }

            return task.taskField;
        }

        /// <summary>
        /// Object.Equals handles null operands itself and otherwise reaches Equals(Task).
        /// </summary>
        public static bool operator ==(Task task1, Task task2)
        {
            return Object.Equals(task1, task2);
        }

        public static bool operator !=(Task task1, Task task2)
        {
            return !(task1 == task2);
        }

        #region IEquatable<Task>

        public bool Equals(Task other)
        {
            // ReferenceEquals here, since == would loop back into Equals.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return taskKey == other.taskKey;
        }

        #endregion

        #region object overrides

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as Task);
        }

        /// <summary>
        /// Consistent with Equals because both rely solely on taskKey.
        /// </summary>
        public override int GetHashCode()
        {
            return taskKey.GetHashCode();
        }

        #endregion
    }
}
