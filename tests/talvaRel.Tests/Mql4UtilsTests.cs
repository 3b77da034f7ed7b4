/*
 * Checks that GetMql4DataType turns "Integer" and the padded " boolean " into int and bool, and
 * keeps "double" as it is.
 */
using talvaRel.BLL.Engines.Mql4;
using Xunit;

namespace talvaRel.Tests
{
    public class Mql4UtilsTests
    {
        [Fact]
        public void DataTypesAreReducedToMql4Names()
        {
            Assert.Equal("int", Mql4Utils.GetMql4DataType("Integer"));
            Assert.Equal("bool", Mql4Utils.GetMql4DataType(" boolean "));
            Assert.Equal("double", Mql4Utils.GetMql4DataType("double"));
        }
    }
}
