namespace IxsaRen.ProjectCost.WebSuite.Web
{
    /// <summary>
    /// Login failed reason (internal only)
    /// </summary>
    public enum LoginFailedReason
    {
        /// <summary>
        /// The credentials are invalid.
        /// </summary>
        InvalidCredentials,

        /// <summary>
        /// The SQL connection failed.
        /// </summary>
        SqlConnectFailed
    }
}
