/*
 * Builds a one-table DataSet and a report with one int parameter, turns both into field list
 * nodes, and checks that HierarchicalDataLocator maps a BindingData back to its node, including a
 * parameter and a missing member. A second test reads padding text through
 * PaddingInfoTypeConverterEx in its one, two and four value forms.
 */
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The field list: the report's data sources and parameters as nodes, and a binding's node found in them.
    public class FieldListTests
    {
        [Fact]
        public void DataMembersAndParametersAreListedAndFoundByBinding()
        {
            var data = new DataSet("Projects");
            var table = data.Tables.Add("Costs");
            table.Columns.Add("Amount", typeof(decimal));
            table.Columns.Add("Booked", typeof(System.DateTime));
            var report = new XtraReport();
            report.Parameters.Add(new Parameter { Name = "year", Type = typeof(int) });

            // The data sources come from the lambda and the parameters node is appended after
            // them, so nodes[0] is the DataSet and nodes[1] the parameters.
            var nodes = report.GetDataSourceNodes(null, () => new object[] { data }).Concat(new[] { report.GetParameters(null) }).ToArray();

            // The DataSet node has one child per table; Costs is the only one.
            var costs = Assert.Single(nodes[0].Children);
            Assert.Equal("Costs", costs.DataMember);
            Assert.Equal(new[] { "Costs.Amount", "Costs.Booked" }, costs.Children.Select(x => x.DataMember));
            // The locator walks nodes through their BindingData and Children properties, so
            // Costs.Amount resolves to the Amount node under Costs.
            var locator = new HierarchicalDataLocator(nodes, "BindingData", "Children", null, new BindingDataHierarchicalPathProvider());
            var amount = (FieldListNodeBase)locator.FindItemByValue(new BindingData(data, "Costs.Amount"));
            Assert.Same(costs, amount.Parent);
            Assert.Equal("DataSet.Costs.Amount", amount.FullPath);
            var year = (FieldListNodeBase)locator.FindItemByValue(new BindingData(report.ParametersDataSource, "year"));
            // A parameter node's full data member starts with Parameters, as the report's
            // parameters data source names it.
            Assert.Equal("Parameters.year", new DevExpress.Data.Browsing.DataInfo(year.DataSource, year.DataMember, year.DisplayName).GetFullDataMember());
            // An unknown member finds nothing instead of a nearby node such as Costs.
            Assert.Null(locator.FindItemByValue(new BindingData(data, "Costs.Missing")));
        }

        [Fact]
        public void PaddingTextIsReadAsOneTwoOrFourValues()
        {
            var converter = new PaddingInfoTypeConverterEx();
            Assert.Equal(PaddingInfo.Undefined, converter.ConvertFrom(null, CultureInfo.InvariantCulture, "undefined"));
            Assert.Equal(new PaddingInfo(5, 5, 5, 5, 300f), converter.ConvertFrom(null, CultureInfo.InvariantCulture, "5"));
            // Two values fill the first two constructor arguments with the first value and the
            // last two with the second, as 1,2 becoming 1,1,2,2 shows.
            Assert.Equal(new PaddingInfo(1, 1, 2, 2, 300f), converter.ConvertFrom(null, CultureInfo.InvariantCulture, "1,2"));
            Assert.Equal(new PaddingInfo(1, 2, 3, 4, 300f), converter.ConvertFrom(null, CultureInfo.InvariantCulture, "1,2,3,4"));
        }
    }
}
