/*
 * Turns one normalized script line into a command object whose Execute carries it out. The first
 * space-separated word picks a VerbBase subclass, and the whole line is passed on so the verb can
 * parse its own arguments. The Interpreter calls Build once for each non-comment line, before any
 * verb runs.
 */
using PlatformInterface;
using System;
using System.CodeDom;
using UxDto;
using Nevron.UI.WinForm.Controls;
using MindFusion.Diagramming.WinForms;
using Shell.Classes.Node;
using Shell.Classes.Tree;
using Shell.Classes.Drawing;
using Shell.Classes;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls.Docking;
using Interface;
using ShellInterface;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public static class Factory
    {
        public static VerbBase Build(IPlatformService platformService, string line)
        {
            string[] verbNoun = line.Split(' ');
            // Verbs are matched in lower case only, because the Interpreter lowercases each line
            // first, so "ADD" in a script arrives here as "add". Splitting an empty string still
            // yields one element, so verbNoun[0] exists for any non-null line.
            switch (verbNoun[0].Trim())
            {
                case "add":
                    {
                        return new VerbAdd(platformService, line);
                    }
                case "remove":
                    {
                        break;
                    }
                case "set":
                    {
                        return new VerbSet(platformService, line);
                    }
                case "save":
                    {
                        break;
                    }
                case "build":
                    {
                        return new VerbBuild(platformService, line);
                    }
                case "close":
                    {
                        return new VerbClose(platformService, line);
                    }
                case "test":
                    {
                        return new VerbTest(platformService, line);
                    }
                case "import":
                    {
                        return new VerbImport(platformService, line);
                    }
            }

            // An unmatched first word gets a VerbAdd carrying an error message that names that
            // word.
            return new VerbAdd(platformService, line) { ErrorMessage = "Error: unknown verb:" + verbNoun[0] };
        }
    }
}
