using ZenlaFen;
using Xunit;

namespace Security.Tests
{
    public class SolproTests
    {
        [Fact]
        public void CalculateCrc_IsCrc32WithoutFinalInversion()
        {
            Solpro solpro = new Solpro();

            Assert.Equal(0xCADBBE3Du, solpro.CalculateCrc("abc"));
            Assert.Equal(0xFFFFFFFFu, solpro.CalculateCrc(""));
        }
    }
}
