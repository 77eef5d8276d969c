/*
 * Builds a button that shows an optional cost rate and billing rate as dollar amounts, collapsing
 * the caption and value text blocks for any rate that is null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Type of button that displays $ values for cost and billing rates; label is optional and will be hidden if not specified
    /// </summary>
    public partial class RatesButton : Button
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="label"></param>
        /// <param name="costRate"></param>
        /// <param name="billingRate"></param>
        public RatesButton(string label, decimal? costRate, decimal? billingRate)
        {
            // Creates the named text blocks from the XAML, so it must run before any of them is
            // touched below.
            InitializeComponent();

            // In the designer none of the texts or visibilities are set, leaving the XAML
            // defaults.
            if (!App.IsInDesignMode)
            {
                labelTextBlock.Text = label;

                //Cost rate
                if (costRate.HasValue)
                {
                    this.costLabelTextBlock.Visibility = Visibility.Visible;
                    this.costValueTextBlock.Visibility = Visibility.Visible;

                    // The format keeps two to three decimals: 12.5 shows as $12.50, 12.345 as
                    // $12.345, and 12.3456 rounds to $12.346.
                    costValueTextBlock.Text = string.Format("${0:0.00#}", costRate);
                }
                else
                {
                    // A null rate hides both its caption and its value, not just the number.
                    this.costLabelTextBlock.Visibility = Visibility.Collapsed;
                    this.costValueTextBlock.Visibility = Visibility.Collapsed;
                }

                //Billing rate
                if (billingRate.HasValue)
                {
                    this.billingLabelTextBlock.Visibility = Visibility.Visible;
                    this.billingValueTextBlock.Visibility = Visibility.Visible;

                    billingValueTextBlock.Text = string.Format("${0:0.00#}", billingRate);
                }
                else
                {
                    this.billingLabelTextBlock.Visibility = Visibility.Collapsed;
                    this.billingValueTextBlock.Visibility = Visibility.Collapsed;
                }
            }
        }

        #endregion Constructors
    }
}
