/*
 * Defines the version 1 request and response shapes that travel as JSON, and gives every class a
 * pair of implicit conversions to and from the class of the same name in the V2 namespace.
 * Newtonsoft attributes fix each property's JSON key, so renaming a C# property leaves the wire
 * format unchanged. Code holding either version can pass it where the other is expected without a
 * cast. Each conversion maps a null source to null, then builds a new target with its
 * parameterless constructor and assigns the listed members one by one. The classes share no state
 * and need no call order.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1 {
#pragma warning disable

using System;
using System.Collections.Generic;

using System.ComponentModel;
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;

/// <summary>
/// Environment and version details. Nulls are handled per property: AppSettings, DebugMode,
/// FileDateTime and GPCompany are left out of the JSON when null, State is always written, and
/// GPSystem, GPVersion and PCVersion follow whatever null handling the serializer settings choose.
/// </summary>
public class ExtendedInfo {
    
    /// <summary>
    /// Values are typed Object, so on read Newtonsoft fills nested JSON objects and arrays with its
    /// own token types rather than typed classes, and primitives with their plain .NET values.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("AppSettings", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public Dictionary<string, Object> AppSettings { get; set; }

    /// <summary>
    /// Nullable, so three states exist: true, false, and null. A null value is omitted on write,
    /// and a missing key on read leaves it null rather than false.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("DebugMode", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public System.Nullable<System.Boolean> DebugMode { get; set; }

    /// <summary>
    /// Omitted from the JSON when null. A missing key on read leaves it null, so consumers must
    /// handle the no-value case rather than expect a default date.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("FileDateTime", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public System.Nullable<System.DateTime> FileDateTime { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("GPCompany", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string GPCompany { get; set; }

    /// <summary>
    /// No NullValueHandling here, so a null GPSystem is written or dropped depending on the
    /// serializer settings in use; the same applies to GPVersion and PCVersion.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("GPSystem")]
    public string GPSystem { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("GPVersion")]
    public string GPVersion { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("PCVersion")]
    public string PCVersion { get; set; }

    /// <summary>
    /// Include overrides serializer settings that ignore nulls: a null State is still written as
    /// "State": null, so readers always find the key.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("State", NullValueHandling = Newtonsoft.Json.NullValueHandling.Include)]
    public string State { get; set; }

    /// <summary>
    /// Lets a V1 ExtendedInfo be used wherever a V2 one is expected. Each member is assigned
    /// directly; if a V2 member's type differs, an implicit conversion between the two types must
    /// exist for this to compile. For example, DebugMode null and State "x" become DebugMode null
    /// and State "x" on the V2 object.
    /// </summary>
    public static implicit operator V2.ExtendedInfo(ExtendedInfo v1)
    {
       if (v1 == null)
          return null;
       return new V2.ExtendedInfo()
       {
            AppSettings = v1.AppSettings,
            DebugMode = v1.DebugMode,
            FileDateTime = v1.FileDateTime,
            GPCompany = v1.GPCompany,
            GPSystem = v1.GPSystem,
            GPVersion = v1.GPVersion,
            PCVersion = v1.PCVersion,
            State = (v1.State == null) ? null : v1.State,
       };
    }

    /// <summary>
    /// Reverse of the operator above. A null V2 gives a null V1, and any V2 member not listed here
    /// is simply not read.
    /// </summary>
    public static implicit operator ExtendedInfo(V2.ExtendedInfo v2)
    {
       if (v2 == null)
          return null;
       return new ExtendedInfo()
       {
            AppSettings = v2.AppSettings,
            DebugMode = v2.DebugMode,
            FileDateTime = v2.FileDateTime,
            GPCompany = v2.GPCompany,
            GPSystem = v2.GPSystem,
            GPVersion = v2.GPVersion,
            PCVersion = v2.PCVersion,
            State = (v2.State == null) ? null : v2.State,
       };
    }

}

/// <summary>
/// Selects the reason messages of one transaction by company, transaction number and user.
/// TransactionNumber is a plain int, so a request whose JSON lacks that key deserializes with 0
/// rather than failing.
/// </summary>
public class GetReasonMessagesRequest {
    
    [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
    public string CompanyId { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("TransactionNumber")]
    public int TransactionNumber { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
    public string UserId { get; set; }

    /// <summary>
    /// Copies the three members into a new V2 request. A null CompanyId or UserId stays null, and
    /// TransactionNumber is copied as is, including 0.
    /// </summary>
    public static implicit operator V2.GetReasonMessagesRequest(GetReasonMessagesRequest v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetReasonMessagesRequest()
       {
            CompanyId = (v1.CompanyId == null) ? null : v1.CompanyId,
            TransactionNumber = v1.TransactionNumber,
            UserId = (v1.UserId == null) ? null : v1.UserId,
       };
    }

    /// <summary>
    /// Builds a V1 request from a V2 one with the same three members; a null V2 request yields null
    /// rather than an empty request.
    /// </summary>
    public static implicit operator GetReasonMessagesRequest(V2.GetReasonMessagesRequest v2)
    {
       if (v2 == null)
          return null;
       return new GetReasonMessagesRequest()
       {
            CompanyId = (v2.CompanyId == null) ? null : v2.CompanyId,
            TransactionNumber = v2.TransactionNumber,
            UserId = (v2.UserId == null) ? null : v2.UserId,
       };
    }

}

/// <summary>
/// Has the same three keys as the reason-messages request, but as a separate type it converts only
/// to and from V2.GetAttachmentListRequest.
/// </summary>
public class GetAttachmentListRequest {
    
    [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
    public string CompanyId { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("TransactionNumber")]
    public int TransactionNumber { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
    public string UserId { get; set; }

    /// <summary>
    /// Conversion to V2 that carries CompanyId, TransactionNumber and UserId across unchanged; null
    /// in gives null out.
    /// </summary>
    public static implicit operator V2.GetAttachmentListRequest(GetAttachmentListRequest v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetAttachmentListRequest()
       {
            CompanyId = (v1.CompanyId == null) ? null : v1.CompanyId,
            TransactionNumber = v1.TransactionNumber,
            UserId = (v1.UserId == null) ? null : v1.UserId,
       };
    }

    /// <summary>
    /// Conversion back from V2 with the same member mapping.
    /// </summary>
    public static implicit operator GetAttachmentListRequest(V2.GetAttachmentListRequest v2)
    {
       if (v2 == null)
          return null;
       return new GetAttachmentListRequest()
       {
            CompanyId = (v2.CompanyId == null) ? null : v2.CompanyId,
            TransactionNumber = v2.TransactionNumber,
            UserId = (v2.UserId == null) ? null : v2.UserId,
       };
    }

}

/// <summary>
/// Wraps the attachment list for one transaction. A null AttachmentList is written according to the
/// serializer settings, since no NullValueHandling is given.
/// </summary>
public class GetAttachmentListResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("AttachmentList")]
    public AttachmentCollection AttachmentList { get; set; }

    /// <summary>
    /// Assigns the collection directly to the V2 object. A null list stays null, which is different
    /// from an empty one.
    /// </summary>
    public static implicit operator V2.GetAttachmentListResponse(GetAttachmentListResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetAttachmentListResponse()
       {
            AttachmentList = v1.AttachmentList,
       };
    }

    /// <summary>
    /// Reverse mapping of the single AttachmentList member.
    /// </summary>
    public static implicit operator GetAttachmentListResponse(V2.GetAttachmentListResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetAttachmentListResponse()
       {
            AttachmentList = v2.AttachmentList,
       };
    }

}

/// <summary>
/// Requests one part of one attachment. Number and PartNumber are both int, so a key missing from
/// the JSON reads as 0 and cannot be told apart from an explicit 0.
/// </summary>
public class GetAttachmentPartRequest {
    
    [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
    public string CompanyId { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("Number")]
    public int Number { get; set; }

    /// <summary>
    /// Selects which part is returned, next to Number. The response type below carries a single
    /// AttachmentPart.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("PartNumber")]
    public int PartNumber { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("TransactionNumber")]
    public int TransactionNumber { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
    public string UserId { get; set; }

    /// <summary>
    /// Copies all five members. For example, CompanyId "A", Number 2, PartNumber 3,
    /// TransactionNumber 10 and UserId null give the same values on the V2 request.
    /// </summary>
    public static implicit operator V2.GetAttachmentPartRequest(GetAttachmentPartRequest v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetAttachmentPartRequest()
       {
            CompanyId = (v1.CompanyId == null) ? null : v1.CompanyId,
            Number = v1.Number,
            PartNumber = v1.PartNumber,
            TransactionNumber = v1.TransactionNumber,
            UserId = (v1.UserId == null) ? null : v1.UserId,
       };
    }

    /// <summary>
    /// Builds the V1 form of a part request from V2, member for member; null input yields null.
    /// </summary>
    public static implicit operator GetAttachmentPartRequest(V2.GetAttachmentPartRequest v2)
    {
       if (v2 == null)
          return null;
       return new GetAttachmentPartRequest()
       {
            CompanyId = (v2.CompanyId == null) ? null : v2.CompanyId,
            Number = v2.Number,
            PartNumber = v2.PartNumber,
            TransactionNumber = v2.TransactionNumber,
            UserId = (v2.UserId == null) ? null : v2.UserId,
       };
    }

}

/// <summary>
/// Carries the single attachment part produced for a GetAttachmentPartRequest.
/// </summary>
public class GetAttachmentPartResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("AttachmentPart")]
    public AttachmentPart AttachmentPart { get; set; }

    /// <summary>
    /// Assigns AttachmentPart directly to the V2 response; a null part stays null.
    /// </summary>
    public static implicit operator V2.GetAttachmentPartResponse(GetAttachmentPartResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetAttachmentPartResponse()
       {
            AttachmentPart = v1.AttachmentPart,
       };
    }

    /// <summary>
    /// Reverse mapping for the part response.
    /// </summary>
    public static implicit operator GetAttachmentPartResponse(V2.GetAttachmentPartResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetAttachmentPartResponse()
       {
            AttachmentPart = v2.AttachmentPart,
       };
    }

}

/// <summary>
/// Wraps the project collection returned to the caller.
/// </summary>
public class GetProjectsResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("Projects")]
    public ProjectCollection Projects { get; set; }

    /// <summary>
    /// Passes Projects across to V2 by assignment; a null response gives null, and a null Projects
    /// stays null.
    /// </summary>
    public static implicit operator V2.GetProjectsResponse(GetProjectsResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetProjectsResponse()
       {
            Projects = v1.Projects,
       };
    }

    /// <summary>
    /// Builds the V1 projects response from V2 by the same single assignment.
    /// </summary>
    public static implicit operator GetProjectsResponse(V2.GetProjectsResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetProjectsResponse()
       {
            Projects = v2.Projects,
       };
    }

}

/// <summary>
/// Asks for the rate of one currency and rate type on a given date, within a company and for a
/// user.
/// </summary>
public class GetExchangeRateRequest {
    
    [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
    public string CompanyId { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("CurrencyId")]
    public string CurrencyId { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("RateTypeId")]
    public string RateTypeId { get; set; }

    /// <summary>
    /// The converter attribute applies to this member only and takes over its reading and writing
    /// in place of Newtonsoft's default date handling. Because the property is a non-nullable
    /// DateTime, a missing key leaves DateTime.MinValue.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(IxsaRen.ProjectCost.WebSuite.DataContracts.DateOnlyConverter))]
    [Newtonsoft.Json.JsonPropertyAttribute("TransactionDate")]
    public System.DateTime TransactionDate { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
    public string UserId { get; set; }

    /// <summary>
    /// Copies all five members. The three string IDs keep null as null, and TransactionDate is
    /// assigned directly.
    /// </summary>
    public static implicit operator V2.GetExchangeRateRequest(GetExchangeRateRequest v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetExchangeRateRequest()
       {
            CompanyId = (v1.CompanyId == null) ? null : v1.CompanyId,
            CurrencyId = (v1.CurrencyId == null) ? null : v1.CurrencyId,
            RateTypeId = (v1.RateTypeId == null) ? null : v1.RateTypeId,
            TransactionDate = v1.TransactionDate,
            UserId = (v1.UserId == null) ? null : v1.UserId,
       };
    }

    /// <summary>
    /// Builds the V1 exchange-rate request from V2 with the same five members.
    /// </summary>
    public static implicit operator GetExchangeRateRequest(V2.GetExchangeRateRequest v2)
    {
       if (v2 == null)
          return null;
       return new GetExchangeRateRequest()
       {
            CompanyId = (v2.CompanyId == null) ? null : v2.CompanyId,
            CurrencyId = (v2.CurrencyId == null) ? null : v2.CurrencyId,
            RateTypeId = (v2.RateTypeId == null) ? null : v2.RateTypeId,
            TransactionDate = v2.TransactionDate,
            UserId = (v2.UserId == null) ? null : v2.UserId,
       };
    }

}

/// <summary>
/// Carries the exchange rate found for a GetExchangeRateRequest.
/// </summary>
public class GetExchangeRateResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("ExchangeRate")]
    public ExchangeRate ExchangeRate { get; set; }

    /// <summary>
    /// Assigns ExchangeRate to the V2 response; null stays null.
    /// </summary>
    public static implicit operator V2.GetExchangeRateResponse(GetExchangeRateResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetExchangeRateResponse()
       {
            ExchangeRate = v1.ExchangeRate,
       };
    }

    /// <summary>
    /// Reverse mapping of ExchangeRate from V2.
    /// </summary>
    public static implicit operator GetExchangeRateResponse(V2.GetExchangeRateResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetExchangeRateResponse()
       {
            ExchangeRate = v2.ExchangeRate,
       };
    }

}

/// <summary>
/// Wraps the collection of reason codes.
/// </summary>
public class GetReasonCodesResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("ReasonCodes")]
    public ReasonCodeCollection ReasonCodes { get; set; }

    /// <summary>
    /// Converts to V2 by assigning ReasonCodes; a null response gives null.
    /// </summary>
    public static implicit operator V2.GetReasonCodesResponse(GetReasonCodesResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetReasonCodesResponse()
       {
            ReasonCodes = v1.ReasonCodes,
       };
    }

    /// <summary>
    /// Converts from V2 by the same single assignment.
    /// </summary>
    public static implicit operator GetReasonCodesResponse(V2.GetReasonCodesResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetReasonCodesResponse()
       {
            ReasonCodes = v2.ReasonCodes,
       };
    }

}

/// <summary>
/// Holds the reason messages that answer a GetReasonMessagesRequest.
/// </summary>
public class GetReasonMessagesResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("ReasonMessages")]
    public ReasonMessageCollection ReasonMessages { get; set; }

    /// <summary>
    /// Assigns ReasonMessages to a new V2 response; null input returns null.
    /// </summary>
    public static implicit operator V2.GetReasonMessagesResponse(GetReasonMessagesResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetReasonMessagesResponse()
       {
            ReasonMessages = v1.ReasonMessages,
       };
    }

    /// <summary>
    /// Builds the V1 messages response from V2.
    /// </summary>
    public static implicit operator GetReasonMessagesResponse(V2.GetReasonMessagesResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetReasonMessagesResponse()
       {
            ReasonMessages = v2.ReasonMessages,
       };
    }

}

/// <summary>
/// Selects the record note of one transaction. It has the same keys as the other transaction
/// requests, and a missing TransactionNumber reads as 0.
/// </summary>
public class GetRecordNoteRequest {
    
    [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
    public string CompanyId { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("TransactionNumber")]
    public int TransactionNumber { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
    public string UserId { get; set; }

    /// <summary>
    /// Conversion to V2 copying CompanyId, TransactionNumber and UserId.
    /// </summary>
    public static implicit operator V2.GetRecordNoteRequest(GetRecordNoteRequest v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetRecordNoteRequest()
       {
            CompanyId = (v1.CompanyId == null) ? null : v1.CompanyId,
            TransactionNumber = v1.TransactionNumber,
            UserId = (v1.UserId == null) ? null : v1.UserId,
       };
    }

    /// <summary>
    /// Conversion from V2 with the same three members.
    /// </summary>
    public static implicit operator GetRecordNoteRequest(V2.GetRecordNoteRequest v2)
    {
       if (v2 == null)
          return null;
       return new GetRecordNoteRequest()
       {
            CompanyId = (v2.CompanyId == null) ? null : v2.CompanyId,
            TransactionNumber = v2.TransactionNumber,
            UserId = (v2.UserId == null) ? null : v2.UserId,
       };
    }

}

/// <summary>
/// Returns the note together with the transaction number it belongs to, so a reply can be matched
/// to its request.
/// </summary>
public class GetRecordNoteResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("RecordNote")]
    public RecordNote RecordNote { get; set; }

    /// <summary>
    /// A plain int, so the number is always written, and a missing key reads as 0.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("TransactionNumber")]
    public int TransactionNumber { get; set; }

    /// <summary>
    /// Copies both RecordNote and TransactionNumber to V2. A null RecordNote stays null while the
    /// number is kept.
    /// </summary>
    public static implicit operator V2.GetRecordNoteResponse(GetRecordNoteResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetRecordNoteResponse()
       {
            RecordNote = v1.RecordNote,
            TransactionNumber = v1.TransactionNumber,
       };
    }

    /// <summary>
    /// Reverse mapping of both members from V2.
    /// </summary>
    public static implicit operator GetRecordNoteResponse(V2.GetRecordNoteResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetRecordNoteResponse()
       {
            RecordNote = v2.RecordNote,
            TransactionNumber = v2.TransactionNumber,
       };
    }

}

/// <summary>
/// Wraps the task collection.
/// </summary>
public class GetTasksResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("Tasks")]
    public TaskCollection Tasks { get; set; }

    /// <summary>
    /// Assigns Tasks to the V2 response; null input gives null.
    /// </summary>
    public static implicit operator V2.GetTasksResponse(GetTasksResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.GetTasksResponse()
       {
            Tasks = v1.Tasks,
       };
    }

    /// <summary>
    /// Builds the V1 tasks response from V2.
    /// </summary>
    public static implicit operator GetTasksResponse(V2.GetTasksResponse v2)
    {
       if (v2 == null)
          return null;
       return new GetTasksResponse()
       {
            Tasks = v2.Tasks,
       };
    }

}

/// <summary>
/// Carries a single count. Being an int, it is always written, and a missing key reads as 0, the
/// same as a true count of zero.
/// </summary>
public class CountResponse {
    
    [Newtonsoft.Json.JsonPropertyAttribute("Count")]
    public int Count { get; set; }

    /// <summary>
    /// Copies Count to V2; for example Count 7 becomes Count 7.
    /// </summary>
    public static implicit operator V2.CountResponse(CountResponse v1)
    {
       if (v1 == null)
          return null;
       return new V2.CountResponse()
       {
            Count = v1.Count,
       };
    }

    /// <summary>
    /// Copies Count back from V2; a null V2 response returns null, not a response with Count 0.
    /// </summary>
    public static implicit operator CountResponse(V2.CountResponse v2)
    {
       if (v2 == null)
          return null;
       return new CountResponse()
       {
            Count = v2.Count,
       };
    }

}

/// <summary>
/// A user's default approval settings. Each member has its own class or enum type, with two plain
/// bools for display choices.
/// </summary>
public class UserApprovalDefaults {
    
    [Newtonsoft.Json.JsonPropertyAttribute("DefaultApproveBy")]
    public DefaultApproveBy DefaultApproveBy { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("DefaultIncludeApprovalType")]
    public DefaultIncludeApprovalType DefaultIncludeApprovalType { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("DefaultIncludeRejectionType")]
    public DefaultIncludeRejectionType DefaultIncludeRejectionType { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("DefaultIncludeTransactionType")]
    public DefaultIncludeTransactionType DefaultIncludeTransactionType { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("DefaultView")]
    public DefaultView DefaultView { get; set; }

    /// <summary>
    /// The property name, JSON key and C# type all differ here from the pattern of the other
    /// members: it is typed HierarchyType, not DefaultViewHierarchyBy.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("DefaultViewHierarchyBy")]
    public HierarchyType DefaultViewHierarchyBy { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("DefaultViewRejectionBy")]
    public DefaultViewRejectionBy DefaultViewRejectionBy { get; set; }

    /// <summary>
    /// Plain bools, so both display flags are always written, and a missing key reads as false.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("DisplayOriginating")]
    public bool DisplayOriginating { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("DisplayVendorInvoiceNumber")]
    public bool DisplayVendorInvoiceNumber { get; set; }

    /// <summary>
    /// Assigns all nine members to a new V2 object. Where a V2 member's type differs, the implicit
    /// conversion between the two types does the mapping.
    /// </summary>
    public static implicit operator V2.UserApprovalDefaults(UserApprovalDefaults v1)
    {
       if (v1 == null)
          return null;
       return new V2.UserApprovalDefaults()
       {
            DefaultApproveBy = v1.DefaultApproveBy,
            DefaultIncludeApprovalType = v1.DefaultIncludeApprovalType,
            DefaultIncludeRejectionType = v1.DefaultIncludeRejectionType,
            DefaultIncludeTransactionType = v1.DefaultIncludeTransactionType,
            DefaultView = v1.DefaultView,
            DefaultViewHierarchyBy = v1.DefaultViewHierarchyBy,
            DefaultViewRejectionBy = v1.DefaultViewRejectionBy,
            DisplayOriginating = v1.DisplayOriginating,
            DisplayVendorInvoiceNumber = v1.DisplayVendorInvoiceNumber,
       };
    }

    /// <summary>
    /// Reverse mapping of the nine default settings from V2.
    /// </summary>
    public static implicit operator UserApprovalDefaults(V2.UserApprovalDefaults v2)
    {
       if (v2 == null)
          return null;
       return new UserApprovalDefaults()
       {
            DefaultApproveBy = v2.DefaultApproveBy,
            DefaultIncludeApprovalType = v2.DefaultIncludeApprovalType,
            DefaultIncludeRejectionType = v2.DefaultIncludeRejectionType,
            DefaultIncludeTransactionType = v2.DefaultIncludeTransactionType,
            DefaultView = v2.DefaultView,
            DefaultViewHierarchyBy = v2.DefaultViewHierarchyBy,
            DefaultViewRejectionBy = v2.DefaultViewRejectionBy,
            DisplayOriginating = v2.DisplayOriginating,
            DisplayVendorInvoiceNumber = v2.DisplayVendorInvoiceNumber,
       };
    }

}

/// <summary>
/// A company the user can work in, with approval permission flags. All bools read as false when
/// their key is missing from the JSON.
/// </summary>
public class UserCompany {
    
    [Newtonsoft.Json.JsonPropertyAttribute("ApprovalAllowed")]
    public bool ApprovalAllowed { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("ApprovalInvoiceAllowed")]
    public bool ApprovalInvoiceAllowed { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("ApprovalTimeAmountsEditable")]
    public bool ApprovalTimeAmountsEditable { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("ApprovalTimeBillingAmountsViewable")]
    public bool ApprovalTimeBillingAmountsViewable { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("ApprovalTimeCostAmountsViewable")]
    public bool ApprovalTimeCostAmountsViewable { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
    public string CompanyId { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("CompanyName")]
    public string CompanyName { get; set; }

    /// <summary>
    /// The JSON key is "DefaultCompany" while the C# name is IsDefaultCompany, so serialized data
    /// uses the shorter key.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute("DefaultCompany")]
    public bool IsDefaultCompany { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute("HasEmulateUsers")]
    public bool HasEmulateUsers { get; set; }

    /// <summary>
    /// Copies all nine members to V2. The two string IDs keep null as null, and the flags are
    /// copied as is.
    /// </summary>
    public static implicit operator V2.UserCompany(UserCompany v1)
    {
       if (v1 == null)
          return null;
       return new V2.UserCompany()
       {
            ApprovalAllowed = v1.ApprovalAllowed,
            ApprovalInvoiceAllowed = v1.ApprovalInvoiceAllowed,
            ApprovalTimeAmountsEditable = v1.ApprovalTimeAmountsEditable,
            ApprovalTimeBillingAmountsViewable = v1.ApprovalTimeBillingAmountsViewable,
            ApprovalTimeCostAmountsViewable = v1.ApprovalTimeCostAmountsViewable,
            CompanyId = (v1.CompanyId == null) ? null : v1.CompanyId,
            CompanyName = (v1.CompanyName == null) ? null : v1.CompanyName,
            HasEmulateUsers = v1.HasEmulateUsers,
            IsDefaultCompany = v1.IsDefaultCompany,
       };
    }

    /// <summary>
    /// Builds the V1 company from V2 with the same nine members; null input yields null.
    /// </summary>
    public static implicit operator UserCompany(V2.UserCompany v2)
    {
       if (v2 == null)
          return null;
       return new UserCompany()
       {
            ApprovalAllowed = v2.ApprovalAllowed,
            ApprovalInvoiceAllowed = v2.ApprovalInvoiceAllowed,
            ApprovalTimeAmountsEditable = v2.ApprovalTimeAmountsEditable,
            ApprovalTimeBillingAmountsViewable = v2.ApprovalTimeBillingAmountsViewable,
            ApprovalTimeCostAmountsViewable = v2.ApprovalTimeCostAmountsViewable,
            CompanyId = (v2.CompanyId == null) ? null : v2.CompanyId,
            CompanyName = (v2.CompanyName == null) ? null : v2.CompanyName,
            HasEmulateUsers = v2.HasEmulateUsers,
            IsDefaultCompany = v2.IsDefaultCompany,
       };
    }

}

}
