using System;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // A report parameter's value as typed in the parameter editor or the property grid is stored in
    // the parameter's type: a multi-value parameter gets a typed array, an empty entry of a
    // nullable parameter no value, and text that does not convert is refused.
    public class ParameterValueTests
    {
        [Fact]
        public void EnteredValueTakesTheParameterTypeOrIsRefused()
        {
            Assert.Equal(12, ParameterValueProcessor.ConverterValue("12", typeof(int), false, false));
            Assert.Equal(new[] { 1, 2 }, ParameterValueProcessor.ConverterValue(new object[] { "1", 2 }, typeof(int), true, false));
            Assert.Equal(new int[0], ParameterValueProcessor.ConverterValue(null, typeof(int), true, false));
            Assert.Null(ParameterValueProcessor.ConverterValue("", typeof(int), false, true));
            Assert.ThrowsAny<Exception>(() => ParameterValueProcessor.ConverterValue("twelve", typeof(int), false, false));
        }
    }
}
