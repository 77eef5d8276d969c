namespace IxsaRen.Common.Enums
{
    /// <summary>
    /// ERP modules whose registration VerifyDynamicsRegistration asks the key about.
    /// </summary>
    public enum DynamicsModules : short
    {
        AdvancedManagement = 1
    }

    /// <summary>
    /// Counts that the ERP key holds; the seat count before version 12, active users after.
    /// </summary>
    public enum DynamicsRegistrationCounts : short
    {
        SeatsGP7 = 1,
        ActiveUsersGP10 = 2
    }
}
