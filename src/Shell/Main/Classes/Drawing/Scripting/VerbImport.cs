/*
 * Handles IMPORT lines, which load either function definitions or enums from a file named by the
 * third word.
 */
using System;
using System.Linq;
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
using PlatformInterface;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public class VerbImport : VerbBase
    {
        public VerbImport(IPlatformService platformService, string line)
            : base(platformService, line)
        {
        }

        public override string ErrorMessage { get ; set; }

        public override string Output { get ; set ; }

        public override bool Execute()
        {
            bool retValue = true;
            try
            {
                string[] tokens = m_line.Split(' ');

                // Expects "import {kind} {path}". The path is tokens[2] alone, so a path
                // containing a space is cut at the first space, and it arrives lowercased by the
                // Interpreter.
                if (tokens.Count() > 2)
                {
                    string name = tokens[2].Trim();

                    // A kind other than "function" or "enum" matches neither test, so the line
                    // succeeds without loading anything.
                    if (tokens[1].ToLower() == "function")
                    {
                        m_platformService.LoadByFile(name);
                    }
                    else if (tokens[1].ToLower() == "enum")
                    {
                            m_platformService.LoadEnumsFromFileSystem(name);
                    }
                }
                else
                {
                    ErrorMessage = "Error: missing arguments after " + m_line + "\nUsage: IMPORT FUNCTION|ENUM {full path to file}";
                    retValue = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either loader become a false result, such as "Error in:[import
                // function x]:" followed by the exception message.
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                retValue = false;
            }
            return retValue;
        }
    }
}
