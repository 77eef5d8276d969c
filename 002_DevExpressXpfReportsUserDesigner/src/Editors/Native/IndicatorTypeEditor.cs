/*
 * This control is a picker for chart indicators. Construction fills a read-only list of captioned
 * indicator groups. The template runs SelectIndicatorItemCommand to record the chosen item. When
 * the hosting window closes, the chosen item's Indicator is handed to an ApplyCommand supplied
 * from outside. SelectedIndicator and IndicatorGroups are read-only dependency properties, so only
 * the control sets them while bindings can still read them. The window-closing hook is attached in
 * OnApplyTemplate, so nothing is applied before the template has been applied.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class IndicatorTypeEditor : Control {
        public static readonly DependencyProperty ApplyCommandProperty;
        public static readonly DependencyProperty SelectedIndicatorProperty;
        private static readonly DependencyPropertyKey SelectedIndicatorPropertyKey;
        public static readonly DependencyProperty IndicatorGroupsProperty;
        private static readonly DependencyPropertyKey IndicatorGroupsPropertyKey;

        /// <summary>
        /// Registers ApplyCommand as a normal property and the other two as read-only properties
        /// whose keys stay private. It also overrides the default style key, so the control's look
        /// comes from a theme style keyed to this type.
        /// </summary>
        static IndicatorTypeEditor() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<IndicatorTypeEditor>.New()
                .Register(d => d.ApplyCommand, out ApplyCommandProperty, default(ICommand<Indicator>))
                .RegisterReadOnly(d => d.SelectedIndicator, out SelectedIndicatorPropertyKey, out SelectedIndicatorProperty, default(IndicatorItem))
                .RegisterReadOnly(d => d.IndicatorGroups, out IndicatorGroupsPropertyKey, out IndicatorGroupsProperty, default(IEnumerable<IndicatorGroup>))
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// Each instance builds its own group list with freshly created indicator objects, so two
        /// editors never hold the same Indicator instance. The selection command is created here
        /// once and is never replaced.
        /// </summary>
        public IndicatorTypeEditor() {
            IndicatorGroups = CreateIndicatorGroups();
            selectIndicatorItemCommand = DelegateCommandFactory.Create<IndicatorItem>(SelectIndicatorItem);
        }

        /// <summary>
        /// The template binds to this command. Running it only records the item as
        /// SelectedIndicator; the indicator is not passed anywhere until the window closes.
        /// </summary>
        public ICommand<IndicatorItem> SelectIndicatorItemCommand { get { return selectIndicatorItemCommand; } }

        /// <summary>
        /// This is set from outside, usually by binding. If it is left null, closing the window
        /// applies nothing.
        /// </summary>
        public ICommand<Indicator> ApplyCommand {
            get { return (ICommand<Indicator>)GetValue(ApplyCommandProperty); }
            set { SetValue(ApplyCommandProperty, value); }
        }

        public IndicatorItem SelectedIndicator {
            get { return (IndicatorItem)GetValue(SelectedIndicatorProperty); }
            private set { SetValue(SelectedIndicatorPropertyKey, value); }
        }

        public IEnumerable<IndicatorGroup> IndicatorGroups {
            get { return (IEnumerable<IndicatorGroup>)GetValue(IndicatorGroupsProperty); }
            private set { SetValue(IndicatorGroupsPropertyKey, value); }
        }

        /// <summary>
        /// The closing hook exists only from this point on. Closing the window before the template
        /// is applied runs nothing.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            currentWindowService = new CurrentWindowService { ClosingCommand = DelegateCommandFactory.Create(OnClosing) };
            // Adding the service to the control's behaviors ties it to the window that hosts this
            // control. That is what lets its ClosingCommand run OnClosing.
            Interaction.GetBehaviors(this).Add((CurrentWindowService)currentWindowService);
        }

        private void SelectIndicatorItem(IndicatorItem indicatorItem) {
            SelectedIndicator = indicatorItem;
        }

        /// <summary>
        /// Runs when the window closes. With no selection it returns at once. Otherwise the
        /// selected item's Indicator is passed to ApplyCommand, and Do skips the call when
        /// ApplyCommand is null.
        /// </summary>
        private void OnClosing() {
            if(SelectedIndicator == null)
                return;
            ApplyCommand.Do(x => x.Execute(SelectedIndicator.Indicator));
        }

        private readonly ICommand<IndicatorItem> selectIndicatorItemCommand;
        /// <summary>
        /// Assigned in OnApplyTemplate each time the template is applied.
        /// </summary>
        private ICurrentWindowService currentWindowService;

        /// <summary>
        /// Builds six groups in this fixed order: General, Fibonacci Indicators, Moving Averages,
        /// Oscillators, Trend Indicators and Error Bars. They hold 5, 3, 5, 8, 3 and 5 items, 29 in
        /// all. Item captions come from the chart localizer, while group captions are the literal
        /// strings written here.
        /// </summary>
        private static IEnumerable<IndicatorGroup> CreateIndicatorGroups() {
            List<IndicatorGroup> groups = new List<IndicatorGroup>();
            RegisterGroup(groups, "General",
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.TrendLine_CaptionPlain), new TrendLine()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.RegressionLine_CaptionPlain), new RegressionLine()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.MedianPrice_CaptionPlain), new MedianPrice()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.TypicalPrice_CaptionPlain), new TypicalPrice()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.WeightedClose_CaptionPlain), new WeightedClose()));
            // All three Fibonacci items use the same indicator class and differ only in the
            // FibonacciIndicatorKind passed to it.
            RegisterGroup(groups, "Fibonacci Indicators",
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.FibonacciFanIndicator_CaptionPlain), new FibonacciIndicator(FibonacciIndicatorKind.FibonacciFans)),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.FibonacciArcsIndicator_CaptionPlain), new FibonacciIndicator(FibonacciIndicatorKind.FibonacciArcs)),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.FibonacciRetracementIndicator_CaptionPlain), new FibonacciIndicator(FibonacciIndicatorKind.FibonacciRetracement)));
            RegisterGroup(groups, "Moving Averages",
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.SimpleMovingAverage_CaptionPlain), new SimpleMovingAverage()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.ExponentialMovingAverage_CaptionPlain), new ExponentialMovingAverage()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.TriangularMovingAverage_CaptionPlain), new TriangularMovingAverage()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.WeightedMovingAverage_CaptionPlain), new WeightedMovingAverage()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.TripleExponentialMovingAverage_CaptionPlain), new TripleExponentialMovingAverageTema()));
            RegisterGroup(groups, "Oscillators",
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.AverageTrueRange_CaptionPlain), new AverageTrueRange()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.ChaikinsVolatility_CaptionPlain), new ChaikinsVolatility()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.CommodityChannelIndex_CaptionPlain), new CommodityChannelIndex()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.DetrendedPriceOscillator_CaptionPlain), new DetrendedPriceOscillator()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.MovingAverageConvergenceDivergence_CaptionPlain), new MovingAverageConvergenceDivergence()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.RateOfChange_CaptionPlain), new RateOfChange()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.RelativeStrengthIndex_CaptionPlain), new RelativeStrengthIndex()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.WilliamsR_CaptionPlain), new WilliamsR()));
            RegisterGroup(groups, "Trend Indicators",
                 new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.BollingerBands_CaptionPlain), new BollingerBands()),
                 new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.MassIndex_CaptionPlain), new MassIndex()),
                 new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.StandardDeviation_CaptionPlain), new StandardDeviation()));
            // The last error-bar item is a DataSourceBasedErrorBars. Its caption comes from the
            // Value error-bars kind string.
            RegisterGroup(groups, "Error Bars",
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.ErrorBarsKind_FixedValue_CaptionPlain), new FixedValueErrorBars()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.ErrorBarsKind_Percentage_CaptionPlain), new PercentageErrorBars()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.ErrorBarsKind_StandardDeviation_CaptionPlain), new StandardDeviationErrorBars()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.ErrorBarsKind_StandardError_CaptionPlain), new StandardErrorBars()),
                new IndicatorItem(ChartStringIdExtensions.GetString(ChartStringId.ErrorBarsKind_Value_CaptionPlain), new DataSourceBasedErrorBars()));
            return groups;
        }

        /// <summary>
        /// The params array goes to IndicatorGroup in the order given. A call with no items would
        /// add an empty group.
        /// </summary>
        private static void RegisterGroup(IList<IndicatorGroup> groups, string caption, params IndicatorItem[] indicators) {
            groups.Add(new IndicatorGroup(caption, indicators));
        }
    }
}
