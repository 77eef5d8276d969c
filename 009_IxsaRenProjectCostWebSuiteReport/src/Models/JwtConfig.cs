using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Models
{
    /// <summary>
    /// What Startup builds once to sign and validate the access tokens.
    /// </summary>
    public class JwtConfig
    {
        public TokenValidationParameters TokenValidationParameters { get; set; }
        public SigningCredentials SigningCredentials { get; set; }
        public JwtSecurityTokenHandler TokenValidator { get; set; }
        public int JwtExpiryMinutes { get; set; }
    }
}
