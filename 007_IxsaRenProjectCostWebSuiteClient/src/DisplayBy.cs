namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Chooses whether items are shown by Id or Description; Id is the zero default.
    /// </summary>
    public enum DisplayBy
    {
        Id,
        Description
    }
}
