/*
 * Serves client-side settings at GET api/config, with no authorization attribute on the action.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace ReportingWebSuite.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ConfigController : ControllerBase
    {
        private readonly IConfiguration _config;
        private readonly ClientConfiguration clientConfig;

        public ConfigController(IConfiguration config)
        {
            _config = config;
            // Read once per controller instance from the "App:Title" and
            // "App:UseWindowsAuthentication" keys. A missing key gives null for the title and
            // false for the flag.
            clientConfig = new ClientConfiguration {
                AppTitle = _config.GetValue<string>("App:Title"),
                UseWindowsAuthentication = _config.GetValue<bool>("App:UseWindowsAuthentication")
            };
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
