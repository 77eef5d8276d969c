/*
 * Two enums whose Display Description gives readable text for each member: ObjectType is the kind
 * of an installed SQL object, and ProcessStepType names a step run against such objects.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    /// <summary>
    /// The kind of SQL object; the member name is what the object scripts receive as @ObjectType.
    /// </summary>
    public enum ObjectType
    {
        [Display(Description = "Stored Procedure")]
        StoredProcedure,
        [Display(Description = "Scalar Function")]
        ScalarFunction,
        [Display(Description = "Table-Valued Function")]
        TableValuedFunction,
        [Display(Description = "Trigger")]
        Trigger,
        [Display(Description = "View")]
        View,
        [Display(Description = "View With Procs")]
        ViewWithProcs,
        [Display(Description = "Run Once")]
        RunOnce
    }

    /// <summary>
    /// Members take the values 0 to 7 in the order declared; adding one in the middle renumbers all
    /// members after it.
    /// </summary>
    public enum ProcessStepType
    {
        [Display(Description = "Create")]
        Create,
        [Display(Description = "Create Procs")]
        CreateProcs,
        [Display(Description = "Drop")]
        Drop,
        [Display(Description = "Drop Procs")]
        DropProcs,
        [Display(Description = "Grant")]
        Grant,
        [Display(Description = "Grant Procs")]
        GrantProcs,
        [Display(Description = "Run")]
        Run,
        [Display(Description = "Set Object Properties")]
        SetObjectProperties
    }
}
