// Stand-in for DevExpress (XtraReports data containers and the copy/paste XML serializer),
// written from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Data {
    /// <summary>Something bound to a data source and a member of it.</summary>
    public interface IDataContainerBase {
        object DataSource { get; set; }
        string DataMember { get; set; }
    }
    public interface IDataContainerBase2 : IDataContainerBase {
        object GetEffectiveDataSource();
        string GetEffectiveDataMember();
    }
}

namespace DevExpress.XtraReports.Native {
    /// <summary>A report element bound to data through a data source, member and adapter.</summary>
    public interface IDataContainer : DevExpress.Data.IDataContainerBase2 {
        object DataAdapter { get; set; }
        object GetSerializableDataSource();
    }
    /// <summary>Writes chosen values as strings and reads them back (used for component references).</summary>
    public interface IDataSerializer {
        bool CanSerialize(object data, object extensionProvider);
        string Serialize(object data, object extensionProvider);
        bool CanDeserialize(string value, string typeName, object extensionProvider);
        object Deserialize(string value, string typeName, object extensionProvider);
    }
    /// <summary>The data serializers by name; a later registration under a name replaces the earlier.</summary>
    public static class SerializationService {
        static readonly Dictionary<string, IDataSerializer> serializers = new Dictionary<string, IDataSerializer>();
        public static void RegisterSerializer(string name, IDataSerializer serializer) {
            lock(serializers) serializers[name] = serializer;
        }
        public static IDataSerializer GetSerializer(string name) {
            IDataSerializer result;
            lock(serializers) return name != null && serializers.TryGetValue(name, out result) ? result : null;
        }
    }
}

namespace DevExpress.XtraReports.Parameters {
    public partial class Parameter {
        public virtual LookUpSettings LookUpSettings { get; set; }
    }
    public partial class LookUpSettings : DevExpress.Data.IDataContainerBase {
        // Only dynamic lists are bound to data; the other settings hold none.
        object DevExpress.Data.IDataContainerBase.DataSource {
            get { var d = this as DynamicListLookUpSettings; return d != null ? d.DataSource : null; }
            set { var d = this as DynamicListLookUpSettings; if(d != null) d.DataSource = value; }
        }
        string DevExpress.Data.IDataContainerBase.DataMember {
            get { var d = this as DynamicListLookUpSettings; return d != null ? d.DataMember : null; }
            set { var d = this as DynamicListLookUpSettings; if(d != null) d.DataMember = value; }
        }
    }
}

namespace DevExpress.XtraReports.UI {
    public partial class XRControl {
        readonly List<FormattingRule> formattingRules = new List<FormattingRule>();
        public IList<FormattingRule> FormattingRules { get { return formattingRules; } }
        /// <summary>Called on each pasted or loaded control after the whole layout has been read.</summary>
        public virtual void OnReportEndDeserializing() { }
    }
    public partial class XRLabel {
        readonly SortingOptions interactiveSorting = new SortingOptions();
        public SortingOptions InteractiveSorting { get { return interactiveSorting; } }
    }
}

namespace DevExpress.XtraReports.Serialization {
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.UI;

    /// <summary>The root of a written set of controls, with the names of the extensions used to write it.</summary>
    public class RootXmlObject {
        public RootXmlObject() { }
        public RootXmlObject(IEnumerable<IComponent> controls) { Controls.AddRange(controls); }
        public Dictionary<string, string> Extensions { get; } = new Dictionary<string, string>();
        public List<IComponent> Controls { get; } = new List<IComponent>();
    }
    /// <summary>
    /// Writes components as XML: type, the simple read-write properties, child controls; a component-valued
    /// property is written through the data serializer that the root's "DataSerializationExtension" names.
    /// </summary>
    public class XRControlXmlSerializer {
        const string ExtensionKey = "DataSerializationExtension";

        public void SerializeRootObject(RootXmlObject root, Stream stream) {
            var dataSerializer = SerializationService.GetSerializer(GetExtension(root));
            var e = new XElement("Root", new XAttribute("Extension", GetExtension(root) ?? string.Empty),
                root.Controls.Select(c => Write(c, dataSerializer)));
            new XDocument(e).Save(stream);
        }
        public void DeserializeObject(RootXmlObject root, Stream stream, string name) {
            var dataSerializer = SerializationService.GetSerializer(GetExtension(root));
            var e = XDocument.Load(stream).Root;
            foreach(var item in e.Elements("Item")) {
                var c = Read(item, dataSerializer);
                if(c != null) root.Controls.Add(c);
            }
        }
        static string GetExtension(RootXmlObject root) {
            string s;
            return root.Extensions.TryGetValue(ExtensionKey, out s) ? s : null;
        }
        static bool IsSimple(Type t) {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
        }
        /// <summary>
        /// Only browsable, writable, non-null properties are written as text, and only if they are
        /// primitive, enum, string, decimal or DateTime. Any other value, such as a color, font or
        /// collection, is kept only when the data serializer takes it. The DevExpress serializer
        /// writes such values into the layout.
        /// </summary>
        static XElement Write(IComponent component, IDataSerializer dataSerializer) {
            var e = new XElement("Item", new XAttribute("ControlType", component.GetType().AssemblyQualifiedName));
            foreach(PropertyDescriptor p in TypeDescriptor.GetProperties(component)) {
                if(p.IsReadOnly || !p.IsBrowsable) continue;
                var value = p.GetValue(component);
                if(value == null) continue;
                if(IsSimple(p.PropertyType))
                    e.Add(new XElement("Property", new XAttribute("Name", p.Name), Convert.ToString(value, CultureInfo.InvariantCulture)));
                else if(dataSerializer != null && dataSerializer.CanSerialize(value, component))
                    e.Add(new XElement("Reference", new XAttribute("Name", p.Name), new XAttribute("Type", value.GetType().FullName), dataSerializer.Serialize(value, component)));
            }
            var control = component as XRControl;
            if(control != null && control.Controls.Count > 0)
                e.Add(new XElement("Controls", control.Controls.Select(c => Write(c, dataSerializer))));
            return e;
        }
        static IComponent Read(XElement e, IDataSerializer dataSerializer) {
            var type = Type.GetType((string)e.Attribute("ControlType") ?? string.Empty);
            if(type == null || !typeof(IComponent).IsAssignableFrom(type)) return null;
            var component = (IComponent)Activator.CreateInstance(type);
            var properties = TypeDescriptor.GetProperties(component);
            foreach(var p in e.Elements("Property")) {
                var pd = properties.Find((string)p.Attribute("Name"), false);
                if(pd == null) continue;
                var t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                pd.SetValue(component, t.IsEnum ? Enum.Parse(t, p.Value) : Convert.ChangeType(p.Value, t, CultureInfo.InvariantCulture));
            }
            foreach(var r in e.Elements("Reference")) {
                var pd = properties.Find((string)r.Attribute("Name"), false);
                var typeName = (string)r.Attribute("Type");
                if(pd != null && dataSerializer != null && dataSerializer.CanDeserialize(r.Value, typeName, component))
                    pd.SetValue(component, dataSerializer.Deserialize(r.Value, typeName, component));
            }
            var control = component as XRControl;
            if(control != null)
                foreach(var item in e.Elements("Controls").Elements("Item")) {
                    var child = Read(item, dataSerializer) as XRControl;
                    if(child != null) control.Controls.Add(child);
                }
            return component;
        }
    }
}
