using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables
{
    /// <summary>
    /// A table step: Description names the step, Prompt is the status message shown while it runs.
    /// </summary>
    public enum ProcessStepType
    {
        [Display(Description = "Alter Table", Prompt = "Altering table")]
        AlterTable,
        [Display(Description = "Backup Table", Prompt = "Backing up table")]
        BackupTable,
        [Display(Description = "Bind Column Defaults", Prompt = "Binding column defaults")]
        BindColumnDefaults,
        [Display(Description = "Create Table", Prompt = "Creating table")]
        CreateTable,
        [Display(Description = "Create Table Procs", Prompt = "Creating table procs")]
        CreateTableProcs,
        [Display(Description = "Drop Table", Prompt = "Dropping table")]
        DropTable,
        [Display(Description = "Drop Table Procs", Prompt = "Dropping table procs")]
        DropTableProcs,
        [Display(Description = "Grant Table Permissions", Prompt = "Granting table permissions")]
        GrantTablePermissions,
        [Display(Description = "Grant Table Proc Permissions", Prompt = "Granting table proc permissions")]
        GrantTableProcPermissions,
        [Display(Description = "Set Table Properties", Prompt = "Setting table properties")]
        SetTableProperties,
        [Display(Description = "Transform Table", Prompt = "Transforming table")]
        TransformTable
    }

    /// <summary>
    /// What the host asks its own table maintenance to do in the CreateDropTable event.
    /// </summary>
    public enum TableOperation
    {
        Create,
        CreateNoVerify,
        Drop
    }

    /// <summary>
    /// The job the host asks of ProcessSqlTable.
    /// </summary>
    public enum TableProcessType
    {
        [Display(Description = "Create", Prompt = "Create the table")]
        Create,
        [Display(Description = "Upgrade", Prompt = "Upgrade the table to the current version")]
        Upgrade,
        [Display(Description = "Drop", Prompt = "Drop the table")]
        Drop,
        [Display(Description = "Rebuild Procs", Prompt = "Drop and create the table's procs")]
        RebuildProcs
    }

    /// <summary>
    /// The state ValidateTable finds a table in.
    /// </summary>
    public enum TableState
    {
        [Display(Description = "Unknown")]
        Unknown,
        [Display(Description = "Current")]
        Current,
        [Display(Description = "Upgrade Required")]
        Upgrade,
        [Display(Description = "Table Missing")]
        NoTable
    }

    /// <summary>
    /// The upgrade steps in the order they run; the Name is the value kept in the table's
    /// ProcessStepCompleted extended property, so a later step compares greater.
    /// </summary>
    public enum TableUpgradeStep : short
    {
        [Display(Name = "Unknown", Description = "Unknown")]
        Unknown = 0,
        [Display(Name = "Backup", Description = "Backup")]
        Backup = 1,
        [Display(Name = "Drop", Description = "Drop")]
        Drop = 2,
        [Display(Name = "Create", Description = "Create")]
        Create = 3,
        [Display(Name = "Transform", Description = "Transform")]
        Transform = 4
    }
}
