/*
 * Writes a set of report components to a stream as XML and reads them back within a designer host.
 * A registered data serializer writes some referenced components, such as bands, formatting rules
 * and data sources, as a marker plus the component's site name instead of in full. On load it
 * resolves those names against components already in the host. Serialization collects those
 * referenced components before writing. Deserialization resolves the names and then lets each
 * control finish its end-of-load processing.
 */
using DevExpress.Data.Browsing.Design;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public static class XRSerializationHelper
    {
        public static void SerializeControl(IEnumerable<IComponent> components, Stream stream)
        {
            var componentsDataSerializer = new XRSerializationHelper.ReportDesignerDataSerializer(null);
            // This registration name is the same string the root's DataSerializationExtension
            // names below, which is how the XML serializer finds this instance.
            DevExpress.XtraReports.Native.SerializationService.RegisterSerializer("ComponentsDataSerializer", componentsDataSerializer);
            var root = new RootXmlObject();
            root.Extensions["DataSerializationExtension"] = "ComponentsDataSerializer";
            components.ForEach(x => root.Controls.Add(x));
            // Collects components that the copied controls point to but that are not copied with
            // them: the start and end bands of cross-band controls, the target bands of
            // interactive sorting, and formatting rules. Only these are written by reference.
            components.OfType<XRCrossBandControl>().ForEach(x => componentsDataSerializer.AddComponents(new Band[] { x.StartBand, x.EndBand }));
            components.OfType<XRLabel>().Where(x => x.InteractiveSorting.TargetBand != null).ForEach(x => componentsDataSerializer.AddComponents(new Band[] { x.InteractiveSorting.TargetBand }));
            foreach (var c in components)
            {
                (c as XRControl).Do(x => componentsDataSerializer.AddComponents(x.FormattingRules));
            }
            // Data sources that are components are also written by reference. This covers data
            // sources of the copied data containers and of dynamic-list parameter look-ups.
            CollectDataContainers(components)
                .Select(x => x.DataSource)
                .OfType<IComponent>()
                .ForEach(x => componentsDataSerializer.AddComponents(new IComponent[] { x }));
            // DesignSite.DoWithRuntimeProperties runs the actual write for these components.
            DesignSite.DoWithRuntimeProperties(components, _ => serializer.SerializeRootObject(root, stream));
        }

        public static IEnumerable<IComponent> DeserializeControl(Stream stream, IDesignerHost designerHost)
        {
            Guard.ArgumentNotNull(designerHost, "designerHost");
            // This instance holds the designer host, so its Deserialize can look up referenced
            // components by site name.
            var componentsDataSerializer = new XRSerializationHelper.ReportDesignerDataSerializer(designerHost);
            DevExpress.XtraReports.Native.SerializationService.RegisterSerializer("ComponentsDataSerializer", componentsDataSerializer);
            var root = new RootXmlObject();
            root.Extensions["DataSerializationExtension"] = "ComponentsDataSerializer";
            serializer.DeserializeObject(root, stream, string.Empty);
            // Every loaded XRControl gets OnReportEndDeserializing after the whole stream is read,
            // so references between the loaded objects already exist.
            foreach (var control in root.Controls)
            {
                (control as XRControl).Do(x => x.OnReportEndDeserializing());
            }
            return root.Controls;
        }

        /// <summary>
        /// Lazily yields each component that is itself a data container, plus the look-up settings
        /// of any parameter that uses DynamicListLookUpSettings.
        /// </summary>
        static IEnumerable<DevExpress.Data.IDataContainerBase> CollectDataContainers(IEnumerable<IComponent> xrControls)
        {

            foreach (var control in xrControls)
            {
                var dc = control as IDataContainer;
                if (dc != null)
                {
                    yield return dc;
                }
                var parameter = control as Parameter;
                if (parameter != null && (parameter.LookUpSettings is DynamicListLookUpSettings))
                {
                        yield return parameter.LookUpSettings;
                }
            }
        }


        static readonly XRControlXmlSerializer serializer = new XRControlXmlSerializer();
        /// <summary>
        /// Writes cached components as a fixed marker followed by their site name, and reads such
        /// strings back by finding the host component with that name.
        /// </summary>
        class ReportDesignerDataSerializer : IDataSerializer
        {
            readonly IDesignerHost designerHost;

            public const string Name = "ComponentsDataSerializer";
            const string guidID = "{113AB833-1A53-4768-B621-43C901AA85CF}";
            List<IComponent> componentsCache = new List<IComponent>();

            public ReportDesignerDataSerializer(IDesignerHost designerHost)
            {
                this.designerHost = designerHost;
            }


            public void AddComponents(IEnumerable<IComponent> components)
            {
                componentsCache.AddRange(components);
            }

            protected virtual bool CanSerialize(IComponent component, object extensionProvider)
            {
                // Only components added through AddComponents are written by reference. Everything
                // else is left to the normal XML serializer.
                return component != null && componentsCache.Contains(component);
            }
            protected virtual string Serialize(IComponent component, object extensionProvider)
            {
                // The component must have a site, because its site name is the reference.
                string result = guidID + component.Site.Name;
                // List.Remove drops one cached entry per call. A band added twice, for example by
                // two cross-band controls, stays eligible for one more reference.
                componentsCache.Remove(component);
                return result;
            }

            protected virtual bool CanDeserialize(string value, string typeName, object extensionProvider)
            {
                return value != null && value.StartsWith(guidID);
            }
            protected virtual IComponent Deserialize(string value, string typeName, object extensionProvider)
            {
                // Removes the marker to get the site name. The first host component with that name
                // is returned, or null if none matches.
                var componentName = value.Replace(guidID, "");
                return designerHost.Container.Components.Cast<IComponent>().FirstOrDefault(x => x.Site.Name == componentName);
            }


            #region IDataSerializer Members
            bool IDataSerializer.CanDeserialize(string value, string typeName, object extensionProvider)
            {
                return CanDeserialize(value, typeName, extensionProvider);
            }
            bool IDataSerializer.CanSerialize(object data, object extensionProvider)
            {
                return CanSerialize(data as IComponent, extensionProvider);
            }
            object IDataSerializer.Deserialize(string value, string typeName, object extensionProvider)
            {
                return Deserialize(value, typeName, extensionProvider);
            }
            string IDataSerializer.Serialize(object data, object extensionProvider)
            {
                return Serialize(data as IComponent, extensionProvider);
            }
            #endregion
        }
    }

}
