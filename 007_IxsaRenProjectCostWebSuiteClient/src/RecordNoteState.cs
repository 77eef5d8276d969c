using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// States a record note can be in; None is zero, the default.
    /// </summary>
    public enum RecordNoteState
    {
        None,
        Exists,
        Retrieved,
        Changed,
        Deleted
    }
}
