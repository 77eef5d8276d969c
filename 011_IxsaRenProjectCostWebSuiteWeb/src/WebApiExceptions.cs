namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;

    /// <summary>The request's values cannot be used (the Web API answers 400).</summary>
    [Serializable]
    public class BadRequestException : Exception
    {
        public BadRequestException(string message)
            : base(message)
        {
        }
    }

    /// <summary>The signed-in user has no access to the request's company (the Web API answers 400).</summary>
    [Serializable]
    public class InvalidCompanyException : Exception
    {
        public InvalidCompanyException(string companyId)
            : base($"Invalid company: {companyId}")
        {
        }
    }

    /// <summary>The signed-in user may not act for the request's user (the Web API answers 400).</summary>
    [Serializable]
    public class InvalidUserException : Exception
    {
        public InvalidUserException(string userId)
            : base($"Invalid user: {userId}")
        {
        }
    }
}
