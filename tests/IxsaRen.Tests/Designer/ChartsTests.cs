/*
 * Tests for the report designer's chart editing pieces: a palette list that puts the user's
 * palettes after the predefined ones, a series collection given a diagram freezer's Freeze and
 * Unfreeze, a series controller whose view is switched, and a subscription helper that follows a
 * tree of observable Children. Each test builds its objects directly and checks only what can be
 * seen afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The chart's palette list that the palette editor edits: predefined palettes first, then the user's.
    public class ChartsTests
    {
        [Fact]
        public void PaletteListAddsAndRemovesUserPalettesAfterThePredefinedOnes()
        {
            // The two palettes built with true take indexes 0 and 1, so a user palette added
            // through the list is expected at index 2 and a count of 3.
            var repository = new PaletteRepository(new[] { new Palette("Office", true), new Palette("Grayscale", true) });
            IList<Palette> palettes = new PaletteCollection(repository);
            var mine = new Palette("Mine");

            palettes.Add(mine);
            Assert.Equal(3, palettes.Count);
            Assert.Same(mine, palettes[2]);
            Assert.Equal(2, palettes.IndexOf(mine));

            // Removing index 2 takes out only the user palette, so the repository's names go back
            // to the two built-in ones in their first order.
            palettes.RemoveAt(2);
            Assert.Equal(new[] { "Office", "Grayscale" }, repository.PaletteNames);
        }

        [Fact]
        public void SeriesEditedOnTheSurfaceReachTheChartAndLeaveItsDiagramUnfrozen()
        {
            var chart = new XRChart();
            var freezer = new ChartDiagramFreezer(chart);
            // The collection calls the freezer's Freeze and Unfreeze around its edits; after an
            // add, a remove and another add, the chart must hold only "Costs", and its diagram
            // must be the one the freezer reports.
            IList<Series> series = new XRSeriesCollection(chart, freezer.Freeze, freezer.Unfreeze);

            series.Add(new Series("Sales", ViewType.Line));
            series.RemoveAt(0);
            series.Add(new Series("Costs", ViewType.Bar));

            Assert.Equal("Costs", Assert.Single(chart.Series).Name);
            Assert.Same(chart.Diagram, freezer.Diagram);
        }

        // A series switched to a swift-plot view and back shows the label of its series again.
        [Fact]
        public void SeriesLeavingSwiftPlotViewShowsItsLabelAgain()
        {
            var series = new Series("Sales", ViewType.Line);
            var controller = new SeriesBaseController(series);

            // Switching to a swift-plot view and then back to an XY view must leave the
            // controller's Label pointing at the series' own label.
            controller.View = new SwiftPlotSeriesView();
            controller.View = new XYSeriesView();

            Assert.Same(series.Label, controller.Label);
        }

        class Node { public ObservableCollection<Node> Children = new ObservableCollection<Node>(); }

        [Fact]
        public void ItemSharedByTwoParentsStillReportsAfterOneParentIsRemoved()
        {
            var shared = new Node();
            var first = new Node { Children = { shared } };
            var second = new Node { Children = { shared } };
            var root = new Node { Children = { first, second } };
            var changes = 0;
            // The callback counts each change reported anywhere under root through the Children
            // selector; shared is reachable through both first and second.
            ReactHelper.Subscribe(root, x => x.Children, e => changes++);

            // Traced count: removing first is change 1, adding under shared is change 2 because
            // shared is still reached through second, and removing second is change 3.
            root.Children.Remove(first);
            shared.Children.Add(new Node());
            root.Children.Remove(second);

            Assert.Equal(3, changes);
        }
    }
}
