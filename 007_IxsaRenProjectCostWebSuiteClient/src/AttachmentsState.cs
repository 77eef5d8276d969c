using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Three attachment states; None is zero, so unset fields hold it.
    /// </summary>
    public enum AttachmentsState
    {
        None,
        Exists,
        Retrieved
    }
}
