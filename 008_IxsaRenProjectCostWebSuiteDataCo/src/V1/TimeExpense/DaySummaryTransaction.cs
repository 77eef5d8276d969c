/*
 * Describes one transaction of a day as a V1 JSON contract, with project and task identity, hours
 * and expense amount, status flags and the cost categories allowed. It converts to and from the V2
 * DaySummaryTransaction. Both conversions build a new object and assign the nineteen properties
 * one by one, so the two objects share only string references. Null converts to null in both
 * directions.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class DaySummaryTransaction
	{
		/// <summary>
		/// The three Allow…CostCategory flags are copied separately, and nothing here ties them to
		/// CostCategoryString.
		/// </summary>
		[JsonProperty("AllowLaborCostCategory")]
		public bool AllowLaborCostCategory { get; set; }

		[JsonProperty("AllowNewTransaction")]
		public bool AllowNewTransaction { get; set; }

		[JsonProperty("AllowPurchaseCostCategory")]
		public bool AllowPurchaseCostCategory { get; set; }

		[JsonProperty("AllowSubcontractCostCategory")]
		public bool AllowSubcontractCostCategory { get; set; }

		[JsonProperty("CostCategoryString")]
		public string CostCategoryString { get; set; }

		[JsonProperty("ExpenseAmount")]
		public decimal ExpenseAmount { get; set; }

		[JsonProperty("Hours")]
		public decimal Hours { get; set; }

		[JsonProperty("ProjectDescription")]
		public string ProjectDescription { get; set; }

		[JsonProperty("ProjectId")]
		public string ProjectId { get; set; }

		[JsonProperty("SubCostCategoryString")]
		public string SubCostCategoryString { get; set; }

		[JsonProperty("TaskDescription")]
		public string TaskDescription { get; set; }

		[JsonProperty("TaskId")]
		public string TaskId { get; set; }

		[JsonProperty("TaskNumber")]
		public int TaskNumber { get; set; }

		/// <summary>
		/// Uses DateOnlyConverter for JSON, matching DaySummary.Date.
		/// </summary>
		[JsonConverter(typeof(DateOnlyConverter))]
		[JsonProperty("TransactionDate")]
		public DateTime TransactionDate { get; set; }

		[JsonProperty("TransactionDescription")]
		public string TransactionDescription { get; set; }

		/// <summary>
		/// Copied independently of TransactionIsRejected, so every combination of the two flags
		/// survives conversion.
		/// </summary>
		[JsonProperty("TransactionIsClosed")]
		public bool TransactionIsClosed { get; set; }

		[JsonProperty("TransactionIsRejected")]
		public bool TransactionIsRejected { get; set; }

		[JsonProperty("TransactionNumber")]
		public int TransactionNumber { get; set; }

		/// <summary>
		/// Assigned directly in both conversions, so V1 and V2 must use the same TransactionType or
		/// have a conversion between the two.
		/// </summary>
		[JsonProperty("TransactionType")]
		public TransactionType TransactionType { get; set; }

		/// <summary>
		/// Creates the V2 form. A property added to either class must also be mapped here and in
		/// the reverse operator, or it stays at its default after conversion.
		/// </summary>
		public static implicit operator V2.TimeExpense.DaySummaryTransaction(DaySummaryTransaction v1) 
		{
			// Null stays null rather than becoming an empty transaction.
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.DaySummaryTransaction();
			v2.AllowLaborCostCategory = v1.AllowLaborCostCategory;
			v2.AllowNewTransaction = v1.AllowNewTransaction;
			v2.AllowPurchaseCostCategory = v1.AllowPurchaseCostCategory;
			v2.AllowSubcontractCostCategory = v1.AllowSubcontractCostCategory;
			v2.CostCategoryString = v1.CostCategoryString;
			v2.ExpenseAmount = v1.ExpenseAmount;
			v2.Hours = v1.Hours;
			v2.ProjectDescription = v1.ProjectDescription;
			v2.ProjectId = v1.ProjectId;
			v2.SubCostCategoryString = v1.SubCostCategoryString;
			v2.TaskDescription = v1.TaskDescription;
			v2.TaskId = v1.TaskId;
			v2.TaskNumber = v1.TaskNumber;
			v2.TransactionDate = v1.TransactionDate;
			v2.TransactionDescription = v1.TransactionDescription;
			v2.TransactionIsClosed = v1.TransactionIsClosed;
			v2.TransactionIsRejected = v1.TransactionIsRejected;
			v2.TransactionNumber = v1.TransactionNumber;
			v2.TransactionType = v1.TransactionType;

			return v2;
		}

		/// <summary>
		/// Mirrors the operator above, mapping the same nineteen properties back onto a new V1
		/// object.
		/// </summary>
		public static implicit operator DaySummaryTransaction(V2.TimeExpense.DaySummaryTransaction v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new DaySummaryTransaction();
			v1.AllowLaborCostCategory = v2.AllowLaborCostCategory;
			v1.AllowNewTransaction = v2.AllowNewTransaction;
			v1.AllowPurchaseCostCategory = v2.AllowPurchaseCostCategory;
			v1.AllowSubcontractCostCategory = v2.AllowSubcontractCostCategory;
			v1.CostCategoryString = v2.CostCategoryString;
			v1.ExpenseAmount = v2.ExpenseAmount;
			v1.Hours = v2.Hours;
			v1.ProjectDescription = v2.ProjectDescription;
			v1.ProjectId = v2.ProjectId;
			v1.SubCostCategoryString = v2.SubCostCategoryString;
			v1.TaskDescription = v2.TaskDescription;
			v1.TaskId = v2.TaskId;
			v1.TaskNumber = v2.TaskNumber;
			v1.TransactionDate = v2.TransactionDate;
			v1.TransactionDescription = v2.TransactionDescription;
			v1.TransactionIsClosed = v2.TransactionIsClosed;
			v1.TransactionIsRejected = v2.TransactionIsRejected;
			v1.TransactionNumber = v2.TransactionNumber;
			v1.TransactionType = v2.TransactionType;

			return v1;
		}
	}
}
