/*
 * Drives the binding editor's settings object against a real label. Setting Data adds a binding,
 * FormatString rewrites that same binding rather than adding a second one, and setting Data to
 * null removes it.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The property grid's binding editor: a property's data binding is set, reformatted and cleared.
    public class BindingSettingsTests
    {
        [Fact]
        public void BindingIsSetReformattedAndClearedWithInvalidation()
        {
            var label = new XRLabel();
            XRControlInvalidator invalidator;
            XRControlInvalidator.GetInvalidator(label, out invalidator);
            int invalidated = 0;
            invalidator.DataBindingsInvalidated += (s, e) => invalidated++;
            var settings = new BindingSettings(label.DataBindings, "Text");
            var source = new object();

            settings.Data = new BindingData(source, "Projects.Name");
            // BindingData is compared by its source and member, since a fresh instance with the
            // same pair is expected to be equal.
            Assert.True(settings.Data == new BindingData(source, "Projects.Name"));
            Assert.Null(settings.FormatString);

            settings.FormatString = "{0:N2}";
            var binding = Assert.Single(label.DataBindings);
            Assert.Equal("{0:N2}", binding.FormatString);
            Assert.Equal("Projects.Name", binding.DataMember);

            settings.Data = null;
            Assert.Empty(label.DataBindings);
            Assert.Null(settings.Data);
            // One invalidation per edit: set, reformat, clear.
            Assert.Equal(3, invalidated);
        }
    }
}
