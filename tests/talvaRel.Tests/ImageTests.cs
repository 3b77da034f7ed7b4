using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using talvaRel.Model;
using Xunit;

namespace talvaRel.Tests
{
    public class ImageTests
    {
        // names the code looks up itself
        static readonly string[] CodeNames = {
            "setup", "import", "folder", "favorite", "delete", "all", "system", "platform", "message", "notes",
            "ACCOUNT", "properties", "assign", "manager", "choose", "save", "c1", "c2", "c3", "c4", "c5",
            "btn_help", "btn_info", "BLUEPLUS", "refresh", "earth", "function", "variable", "logic", "mql",
            "drawing", "iexpert", "start", "end", "function_drawing", "function_mql", "export", "configure" };

        [Fact]
        public void EveryImageTheRowsAndTheCodeNameResolves()
        {
            TestData.FreshDatabases();
            Globals.Images.Load();
            talvaRel.Resources.Images.ResourceManager.IgnoreCase = true;

            // columns whose names are cast to Icon straight from the resources
            List<string> icons = new List<string>();
            List<string> any = new List<string>(CodeNames);
            using (var dal = new ConfigDAL<Context>()) icons.AddRange(dal.Table.Select(r => r.Image).ToList());
            using (var dal = new ConfigDAL<Command>()) icons.AddRange(dal.Table.Select(r => r.Image).ToList());
            using (var dal = new ConfigDAL<ToolBox>()) icons.AddRange(dal.Table.Select(r => r.Image).ToList());
            using (var dal = new ConfigDAL<WelcomeIcon>()) icons.AddRange(dal.Table.Select(r => r.Image).ToList());
            using (var dal = new ConfigDAL<TreeView>()) icons.AddRange(dal.Table.Select(r => r.ImageName).ToList());
            using (var dal = new ConfigDAL<Panel>()) any.AddRange(dal.Table.Select(r => r.Image).ToList());
            using (var dal = new ConfigDAL<HowTo>()) any.AddRange(dal.Table.Select(r => r.Image).ToList());
            using (var dal = new ConfigDAL<Language>()) any.AddRange(dal.Table.Select(r => r.Icon).ToList());
            using (var dal = new ConfigDAL<DrawingPadNode>()) any.AddRange(dal.Table.Select(r => r.ImageName).ToList());
            any.AddRange(icons);

            IEnumerable<string> Names(IEnumerable<string> list) =>
                list.Where(n => !string.IsNullOrEmpty(n)).Select(Path.GetFileNameWithoutExtension).Distinct();

            Assert.Empty(Names(icons).Where(n => !(talvaRel.Resources.Images.ResourceManager.GetObject(n) is Icon)));
            Assert.Empty(Names(any).Where(n => !Globals.Images.AllIcons.Images.ContainsKey(n.ToUpper())
                                            && !Globals.Images.AllImages.Images.ContainsKey(n.ToUpper())));
        }
    }
}
