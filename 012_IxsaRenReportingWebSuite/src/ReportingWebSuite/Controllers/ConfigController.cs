/*
 * Serves the client a small settings object read from configuration: the app title and whether
 * Windows authentication is turned on.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using IxsaRen.Reporting.WebSuite.Shared;

namespace ReportingWebSuite.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ConfigController : ControllerBase
    {
        private readonly ClientConfiguration clientConfig;
        private readonly IConfiguration _config;
        public ConfigController(IConfiguration config)
        {
            _config = config;
            // Built in the constructor from App:Title and App:UseWindowsAuthentication; a missing
            // title becomes null and a missing flag becomes false.
            clientConfig = new ClientConfiguration();
            clientConfig.AppTitle = _config.GetValue<string>("App:Title");
            clientConfig.UseWindowsAuthentication = _config.GetValue<bool>("App:UseWindowsAuthentication");
        }

        [HttpGet]
        public IActionResult Index()
        {
            return Ok(clientConfig);
        }
    }

    public class ClientConfiguration
    {
        public string AppTitle { get; set; }
        public bool UseWindowsAuthentication { get; set; }
    }
}
