using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The design surface shows a report object's properties on its diagram item; a converter
    // registered through XRConverterRegistrator turns the report's value type into the edited one.
    public class DiagramTests
    {
        public class ReportObject
        {
            public int Width { get; set; }
            public string Text { get; set; }
        }
        class Item { public ReportObject Target = new ReportObject(); }

        // Shows a width in hundredths as a text in whole units.
        class HundredthsConverter : IXRPropertyConverter
        {
            public Type PropertyType => typeof(int);
            public Type VirtualPropertyType => typeof(string);
            public object Convert(object value, object owner) => ((int)value / 100).ToString();
            public object ConvertBack(object value, object owner) => int.Parse((string)value) * 100;
        }

        static PropertyDescriptor Proxy(string name) =>
            XRProxyPropertyDescriptor.Create<Item>(null, TypeDescriptor.GetProperties(typeof(ReportObject))[name], x => x.Target);

        [Fact]
        public void RegisteredConverterShowsAndStoresTheReportObjectValue()
        {
            XRConverterRegistrator.RegisterPropertyConverter(typeof(ReportObject), "Width", new HundredthsConverter());
            var item = new Item();
            item.Target.Width = 300;
            var width = Proxy("Width");

            Assert.Equal(typeof(string), width.PropertyType);
            Assert.Equal("3", width.GetValue(item));
            width.SetValue(item, "7");
            Assert.Equal(700, item.Target.Width);
        }

        [Fact]
        public void PropertyWithoutConverterPassesThrough()
        {
            var item = new Item();
            var text = Proxy("Text");
            text.SetValue(item, "abc");
            Assert.Equal(typeof(string), text.PropertyType);
            Assert.Equal("abc", item.Target.Text);
            Assert.Equal("abc", text.GetValue(item));
        }

        // Each report component gets its diagram model from the factory registered for the
        // nearest type in its base chain; registries fill the factory.
        class Source { }
        class Label : Source { }
        class BoldLabel : Label { }
        class Model { public object Source; public string Kind; }
        class Factory : ModelFactory<Source, Model>
        {
            public Factory(IEnumerable<IModelRegistry> registries) : base((model, source) => model.Source = source) { Initialize(this, registries); }
        }
        class Registry : IModelRegistry<Factory>
        {
            public void Register(Factory factory)
            {
                factory.Register<Source>(() => new Model { Kind = "any" });
                factory.Register<Label>(() => new Model { Kind = "label" });
            }
        }

        [Fact]
        public void ModelComesFromNearestRegistrationAndIsKeptPerComponent()
        {
            var factory = new Factory(new IModelRegistry[] { new Registry() });
            var bold = new BoldLabel();

            var model = factory.GetModel(bold);
            Assert.Equal("label", model.Kind);
            Assert.Same(bold, model.Source);
            Assert.Same(model, factory.GetModel(bold));
            Assert.Equal("any", factory.GetModel(new Source()).Kind);
            Assert.False(factory.IsNew(bold));
            factory.MarkAsNew(bold);
            Assert.True(factory.IsNew(bold));
            Assert.Throws<ArgumentException>(() => factory.Register(typeof(string), () => new Model()));
        }

        // The report's margins typed as two numbers: the first fills left and right, the second
        // top and bottom.
        [Fact]
        public void TwoMarginValuesFillLeftRightThenTopBottom()
        {
            var margins = (Margins)new XRMarginsTypeConverterEx().ConvertFrom(null, CultureInfo.InvariantCulture, "5,10");
            Assert.Equal(new Margins(5, 5, 10, 10), margins);
        }

        // Remove Duplicate Styles finds two styles that look the same, each with its own font.
        [Fact]
        public void StylesWithEqualFontsAreDuplicates()
        {
            var styles = new XRControlStyleSheet {
                new XRControlStyle { Name = "A", Font = new Font("Arial", 10f) },
                new XRControlStyle { Name = "B", Font = new Font("Arial", 10f) }
            };
            Assert.Equal(new[] { "B" }, styles.GetDuplicateStyles().ConvertAll(x => x.Name));
        }

        // A band's explorer entries list its controls before its sub-bands.
        [Fact]
        public void ControlsSortBeforeSubBands()
        {
            var subBand = new SubBand();
            var label = new XRLabel();
            var comparer = new ControlComparer();

            Assert.True(comparer.Compare(label, subBand) < 0);
            Assert.True(comparer.Compare(subBand, label) > 0);
        }
    }
}
