/*
 * Loads a web.config file into an XDocument, strips its namespace so that unqualified XPath paths
 * such as "appSettings/add" match, and exposes the configuration root to subclasses. If the file
 * cannot be read, or its root element is not configuration, a message box is shown and the process
 * exits. The typed getters go through GetStringAppSetting and fall back to the given default.
 * SaveFile sorts the top-level sections, puts the namespace back only for the write, then strips
 * it again so the object can still be queried and saved afterward.
 */
namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Xml.Linq;

    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
    using System.Xml.XPath;

    internal abstract class WebConfigBase
    {
        private readonly XDocument webConfigXml;

        private readonly XNamespace configurationNamespace;

        internal WebConfigBase(String webConfigFilePath)
        {
            WebConfigFilePath = webConfigFilePath;
            try
            {
                webConfigXml = XDocument.Load(WebConfigFilePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was an error reading " + WebConfigFilePath + " file: " + ex.Message);
                System.Environment.Exit(0);
            }

            if (webConfigXml.Root?.Name.LocalName != "configuration")
            {
                MessageBox.Show("Invalid Root element for " + WebConfigFilePath);
                System.Environment.Exit(0);
            }

            XElement root = webConfigXml.Root;
            // The namespace is captured before stripping so that SaveFile can restore it.
            configurationNamespace = root.Name.Namespace;
            if (root != null)
                root.ChangeNamespace(XNamespace.None);

            Configuration = webConfigXml.Element("configuration");
        }

        protected XElement Configuration { get; private set; }

        protected String WebConfigFilePath { get; }

        /// <summary>
        /// A missing key, or a conversion that yields null, returns defaultValue.
        /// </summary>
        protected Boolean GetBoolAppSetting(String key, Boolean defaultValue = false)
        {
            return GetStringAppSetting(key).ToBoolean() ?? defaultValue;
        }

        protected Decimal GetDecimalAppSetting(String key, Decimal defaultValue = 0)
        {
            return GetStringAppSetting(key).ToDecimal() ?? defaultValue;
        }

        protected Int32 GetIntAppSetting(String key, Int32 defaultValue = 0)
        {
            return GetStringAppSetting(key).ToInt() ?? defaultValue;
        }

        protected String GetStringAppSetting(String key, String defaultValue = null)
        {
            // Only the first matching add element is used. A missing element or value attribute
            // gives defaultValue.
            return Configuration.XPathSelectElement("appSettings/add[@key='" + key + "']")?.Attribute("value")?.Value ?? defaultValue;
        }

        protected void RemoveAppSetting(String key)
        {
            // Only the first match is removed, so a duplicated key keeps its other copies after
            // one call.
            Configuration.XPathSelectElement("appSettings/add[@key='" + key + "']")?.Remove();
        }

        protected Boolean SaveFile()
        {
            try
            {
                SortSections();
                // The file's own namespace, stripped on load, is put back for the write.
                Configuration.ChangeNamespace(XNamespace.None, configurationNamespace);
                webConfigXml.Save(WebConfigFilePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Configuration.ChangeNamespace(XNamespace.None);
            }

            return true;
        }

        /// <summary>
        /// Any existing entry is removed first, so each key appears at most once after a set. A
        /// null value leaves the key absent.
        /// </summary>
        protected void SetAppSetting(String key, Object value)
        {
            RemoveAppSetting(key);
            if (value != null)
            {
                Configuration.GetOrAddElement("appSettings").Add(
                    new XElement("add",
                        new XAttribute("key", key),
                        new XAttribute("value", value)));
            }
        }

        private void SortSections()
        {
            // OrderBy buffers all elements before yielding the first one, so removing and
            // re-adding inside the loop is allowed. For example, system.web, appSettings,
            // configSections comes out as configSections, appSettings, system.web. configSections
            // must be the first child of configuration.
            foreach (XElement element in Configuration.Elements().OrderBy(e => e.Name.LocalName))
            {
                element.Remove();
                if (element.Name.LocalName == "configSections")
                {
                    Configuration.AddFirst(element);
                }
                else
                {
                    Configuration.Add(element);
                }
            }
        }
    }
}
