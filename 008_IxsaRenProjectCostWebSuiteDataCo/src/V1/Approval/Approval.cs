/*
 * Defines the version 1 approval data contracts and converts each of them to and from the matching
 * version 2 type through implicit operators. Each type's JSON shape comes from its `JsonProperty`
 * attributes. Each contract class copies its listed members field by field into a new object. Each
 * collection class builds a new collection and converts its elements one at a time through the
 * element's own operator. Every operator maps null to null, so a null anywhere in a V1 graph stays
 * null in V2 and back, and is never turned into an empty object or list.
 */
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval;
using System;
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Approval
{
    /// <summary>
    /// Holds V1 customers and can be converted in either direction to the V2 customer collection.
    /// The conversion builds a new collection rather than reusing the source list.
    /// </summary>
    public class CustomerCollection : System.Collections.ObjectModel.Collection<V1.Approval.Customer>
    {

        /// <summary>
        /// Builds the V2 list by adding each V1 customer in turn. `Add` takes a V2 customer, so
        /// every element goes through `Customer`'s implicit operator below and becomes a new V2
        /// object. Order and count are kept: for a source of three items whose second is null, the
        /// result has three items with null at index 1, because that operator returns null for
        /// null.
        /// </summary>
        public static implicit operator V2.Approval.CustomerCollection(CustomerCollection v1)
        {
            // A null source collection yields null rather than an empty V2 collection, so callers
            // must still check the result.
            if (v1 == null)
            {
                return null;
            }
            var v2 = new V2.Approval.CustomerCollection();
            foreach (var obj in v1)
            {
                v2.Add(obj);
            }
            return v2;
        }
        /// <summary>
        /// Mirror of the operator above. Each V2 customer is turned back into a new V1 `Customer`
        /// by the reverse element operator, so a round trip yields equal values in distinct
        /// objects.
        /// </summary>
        public static implicit operator CustomerCollection(V2.Approval.CustomerCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }
            var v1 = new CustomerCollection();
            foreach (var obj in v2)
            {
                v1.Add(obj);
            }
            return v1;
        }
    }

    /// <summary>
    /// Holds V1 hierarchy nodes, which `GetApprovalDataResponse` uses for both its task and user
    /// hierarchies. It converts both ways in the same element-by-element manner as
    /// `CustomerCollection`.
    /// </summary>
    public class HierarchyNodeCollection : System.Collections.ObjectModel.Collection<V1.Approval.HierarchyNode>
    {

        /// <summary>
        /// Each node is converted through `HierarchyNode`'s operator, which copies all seven node
        /// fields. The result has the same order and length as the source, and parent links given
        /// by `ParentNodeNumber` keep their numbers.
        /// </summary>
        public static implicit operator V2.Approval.HierarchyNodeCollection(HierarchyNodeCollection v1)
        {
            if (v1 == null)
            {
                return null;
            }
            var v2 = new V2.Approval.HierarchyNodeCollection();
            foreach (var obj in v1)
            {
                v2.Add(obj);
            }
            return v2;
        }
        /// <summary>
        /// The null check comes before construction, so no empty collection is produced for a
        /// missing hierarchy.
        /// </summary>
        public static implicit operator HierarchyNodeCollection(V2.Approval.HierarchyNodeCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }
            var v1 = new HierarchyNodeCollection();
            foreach (var obj in v2)
            {
                v1.Add(obj);
            }
            return v1;
        }
    }

    /// <summary>
    /// Carries the transactions sent in `SaveTransactionsRequest`. The two operators let a V1
    /// request hand its list to V2 code and take a V2 list back.
    /// </summary>
    public class SaveTransactionCollection : System.Collections.ObjectModel.Collection<V1.Approval.SaveTransaction>
    {

        /// <summary>
        /// Every element passes through `SaveTransaction`'s operator, which builds a new V2 object.
        /// Changes made later to the V2 list or its items therefore do not touch the V1 source
        /// items.
        /// </summary>
        public static implicit operator V2.Approval.SaveTransactionCollection(SaveTransactionCollection v1)
        {
            if (v1 == null)
            {
                return null;
            }
            var v2 = new V2.Approval.SaveTransactionCollection();
            foreach (var obj in v1)
            {
                v2.Add(obj);
            }
            return v2;
        }
        public static implicit operator SaveTransactionCollection(V2.Approval.SaveTransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }
            var v1 = new SaveTransactionCollection();
            foreach (var obj in v2)
            {
                v1.Add(obj);
            }
            return v1;
        }
    }

    /// <summary>
    /// Carries the per-transaction errors returned in `SaveTransactionsResponse`. Both directions
    /// preserve element order, so the nth error keeps its position.
    /// </summary>
    public class SaveTransactionErrorCollection : System.Collections.ObjectModel.Collection<V1.Approval.SaveTransactionError>
    {

        /// <summary>
        /// Each error is rebuilt with its message and transaction number only, through
        /// `SaveTransactionError`'s operator.
        /// </summary>
        public static implicit operator V2.Approval.SaveTransactionErrorCollection(SaveTransactionErrorCollection v1)
        {
            if (v1 == null)
            {
                return null;
            }
            var v2 = new V2.Approval.SaveTransactionErrorCollection();
            foreach (var obj in v1)
            {
                v2.Add(obj);
            }
            return v2;
        }
        public static implicit operator SaveTransactionErrorCollection(V2.Approval.SaveTransactionErrorCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }
            var v1 = new SaveTransactionErrorCollection();
            foreach (var obj in v2)
            {
                v1.Add(obj);
            }
            return v1;
        }
    }

    /// <summary>
    /// Carries the summary rows shared by the approval, invoice and rejection responses. Its
    /// operators are what let those responses assign this list straight to a V2 property of the
    /// matching collection type.
    /// </summary>
    public class SummaryTransactionCollection : System.Collections.ObjectModel.Collection<V1.Approval.SummaryTransaction>
    {

        /// <summary>
        /// Follows the same pattern as the other collections: null gives null, otherwise a new V2
        /// list is filled element by element. `Add` relies on an implicit conversion from the V1
        /// `SummaryTransaction` to the V2 element type.
        /// </summary>
        public static implicit operator V2.Approval.SummaryTransactionCollection(SummaryTransactionCollection v1)
        {
            if (v1 == null)
            {
                return null;
            }
            var v2 = new V2.Approval.SummaryTransactionCollection();
            foreach (var obj in v1)
            {
                v2.Add(obj);
            }
            return v2;
        }
        public static implicit operator SummaryTransactionCollection(V2.Approval.SummaryTransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }
            var v1 = new SummaryTransactionCollection();
            foreach (var obj in v2)
            {
                v1.Add(obj);
            }
            return v1;
        }
    }

    /// <summary>
    /// Carries the rows returned by `GetTransactionsResponse`. It converts to and from V2 in the
    /// same element-wise way as the other collections.
    /// </summary>
    public class TransactionCollection : System.Collections.ObjectModel.Collection<V1.Approval.Transaction>
    {

        /// <summary>
        /// Builds a new V2 list in source order. A null input returns null.
        /// </summary>
        public static implicit operator V2.Approval.TransactionCollection(TransactionCollection v1)
        {
            if (v1 == null)
            {
                return null;
            }
            var v2 = new V2.Approval.TransactionCollection();
            foreach (var obj in v1)
            {
                v2.Add(obj);
            }
            return v2;
        }
        public static implicit operator TransactionCollection(V2.Approval.TransactionCollection v2)
        {
            if (v2 == null)
            {
                return null;
            }
            var v1 = new TransactionCollection();
            foreach (var obj in v2)
            {
                v1.Add(obj);
            }
            return v1;
        }
    }

    /// <summary>
    /// Customer entry listed in `GetInvoiceDataResponse`. Its two operators are what the customer
    /// collection calls for each element.
    /// </summary>
    public class Customer
    {
        /// <summary>
        /// The JSON key is fixed by the attribute, so renaming the C# property does not change the
        /// wire name.
        /// </summary>
        [JsonProperty("CustomerId")]
        public string CustomerId { get; set; }

        [JsonProperty("CustomerName")]
        public string CustomerName { get; set; }

        /// <summary>
        /// As a non-nullable int, it reads as 0 when the value is absent and can never carry null
        /// across the V1/V2 boundary.
        /// </summary>
        [JsonProperty("CustomerNumber")]
        public int CustomerNumber { get; set; }

        /// <summary>
        /// Copies the three fields into a new V2 object. Only these members are carried over;
        /// nothing else on the V2 type is set.
        /// </summary>
        public static implicit operator V2.Approval.Customer(Customer v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.Customer()
            {
                CustomerId = v1.CustomerId,
                CustomerName = v1.CustomerName,
                CustomerNumber = v1.CustomerNumber,
            };
        }
        /// <summary>
        /// Reads only these three members from the V2 object, so any other data on it is dropped
        /// when converting back to V1.
        /// </summary>
        public static implicit operator Customer(V2.Approval.Customer v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new Customer()
            {
                CustomerId = v2.CustomerId,
                CustomerName = v2.CustomerName,
                CustomerNumber = v2.CustomerNumber,
            };
        }
    }

    /// <summary>
    /// Response carrying pay groups, summary rows and two hierarchies, the task one and the user
    /// one. Both hierarchies use the same node collection type.
    /// </summary>
    public class GetApprovalDataResponse
    {
        [JsonProperty("PayGroups")]
        public PayGroupCollection PayGroups { get; set; }

        [JsonProperty("SummaryTransactions")]
        public SummaryTransactionCollection SummaryTransactions { get; set; }

        [JsonProperty("TaskHierarchy")]
        public HierarchyNodeCollection TaskHierarchy { get; set; }

        [JsonProperty("UserHierarchy")]
        public HierarchyNodeCollection UserHierarchy { get; set; }

        /// <summary>
        /// Members are assigned with no cast. Where a V2 property's type is one of the collections
        /// defined above, the assignment runs that collection's implicit operator and so yields a
        /// new list. `PayGroups` has no operator in this file and is assigned as it stands.
        /// </summary>
        public static implicit operator V2.Approval.GetApprovalDataResponse(GetApprovalDataResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.GetApprovalDataResponse()
            {
                PayGroups = v1.PayGroups,
                SummaryTransactions = v1.SummaryTransactions,
                TaskHierarchy = v1.TaskHierarchy,
                UserHierarchy = v1.UserHierarchy,
            };
        }
        /// <summary>
        /// The reverse direction assigns the same four members, so a null list on the V2 side stays
        /// null on V1.
        /// </summary>
        public static implicit operator GetApprovalDataResponse(V2.Approval.GetApprovalDataResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new GetApprovalDataResponse()
            {
                PayGroups = v2.PayGroups,
                SummaryTransactions = v2.SummaryTransactions,
                TaskHierarchy = v2.TaskHierarchy,
                UserHierarchy = v2.UserHierarchy,
            };
        }
    }

    /// <summary>
    /// Response carrying the customer list, pay groups and summary rows. Its operators copy these
    /// three members only.
    /// </summary>
    public class GetInvoiceDataResponse
    {
        [JsonProperty("CustomerList")]
        public CustomerCollection CustomerList { get; set; }

        [JsonProperty("PayGroups")]
        public PayGroupCollection PayGroups { get; set; }

        [JsonProperty("SummaryTransactions")]
        public SummaryTransactionCollection SummaryTransactions { get; set; }

        /// <summary>
        /// `CustomerList` and `SummaryTransactions` are set by plain assignment, which goes through
        /// the collection operators above whenever the target property has the V2 collection type.
        /// </summary>
        public static implicit operator V2.Approval.GetInvoiceDataResponse(GetInvoiceDataResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.GetInvoiceDataResponse()
            {
                CustomerList = v1.CustomerList,
                PayGroups = v1.PayGroups,
                SummaryTransactions = v1.SummaryTransactions,
            };
        }
        public static implicit operator GetInvoiceDataResponse(V2.Approval.GetInvoiceDataResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new GetInvoiceDataResponse()
            {
                CustomerList = v2.CustomerList,
                PayGroups = v2.PayGroups,
                SummaryTransactions = v2.SummaryTransactions,
            };
        }
    }

    /// <summary>
    /// Response carrying pay groups and summary rows, the same two members as the approval response
    /// without its hierarchies.
    /// </summary>
    public class GetRejectionsDataResponse
    {
        [JsonProperty("PayGroups")]
        public PayGroupCollection PayGroups { get; set; }

        [JsonProperty("SummaryTransactions")]
        public SummaryTransactionCollection SummaryTransactions { get; set; }

        /// <summary>
        /// A null response maps to null. Otherwise both members are assigned into a new V2
        /// response.
        /// </summary>
        public static implicit operator V2.Approval.GetRejectionsDataResponse(GetRejectionsDataResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.GetRejectionsDataResponse()
            {
                PayGroups = v1.PayGroups,
                SummaryTransactions = v1.SummaryTransactions,
            };
        }
        public static implicit operator GetRejectionsDataResponse(V2.Approval.GetRejectionsDataResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new GetRejectionsDataResponse()
            {
                PayGroups = v2.PayGroups,
                SummaryTransactions = v2.SummaryTransactions,
            };
        }
    }

    /// <summary>
    /// Request asking for transactions by company, with the lookup mode set by `GetTransactionsBy`
    /// and a numeric parent.
    /// </summary>
    public class GetTransactionsRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// The enum value is copied directly in both operators, with no mapping between versions.
        /// </summary>
        [JsonProperty("GetTransactionsBy")]
        public GetTransactionsBy GetTransactionsBy { get; set; }

        /// <summary>
        /// As an int, it defaults to 0 when omitted from the JSON, and the operators copy that 0
        /// unchanged.
        /// </summary>
        [JsonProperty("ParentNumber")]
        public int ParentNumber { get; set; }

        /// <summary>
        /// Copies the three request fields into a new V2 request. A null request becomes null.
        /// </summary>
        public static implicit operator V2.Approval.GetTransactionsRequest(GetTransactionsRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.GetTransactionsRequest()
            {
                CompanyId = v1.CompanyId,
                GetTransactionsBy = v1.GetTransactionsBy,
                ParentNumber = v1.ParentNumber,
            };
        }
        public static implicit operator GetTransactionsRequest(V2.Approval.GetTransactionsRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new GetTransactionsRequest()
            {
                CompanyId = v2.CompanyId,
                GetTransactionsBy = v2.GetTransactionsBy,
                ParentNumber = v2.ParentNumber,
            };
        }
    }

    /// <summary>
    /// Response wrapping a single transaction list.
    /// </summary>
    public class GetTransactionsResponse
    {
        [JsonProperty("Transactions")]
        public TransactionCollection Transactions { get; set; }

        /// <summary>
        /// The list is assigned directly. If the V2 property is a V2 `TransactionCollection`, this
        /// runs the collection operator and builds a new list, and a null list stays null.
        /// </summary>
        public static implicit operator V2.Approval.GetTransactionsResponse(GetTransactionsResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.GetTransactionsResponse()
            {
                Transactions = v1.Transactions,
            };
        }
        public static implicit operator GetTransactionsResponse(V2.Approval.GetTransactionsResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new GetTransactionsResponse()
            {
                Transactions = v2.Transactions,
            };
        }
    }

    /// <summary>
    /// One node of a task or user hierarchy. `ParentNodeNumber` holds the `NodeNumber` of its
    /// parent and `Sequence` holds an order value.
    /// </summary>
    public class HierarchyNode
    {
        /// <summary>
        /// The enum is assigned directly in both operators and is not translated.
        /// </summary>
        [JsonProperty("HierarchyType")]
        public HierarchyType HierarchyType { get; set; }

        [JsonProperty("NodeDescription")]
        public string NodeDescription { get; set; }

        [JsonProperty("NodeId")]
        public string NodeId { get; set; }

        [JsonProperty("NodeNumber")]
        public int NodeNumber { get; set; }

        [JsonProperty("NodeType")]
        public int NodeType { get; set; }

        [JsonProperty("ParentNodeNumber")]
        public int ParentNodeNumber { get; set; }

        [JsonProperty("Sequence")]
        public int Sequence { get; set; }

        /// <summary>
        /// Copies all seven fields into a new V2 node. The collection operators call this once for
        /// each node.
        /// </summary>
        public static implicit operator V2.Approval.HierarchyNode(HierarchyNode v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.HierarchyNode()
            {
                HierarchyType = v1.HierarchyType,
                NodeDescription = v1.NodeDescription,
                NodeId = v1.NodeId,
                NodeNumber = v1.NodeNumber,
                NodeType = v1.NodeType,
                ParentNodeNumber = v1.ParentNodeNumber,
                Sequence = v1.Sequence,
            };
        }
        /// <summary>
        /// Builds a new V1 node from the same seven V2 members. Values match the source but the
        /// object is distinct.
        /// </summary>
        public static implicit operator HierarchyNode(V2.Approval.HierarchyNode v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new HierarchyNode()
            {
                HierarchyType = v2.HierarchyType,
                NodeDescription = v2.NodeDescription,
                NodeId = v2.NodeId,
                NodeNumber = v2.NodeNumber,
                NodeType = v2.NodeType,
                ParentNodeNumber = v2.ParentNodeNumber,
                Sequence = v2.Sequence,
            };
        }
    }

    /// <summary>
    /// One transaction's changes sent for saving: approval states, billing amounts, notes, reason
    /// and attachment changes.
    /// </summary>
    public class SaveTransaction
    {
        [JsonProperty("AttachmentsAdded")]
        public bool AttachmentsAdded { get; set; }

        [JsonProperty("BillingApprovalState")]
        public ApprovalState BillingApprovalState { get; set; }

        [JsonProperty("BillingDescription")]
        public string BillingDescription { get; set; }

        /// <summary>
        /// The amounts and `HoursPaid` are nullable decimals. The operators carry null through
        /// unchanged, so an unset amount never becomes 0.
        /// </summary>
        [JsonProperty("BillingExtendedAmount")]
        public decimal? BillingExtendedAmount { get; set; }

        [JsonProperty("BillingQuantity")]
        public decimal? BillingQuantity { get; set; }

        [JsonProperty("BillingUnitAmount")]
        public decimal? BillingUnitAmount { get; set; }

        /// <summary>
        /// Assigned directly in both operators; this file defines no conversion operator for this
        /// collection.
        /// </summary>
        [JsonProperty("ChangedAttachments")]
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        [JsonProperty("CostApprovalState")]
        public ApprovalState CostApprovalState { get; set; }

        [JsonProperty("HoursPaid")]
        public decimal? HoursPaid { get; set; }

        /// <summary>
        /// `NoteOperation` travels alongside `NoteText`, and both members are copied unchanged in
        /// both directions.
        /// </summary>
        [JsonProperty("NoteOperation")]
        public NoteOperation NoteOperation { get; set; }

        [JsonProperty("NoteText")]
        public string NoteText { get; set; }

        [JsonProperty("ReasonCodeId")]
        public string ReasonCodeId { get; set; }

        [JsonProperty("ReasonNote")]
        public string ReasonNote { get; set; }

        /// <summary>
        /// Serialized through `DateOnlyConverter` rather than the serializer's default `DateTime`
        /// handling. Null is kept as null by both operators.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty("TransactionDate")]
        public DateTime? TransactionDate { get; set; }

        [JsonProperty("TransactionDescription")]
        public string TransactionDescription { get; set; }

        /// <summary>
        /// The key that ties this transaction to any error reported for it, through the matching
        /// `TransactionNumber` in `SaveTransactionError`.
        /// </summary>
        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// Copies all sixteen members into a new V2 object. The collection operator calls this once
        /// for every element.
        /// </summary>
        public static implicit operator V2.Approval.SaveTransaction(SaveTransaction v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.SaveTransaction()
            {
                AttachmentsAdded = v1.AttachmentsAdded,
                BillingApprovalState = v1.BillingApprovalState,
                BillingDescription = v1.BillingDescription,
                BillingExtendedAmount = v1.BillingExtendedAmount,
                BillingQuantity = v1.BillingQuantity,
                BillingUnitAmount = v1.BillingUnitAmount,
                ChangedAttachments = v1.ChangedAttachments,
                CostApprovalState = v1.CostApprovalState,
                HoursPaid = v1.HoursPaid,
                NoteOperation = v1.NoteOperation,
                NoteText = v1.NoteText,
                ReasonCodeId = v1.ReasonCodeId,
                ReasonNote = v1.ReasonNote,
                TransactionDate = v1.TransactionDate,
                TransactionDescription = v1.TransactionDescription,
                TransactionNumber = v1.TransactionNumber,
            };
        }
        /// <summary>
        /// Reads back the same sixteen members. Any V2 member not listed here is ignored when
        /// converting to V1.
        /// </summary>
        public static implicit operator SaveTransaction(V2.Approval.SaveTransaction v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new SaveTransaction()
            {
                AttachmentsAdded = v2.AttachmentsAdded,
                BillingApprovalState = v2.BillingApprovalState,
                BillingDescription = v2.BillingDescription,
                BillingExtendedAmount = v2.BillingExtendedAmount,
                BillingQuantity = v2.BillingQuantity,
                BillingUnitAmount = v2.BillingUnitAmount,
                ChangedAttachments = v2.ChangedAttachments,
                CostApprovalState = v2.CostApprovalState,
                HoursPaid = v2.HoursPaid,
                NoteOperation = v2.NoteOperation,
                NoteText = v2.NoteText,
                ReasonCodeId = v2.ReasonCodeId,
                ReasonNote = v2.ReasonNote,
                TransactionDate = v2.TransactionDate,
                TransactionDescription = v2.TransactionDescription,
                TransactionNumber = v2.TransactionNumber,
            };
        }
    }

    /// <summary>
    /// Error for one transaction, matched to it by `TransactionNumber`.
    /// </summary>
    public class SaveTransactionError
    {
        [JsonProperty("ErrorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// Copies the message and the number. A null error stays null, which keeps its position
        /// when a whole error list is converted.
        /// </summary>
        public static implicit operator V2.Approval.SaveTransactionError(SaveTransactionError v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.SaveTransactionError()
            {
                ErrorMessage = v1.ErrorMessage,
                TransactionNumber = v1.TransactionNumber,
            };
        }
        public static implicit operator SaveTransactionError(V2.Approval.SaveTransactionError v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new SaveTransactionError()
            {
                ErrorMessage = v2.ErrorMessage,
                TransactionNumber = v2.TransactionNumber,
            };
        }
    }

    /// <summary>
    /// Request saving a batch of transactions for one company.
    /// </summary>
    public class SaveTransactionsRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        [JsonProperty("Transactions")]
        public SaveTransactionCollection Transactions { get; set; }

        /// <summary>
        /// The transaction list is assigned directly. If the V2 property is the V2
        /// `SaveTransactionCollection`, that collection operator runs and every transaction is
        /// rebuilt.
        /// </summary>
        public static implicit operator V2.Approval.SaveTransactionsRequest(SaveTransactionsRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.SaveTransactionsRequest()
            {
                CompanyId = v1.CompanyId,
                Transactions = v1.Transactions,
            };
        }
        public static implicit operator SaveTransactionsRequest(V2.Approval.SaveTransactionsRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new SaveTransactionsRequest()
            {
                CompanyId = v2.CompanyId,
                Transactions = v2.Transactions,
            };
        }
    }

    /// <summary>
    /// Response listing the errors from a save. It has no other members.
    /// </summary>
    public class SaveTransactionsResponse
    {
        [JsonProperty("Errors")]
        public SaveTransactionErrorCollection Errors { get; set; }

        /// <summary>
        /// A null response maps to null. A null `Errors` list also stays null and is not replaced
        /// by an empty list.
        /// </summary>
        public static implicit operator V2.Approval.SaveTransactionsResponse(SaveTransactionsResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }
            return new V2.Approval.SaveTransactionsResponse()
            {
                Errors = v1.Errors,
            };
        }
        public static implicit operator SaveTransactionsResponse(V2.Approval.SaveTransactionsResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }
            return new SaveTransactionsResponse()
            {
                Errors = v2.Errors,
            };
        }
    }
}
