// Stand-in for DevExpress (Utils: layout serializer, layout options, format info; XtraPrinting: image export
// options and the printing system's drawing surface; XtraPrinting.Shape.Native: the shape factory), written
// from 002's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Utils {
    /// <summary>What a saved layout includes; the full layout stores everything.</summary>
    public class OptionsLayoutBase {
        public static OptionsLayoutBase FullLayout { get { return new OptionsLayoutBase(); } }
    }
    /// <summary>A value's format: the format string it is shown with.</summary>
    public class FormatInfo {
        public string FormatString { get; set; }
        public override string ToString() { return FormatString ?? string.Empty; }
    }
}

namespace DevExpress.Utils.Serializing {
    /// <summary>Writes an object's settings to a stream under an application name and reads them back.</summary>
    public abstract class XtraSerializer {
        public abstract void SerializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options);
        public abstract void DeserializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options);
        public void SerializeObject(object obj, Stream stream, string appName) { SerializeObject(obj, stream, appName, OptionsLayoutBase.FullLayout); }
        public void DeserializeObject(object obj, Stream stream, string appName) { DeserializeObject(obj, stream, appName, OptionsLayoutBase.FullLayout); }
        public void SerializeObject(object obj, string fileName, string appName, OptionsLayoutBase options) {
            using(var stream = File.Create(fileName))
                SerializeObject(obj, stream, appName, options);
        }
        public void DeserializeObject(object obj, string fileName, string appName, OptionsLayoutBase options) {
            using(var stream = File.OpenRead(fileName))
                DeserializeObject(obj, stream, appName, options);
        }
    }
    /// <summary>The settings as XML: every public read-write property whose value converts to and from text.</summary>
    public class XmlXtraSerializer : XtraSerializer {
        static IEnumerable<PropertyDescriptor> Properties(object obj) {
            return TypeDescriptor.GetProperties(obj).Cast<PropertyDescriptor>()
                .Where(p => !p.IsReadOnly && p.Converter != null && p.Converter.CanConvertTo(typeof(string)) && p.Converter.CanConvertFrom(typeof(string)));
        }
        public override void SerializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options) {
            var root = new XElement("XtraSerializer", new XAttribute("application", appName ?? string.Empty));
            foreach(var p in Properties(obj)) {
                var value = p.GetValue(obj);
                if(value != null)
                    root.Add(new XElement("property", new XAttribute("name", p.Name), p.Converter.ConvertToInvariantString(value)));
            }
            new XDocument(root).Save(stream);
        }
        public override void DeserializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options) {
            var root = XDocument.Load(stream).Root;
            if(root == null || (string)root.Attribute("application") != (appName ?? string.Empty))
                throw new InvalidDataException("The layout was saved by another application.");
            var properties = Properties(obj).ToDictionary(p => p.Name);
            foreach(var e in root.Elements("property")) {
                PropertyDescriptor p;
                if(properties.TryGetValue((string)e.Attribute("name") ?? string.Empty, out p))
                    p.SetValue(obj, p.Converter.ConvertFromInvariantString(e.Value));
            }
        }
    }
}

namespace DevExpress.XtraPrinting {
    /// <summary>How a document is exported to a picture.</summary>
    public class ImageExportOptions {
        public ImageExportOptions(System.Drawing.Imaging.ImageFormat format) { Format = format; }
        public System.Drawing.Imaging.ImageFormat Format { get; set; }
        public bool RetainBackgroundTransparency { get; set; }
    }
    /// <summary>The surface a printing system draws pages on.</summary>
    public class BrickGraphics {
        public Color PageBackColor { get; set; } = Color.White;
    }
    public partial class PrintingSystemBase {
        public BrickGraphics Graph { get; } = new BrickGraphics();
    }
    public class PrintingSystem : PrintingSystemBase { }
}

namespace DevExpress.XtraPrinting.Shape.Native {
    /// <summary>Makes the report shapes by id: their ids in order and a sample picture of each.</summary>
    public static class ShapeFactory {
        public static readonly ShapeId[] ShapeNamesIds = (ShapeId[])Enum.GetValues(typeof(ShapeId));
        public static ShapeImageList SampleImages { get; } = new ShapeImageList();
        public static RotatedShape Create(ShapeId id) { return new RotatedShape(new FactoryShape(id)); }
    }
    /// <summary>A shape the factory made, by its id.</summary>
    public class FactoryShape : DevExpress.XtraPrinting.Shape.ShapeBase {
        public FactoryShape(ShapeId id) { Id = id; }
        public ShapeId Id { get; private set; }
    }
    /// <summary>A 16x16 outline picture of each shape, in the order of ShapeNamesIds.</summary>
    public class ShapeImageList {
        Image[] images;
        public Image[] Images { get { return images ?? (images = ShapeFactory.ShapeNamesIds.Select(Draw).ToArray()); } }
        static Image Draw(ShapeId id) {
            var bitmap = new Bitmap(16, 16);
            using(var g = Graphics.FromImage(bitmap)) {
                var r = new Rectangle(1, 1, 13, 13);
                if(id == ShapeId.Ellipse)
                    g.DrawEllipse(Pens.Black, r);
                else if(id == ShapeId.Line)
                    g.DrawLine(Pens.Black, r.Left, r.Bottom, r.Right, r.Top);
                else
                    g.DrawRectangle(Pens.Black, r);
            }
            return bitmap;
        }
    }
}

namespace DevExpress.Internal {
    using System.Linq.Expressions;
    using System.Reflection;
    /// <summary>Names and properties read from property-access lambdas (the same helper the Mvvm library offers).</summary>
    public static class ExpressionHelper {
        public static string GetPropertyName(LambdaExpression expression) { return DevExpress.Mvvm.Native.ExpressionHelper.GetPropertyName(expression); }
        public static string GetPropertyName<T>(Expression<Func<T>> expression) { return GetPropertyName((LambdaExpression)expression); }
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression) { return GetPropertyName((LambdaExpression)expression); }
        public static System.ComponentModel.PropertyDescriptor GetProperty<T, TProperty>(Expression<Func<T, TProperty>> expression) { return System.ComponentModel.TypeDescriptor.GetProperties(typeof(T))[GetPropertyName(expression)]; }
    }
}

namespace DevExpress.XtraPrinting.Native {
    /// <summary>How text is measured for layout: with GDI+.</summary>
    public class TextMeasurementSystem {
        public static TextMeasurementSystem Default { get; } = new TextMeasurementSystem();
    }
    /// <summary>A page's fixed settings: margins, paper and orientation.</summary>
    public class ReadonlyPageData {
        public ReadonlyPageData(System.Drawing.Printing.Margins margins, System.Drawing.Printing.Margins minMargins, System.Drawing.Printing.PaperKind paperKind, Size pageSize, bool landscape) {
            Margins = margins; MinMargins = minMargins; PaperKind = paperKind; PageSize = pageSize; Landscape = landscape;
        }
        public System.Drawing.Printing.Margins Margins { get; private set; }
        public System.Drawing.Printing.Margins MinMargins { get; private set; }
        public System.Drawing.Printing.PaperKind PaperKind { get; private set; }
        public Size PageSize { get; private set; }
        public bool Landscape { get; private set; }
    }
    /// <summary>A printed page: its settings and watermark.</summary>
    public class PSPage {
        public PSPage(ReadonlyPageData pageData) { PageData = pageData; }
        public ReadonlyPageData PageData { get; private set; }
        public DevExpress.XtraPrinting.Drawing.Watermark Watermark { get; private set; }
        public void AssignWatermark(DevExpress.XtraPrinting.Drawing.Watermark watermark) { Watermark = watermark; }
    }
}

namespace DevExpress.XtraPrinting.XamlExport {
    using System.Xml.Linq;
    using DevExpress.XtraPrinting.Native;
    /// <summary>Writes a page as XAML: a Canvas holding the watermark's text (the page's bricks are not drawn here).</summary>
    public class BrickPageVisualizer {
        public BrickPageVisualizer(TextMeasurementSystem measurement) { }
        public Stream SaveToStream(PSPage page, int pageIndex, int pageCount) {
            XNamespace ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            var canvas = new XElement(ns + "Canvas");
            var watermark = page.Watermark;
            if(watermark != null && !string.IsNullOrEmpty(watermark.Text))
                canvas.Add(new XElement(ns + "Border", new XElement(ns + "TextBlock", new XAttribute("Text", watermark.Text), new XAttribute("Opacity", "0.5"))));
            var stream = new MemoryStream();
            new XDocument(canvas).Save(stream);
            stream.Position = 0;
            return stream;
        }
    }
    public static class XamlReaderHelper {
        public static object Load(Stream stream) { return System.Windows.Markup.XamlReader.Load(stream); }
    }
}

namespace DevExpress.Utils {
    public static class XmlDataHelper {
        // The data set the XML file at the address holds (its schema inferred when asked).
        public static System.Data.DataSet CreateDataSetByXmlUrl(string url, bool inferSchema) {
            var dataSet = new System.Data.DataSet();
            dataSet.ReadXml(url, inferSchema ? System.Data.XmlReadMode.InferSchema : System.Data.XmlReadMode.Auto);
            return dataSet;
        }
    }
}

namespace DevExpress.XtraReports.UI {
    public abstract partial class XtraReportBase : DevExpress.XtraReports.Native.IDataContainer {
        public object GetSerializableDataSource() { return DataSource; }
        public string GetEffectiveDataMember() { return DataMember; }
    }
    public partial class XRChart : DevExpress.XtraReports.Native.IDataContainer {
        public object GetSerializableDataSource() { return DataSource; }
    }
}

namespace DevExpress.XtraPrinting.Native {
    using System.Windows.Data;
    /// <summary>Shows a parameter value in its editor and turns the edited text back into a value of the parameter's type
    /// (inputs: value, type, allow-null, and a flag the converter does not use).</summary>
    public class ParameterValueConverter : IMultiValueConverter {
        Type type;
        bool allowNull;
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            type = values.Length > 1 ? values[1] as Type : null;
            allowNull = values.Length > 2 && values[2] is bool && (bool)values[2];
            return values[0];
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            object result = value;
            if(value == null || (value is string && ((string)value).Length == 0 && type != typeof(string)))
                result = allowNull || type == null || !type.IsValueType ? null : Activator.CreateInstance(type);
            else if(type != null && !type.IsInstanceOfType(value))
                result = TypeDescriptor.GetConverter(type).ConvertFrom(null, culture, value);
            return new[] { result, Binding.DoNothing, Binding.DoNothing, Binding.DoNothing };
        }
    }
}
