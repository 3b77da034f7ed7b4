using System;
using System.Linq;
using talvaRel.BLL;
using talvaRel.Model;
using Xunit;

namespace talvaRel.Tests
{
    public class DataLayerTests
    {
        public DataLayerTests()
        {
            TestData.FreshDatabases();
        }

        [Fact]
        public void FunctionWithParameterComesBackFromThePlatformDatabase()
        {
            string guid = Guid.NewGuid().ToString();
            Function function = new Function("fnRoundTrip", guid, "sysTest", "sysGuid");
            Variable parameter = new Variable("period", Guid.NewGuid().ToString(), "sysTest", "sysGuid") { VarType = "parameter", DataType = "int" };
            function.Parameters.Add(parameter);
            using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
                dal.AddAndSave(function);

            using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
            {
                Element element = dal.Table.Single(e => e.ElementGuid == guid);
                Function read = Assert.IsAssignableFrom<Function>(element);
                Variable readParameter = Assert.Single(read.Parameters);
                Assert.Equal("period", readParameter.Name);
                Assert.Equal(guid, readParameter.FunctionParameterGuid);
                Assert.Equal(new[] { 1, 2 }, read.DisplayInfoes.Select(d => d.DisplayOrder).OrderBy(o => o));
            }
        }

        [Fact]
        public void OptionIsSetAndReadThroughOptions()
        {
            Options options = new Options();
            string before = options.GetValue("AutoDrawLinks");
            options.SetValue("AutoDrawLinks", "false");
            Assert.Equal("false", options.Get("AutoDrawLinks").Value);
            options.SetValue("AutoDrawLinks", before);
        }
    }
}
