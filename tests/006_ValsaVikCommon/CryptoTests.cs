using ValsaVik.Common.Helpers;
using Xunit;

namespace ValsaVik.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void Smoke() { Assert.True(true); }
    }
}
