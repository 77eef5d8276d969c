using Xunit;
namespace IxsaRen.Tests.Registration
{
    public class SmokeTests
    {
        [Fact]
        public void Runs() { Assert.True(true); }
    }
}
