/*
 * Wraps a data-contract project in a client-side object whose equality and hash code depend only
 * on a key that GetKey derives from ProjectId. Properties read through to the wrapped contract,
 * implicit conversions go both ways, and Allowed decides whether a transaction type may be
 * charged.
 */
using TransactionType = IxsaRen.ProjectCost.WebSuite.DataContracts.TransactionType;
using System;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using DataContracts = IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class Project : IEquatable<Project>
    {
        /// <summary>
        /// Set once in the constructor; two wrappers with the same ProjectId compare equal even if
        /// they wrap different contract instances.
        /// </summary>
        readonly string projectKey = null;

        private DataContracts.Project projectField = null;

        public Project(DataContracts.Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            projectField = project;
            projectKey = this.GetKey(project.ProjectId);

            // Every new wrapper starts false; this class never changes it afterwards.
            TasksRetrieved = false;
        }

        public bool ExpenseAllowed { get { return projectField.ExpenseAllowed; } }
        public string ProjectDescription { get { return projectField.ProjectDescription; } }
        public string ProjectId { get { return projectField.ProjectId; } }
        public int ProjectNumber { get { return projectField.ProjectNumber; } }
        public bool TasksRetrieved { get; set; }
        public bool TimeAllowed { get { return projectField.TimeAllowed; } }

        /// <summary>
        /// Null converts to null instead of throwing; each conversion creates a new wrapper, equal
        /// by key to earlier ones.
        /// </summary>
        public static implicit operator Project(DataContracts.Project project)
        {
            if (project == null)
            {
                return null;
            }

            return new Project(project);
        }

        /// <summary>
        /// Returns the wrapped contract instance itself.
        /// </summary>
        public static implicit operator DataContracts.Project(Project project)
        {
            if (ReferenceEquals(project, null))
            {
                return null;
            }

            return project.projectField;
        }

        /// <summary>
        /// Object.Equals gives true for two nulls and false for one, otherwise ends in the key
        /// comparison.
        /// </summary>
        public static bool operator ==(Project project1, Project project2)
        {
            return Object.Equals(project1, project2);
        }

        public static bool operator !=(Project project1, Project project2)
        {
            return !(project1 == project2);
        }

        /// <summary>
        /// Only Expense and Time can pass, e.g. Time with TimeAllowed false gives false whatever
        /// ExpenseAllowed says; other types always give false.
        /// </summary>
        public bool Allowed(TransactionType transactionType)
        {
            return transactionType == TransactionType.Expense && ExpenseAllowed ||
                transactionType == TransactionType.Time && TimeAllowed;
        }

        #region IEquatable<Project>

        public bool Equals(Project other)
        {
            // ReferenceEquals avoids ==, which calls back into Equals.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return projectKey == other.projectKey;
        }

        #endregion

        #region object overrides

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as Project);
        }

        public override int GetHashCode()
        {
            return projectKey.GetHashCode();
        }

        #endregion
    }
}
