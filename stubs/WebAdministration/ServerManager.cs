// Stand-in for Microsoft.Web.Administration (IIS administration), which no registry serves; IIS is a host.
// Only the members the setup programs (004) call: sites, applications, virtual directories, bindings and
// applicationHost sections, read from an applicationHost.config file. The file is the one named by the
// APPLICATIONHOST_CONFIG environment variable, else IIS's own location; without it there are no sites.
namespace Microsoft.Web.Administration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Xml.Linq;

    /// <summary>
    /// Loads applicationHost.config into an XDocument once, when constructed, and builds the sites,
    /// applications, virtual directories and bindings from it at that time.
    /// GetApplicationHostConfiguration reads sections from that same document. A missing file gives
    /// an empty configuration and no sites. Nothing is written back, and Dispose does nothing.
    /// </summary>
    public sealed class ServerManager : IDisposable
    {
        private readonly XDocument document;

        public ServerManager()
            : this(Environment.GetEnvironmentVariable("APPLICATIONHOST_CONFIG")
                   ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv", "config", "applicationHost.config"))
        {
        }

        public ServerManager(string applicationHostConfigurationPath)
        {
            document = File.Exists(applicationHostConfigurationPath)
                ? XDocument.Load(applicationHostConfigurationPath)
                : new XDocument(new XElement("configuration"));

            Sites = document.Root.Elements("system.applicationHost").Elements("sites").Elements("site")
                .Select(e => new Site(e)).ToList();
        }

        public IList<Site> Sites { get; }

        public Configuration GetApplicationHostConfiguration() => new Configuration(document);

        public void Dispose()
        {
        }
    }

    public sealed class Site
    {
        internal Site(XElement element)
        {
            Name = (string)element.Attribute("name");
            Applications = element.Elements("application").Select(e => new Application(e)).ToList();
            Bindings = element.Elements("bindings").Elements("binding").Select(e => new Binding(e)).ToList();
        }

        public string Name { get; }

        public IList<Application> Applications { get; }

        public IList<Binding> Bindings { get; }
    }

    public sealed class Application
    {
        internal Application(XElement element)
        {
            Path = (string)element.Attribute("path");
            VirtualDirectories = element.Elements("virtualDirectory").Select(e => new VirtualDirectory(e)).ToList();
        }

        public string Path { get; }

        public IList<VirtualDirectory> VirtualDirectories { get; }
    }

    public sealed class VirtualDirectory
    {
        internal VirtualDirectory(XElement element)
        {
            Path = (string)element.Attribute("path");
            PhysicalPath = Environment.ExpandEnvironmentVariables((string)element.Attribute("physicalPath") ?? string.Empty);
        }

        public string Path { get; }

        public string PhysicalPath { get; }
    }

    /// <summary>A site binding; BindingInformation is "address:port:host".</summary>
    public sealed class Binding
    {
        internal Binding(XElement element)
        {
            Protocol = (string)element.Attribute("protocol");
            BindingInformation = (string)element.Attribute("bindingInformation") ?? string.Empty;

            string[] parts = BindingInformation.Split(':');
            Host = parts.Length > 2 ? parts[2] : string.Empty;
            if (parts.Length > 1 && int.TryParse(parts[1], out int port))
            {
                IPAddress address;
                EndPoint = new IPEndPoint(parts[0] == "*" || !IPAddress.TryParse(parts[0], out address) ? IPAddress.Any : address, port);
            }
        }

        public string Protocol { get; }

        public string BindingInformation { get; }

        public string Host { get; }

        public IPEndPoint EndPoint { get; }
    }

    public sealed class Configuration
    {
        private readonly XDocument document;

        internal Configuration(XDocument document)
        {
            this.document = document;
        }

        /// <summary>The section as the location path sets it, else as the server sets it; null when neither does.</summary>
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            string[] names = sectionPath.Split('/');
            IEnumerable<XElement> scopes = document.Root.Elements("location")
                .Where(l => string.Equals(((string)l.Attribute("path"))?.TrimEnd('/'), locationPath?.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                .Concat(new[] { document.Root });

            foreach (XElement scope in scopes)
            {
                IEnumerable<XElement> elements = new[] { scope };
                foreach (string name in names)
                {
                    elements = elements.Elements(name);
                }

                XElement section = elements.FirstOrDefault();
                if (section != null)
                {
                    return new ConfigurationSection(section);
                }
            }

            return null;
        }
    }

    public sealed class ConfigurationSection
    {
        private readonly XElement element;

        internal ConfigurationSection(XElement element)
        {
            this.element = element;
        }

        /// <summary>An attribute's value: booleans and integers typed, other text as is, null when absent.</summary>
        public object this[string attributeName]
        {
            get
            {
                // An attribute the element does not carry gives null here; the IIS library's
                // indexer returns the schema's default value instead.
                string value = (string)element.Attribute(attributeName);
                if (value == null)
                {
                    return null;
                }

                if (bool.TryParse(value, out bool flag))
                {
                    return flag;
                }

                // Every integer comes back boxed as long, so a caller casting to int gets an
                // InvalidCastException; the IIS library boxes each value as its schema type, such
                // as int or uint.
                return long.TryParse(value, out long number) ? (object)number : value;
            }
        }
    }
}
