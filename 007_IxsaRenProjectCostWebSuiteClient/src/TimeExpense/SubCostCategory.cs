/*
 * Wraps a sub cost category data contract for client use. It gives read-only access to the
 * contract's number and string, and value equality through a key derived from the contract's cost
 * category and number. Implicit conversions go between contract and wrapper, mapping null to null.
 * ToString yields the category string.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public class SubCostCategory : IEquatable<SubCostCategory>
    {
        /// <summary>
        /// Taken from the contract's own CostCategory and SubCostCategoryNumber at construction.
        /// The wrapper's CostCategory property below plays no part in it.
        /// </summary>
        readonly string subCostCategoryKey;
        DataContracts.SubCostCategory subCostCategoryField;

        public SubCostCategory(DataContracts.SubCostCategory subCostCategory)
        {
            if (subCostCategory == null) throw new ArgumentNullException("subCostCategory");

            this.subCostCategoryField = subCostCategory;
            subCostCategoryKey = this.GetKey(subCostCategory.CostCategory, subCostCategory.SubCostCategoryNumber);
        }

        /// <summary>
        /// An auto-property held on the wrapper only. It starts unset, is neither copied from nor
        /// written to the wrapped contract, and does not affect equality or hashing.
        /// </summary>
        public DataContracts.CostCategory CostCategory { get; set; }

        public int SubCostCategoryNumber { get { return subCostCategoryField.SubCostCategoryNumber; } }

        public string SubCostCategoryString { get { return subCostCategoryField.SubCostCategoryString; } }

        public static implicit operator SubCostCategory(DataContracts.SubCostCategory subCostCategory)
        {
            if (subCostCategory == null) return null;
            return new SubCostCategory(subCostCategory);
        }

        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.SubCostCategory(SubCostCategory subCostCategory)
        {
            if (subCostCategory == null) return null;
            return subCostCategory.subCostCategoryField;
        }

        public static bool operator ==(SubCostCategory subCostCategory1, SubCostCategory subCostCategory2)
        {
            return Equals(subCostCategory1, subCostCategory2);
        }

        public static bool operator !=(SubCostCategory subCostCategory1, SubCostCategory subCostCategory2)
        {
            return !(subCostCategory1 == subCostCategory2);
        }

        public bool Equals(SubCostCategory other)
        {
            // Casting to object keeps these checks as plain reference tests instead of recursing
            // through the overloaded == operator.
            if ((object)other == null) return false;
            if ((object)other == (object)this) return true;
            return subCostCategoryKey == other.subCostCategoryKey;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as SubCostCategory);
        }

        public override int GetHashCode()
        {
            // Hashes the same key that Equals compares, so equal instances always give equal hash
            // codes.
            return subCostCategoryKey.GetHashCode();
        }

        public override string ToString()
        {
            return subCostCategoryField.SubCostCategoryString;
        }
    }
}
