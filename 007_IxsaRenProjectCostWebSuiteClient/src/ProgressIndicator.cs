/*
 * Extends the toolkit BusyIndicator with a progress bar driven by InProgress. Setting InProgress
 * true resets ProgressValue to ProgressMinimum and shows the overlay. Setting it false fills the
 * bar to ProgressMaximum and, if the overlay is showing, keeps it up for CompletedDelay with a
 * DispatcherTimer before hiding it. Each change callback pushes the minimum, maximum and value
 * into the template part named progressBar. In design mode no timer is created and every callback
 * does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    /// <summary>
    /// A simple <c>ProgressIndicator</c> based on the Silverlight Toolkit.
    /// </summary>
    public class ProgressIndicator : BusyIndicator {
        #region Fields
        /// <summary>
        /// With no default given, CompletedDelay starts at TimeSpan.Zero, so completion hides the
        /// overlay on the timer's first tick.
        /// </summary>
        public static readonly DependencyProperty CompletedDelayProperty = DependencyProperty.Register("CompletedDelay", typeof(TimeSpan), typeof(ProgressIndicator), new PropertyMetadata(OnCompletedDelayChanged));
        public static readonly DependencyProperty InProgressProperty = DependencyProperty.Register("InProgress", typeof(bool), typeof(ProgressIndicator), new PropertyMetadata(OnInProgressChanged));
        public static readonly DependencyProperty ProgressContentProperty = DependencyProperty.Register("ProgressContent", typeof(object), typeof(ProgressIndicator), new PropertyMetadata(OnProgressContentChanged));
        /// <summary>
        /// Maximum defaults to 100 and minimum to 0, so a fresh indicator shows 0 while running and
        /// 100 on completion.
        /// </summary>
        public static readonly DependencyProperty ProgressMaximumProperty = DependencyProperty.Register("ProgressMaximum", typeof(double), typeof(ProgressIndicator), new PropertyMetadata(100d, OnProgressMaximumChanged));
        public static readonly DependencyProperty ProgressMinimumProperty = DependencyProperty.Register("ProgressMinimum", typeof(double), typeof(ProgressIndicator), new PropertyMetadata(0d, OnProgressMinimumChanged));
        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(double), typeof(ProgressIndicator), new PropertyMetadata(OnProgressValueChanged));
        /// <summary>
        /// Null in design mode; otherwise created once in the constructor and reused for every
        /// completion.
        /// </summary>
        private DispatcherTimer timer;
        #endregion

        public ProgressIndicator() {
            if (!App.IsInDesignMode) {
                // A DisplayAfter of zero makes the overlay appear as soon as IsBusy becomes true,
                // with no delay.
                DisplayAfter = new TimeSpan(0);
                timer = new DispatcherTimer();
                timer.Tick += new EventHandler(Timer_Tick);
            }
        }

        #region Event Handlers
        private void Timer_Tick(object sender, EventArgs e) {
            // Stopping first makes the timer fire once per completion instead of hiding
            // repeatedly.
            timer.Stop();
            IsBusy = false;
        }
        #endregion

        #region Properties
        public TimeSpan CompletedDelay {
            get { return (TimeSpan)GetValue(CompletedDelayProperty); }
            set { SetValue(CompletedDelayProperty, value); }
        }

        public bool InProgress {
            get { return (bool)GetValue(InProgressProperty); }
            set { SetValue(InProgressProperty, value); }
        }

        public object ProgressContent {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        public double ProgressMaximum {
            get { return (double)GetValue(ProgressMaximumProperty); }
            set { SetValue(ProgressMaximumProperty, value); }
        }

        public double ProgressMinimum {
            get { return (double)GetValue(ProgressMinimumProperty); }
            set { SetValue(ProgressMinimumProperty, value); }
        }

        public double ProgressValue {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }
        #endregion

        #region Helper Methods and Event Handlers
        private static void OnCompletedDelayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!App.IsInDesignMode) {
                ProgressIndicator p = d as ProgressIndicator;
                if (p?.timer != null) {
                    // Updates the interval of a running timer too; OnInProgressChanged also
                    // reapplies CompletedDelay before each start.
                    p.timer.Interval = (TimeSpan)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Property callbacks run only when the value actually changes, so setting InProgress true
        /// twice does not reset the bar a second time.
        /// </summary>
        private static void OnInProgressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!App.IsInDesignMode) {
                ProgressIndicator p = d as ProgressIndicator;
                if (p != null) {
                    if ((bool)e.NewValue) {
                        // Cancels a pending hide left by an earlier completion, so a new run that
                        // starts within CompletedDelay is not hidden partway through.
                        p.timer.Stop();
                        p.ProgressValue = p.ProgressMinimum;
                        p.IsBusy = true;
                        // This explicit push covers the case where ProgressValue already equalled
                        // the minimum, when OnProgressValueChanged would not fire.
                        p.UpdateProgressBar();
                    } else {
                        // Only a visible overlay gets the filled bar and the delayed hide;
                        // otherwise IsBusy is cleared at once.
                        if (p.IsContentVisible) {
                            // Example: with a range of 0 to 100 and a CompletedDelay of 500 ms,
                            // the bar jumps to 100 and Timer_Tick hides the overlay about half a
                            // second later.
                            p.ProgressValue = p.ProgressMaximum;
                            p.timer.Interval = p.CompletedDelay;
                            p.timer.Start();
                            p.UpdateProgressBar();
                        } else {
                            p.IsBusy = false;
                        }
                    }
                }
            }
        }

        private static void OnProgressContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // This method is meant to replicate the implementation used by the 
            // BusyIndicator's OnBusyContentChanged().
            if (!App.IsInDesignMode) {
                ProgressIndicator p = d as ProgressIndicator;
                if (p != null) {
                    // Copies the new value into BusyContent.
                    p.BusyContent = e.NewValue;
                }
            }
        }

        private static void OnProgressMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!App.IsInDesignMode) {
                (d as ProgressIndicator)?.UpdateProgressBar();
            }
        }

        private static void OnProgressMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!App.IsInDesignMode) {
                (d as ProgressIndicator)?.UpdateProgressBar();
            }
        }

        private static void OnProgressValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!App.IsInDesignMode) {
                (d as ProgressIndicator)?.UpdateProgressBar();
            }
        }

        /// <summary>
        /// GetTemplateChild returns null until the template is applied, or if the template has no
        /// part named progressBar. In that case nothing is set, and the bar catches up only on the
        /// next property change that calls this method.
        /// </summary>
        private void UpdateProgressBar() {
            ProgressBar p = GetTemplateChild("progressBar") as ProgressBar;
            if (p != null) {
                p.Minimum = ProgressMinimum;
                p.Maximum = ProgressMaximum;
                p.Value = ProgressValue;
            }
        }
        #endregion
    }
}
