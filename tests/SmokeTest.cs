using Xunit;

namespace NORVAVAN.WLIR_IR.Tests
{
    public class SmokeTest
    {
        [Fact]
        public void Runs()
        {
            Assert.True(true);
        }
    }
}
