/*
 * Names the image indexes used for main-window menu and toolbar items. Some names share a value:
 * Copy and Paste are both 42, Properties and PlatformCfg both 68, SelectAll and Package both 67.
 * Turning one of those numbers back into a name cannot tell which item was meant.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace Shell.Main
{
    public enum ImageIdMainUx
    {
        MenuBar = 0,
        Standard = 1,
        New = 10,
        Open = 18,
        Save = 38,
        SaveAll = 37,
        SaveAs = 36,
        Close = 39,
        Exit = 40,
        Cut = 41,
        Copy = 42,
        Paste = 42,
        Options = 71,
        ToolBox = 69,
        Build = 57,
        Editor = 76,
        Errors = 30,
        Help = 12,
        HelpContents = 84,
        HelpSupport = 85,
        HelpAbout = 86,
        GettingStarted = 73,
        Import = 72,
        Output = 70,
        Messages = 15,
        Platform = 20,
        Print = 74,
        Properties = 68,
        Recent = 77,
        SelectAll = 67,
        Undo = 25,
        Redo = 24,
        Updates = 75,
        PlatformCfg = 68,
        Welcome = 79, 
        Delete = 88,
        Package = 67,
        Strategies = 51,
        /// <summary>
        /// User and Access use 100 and 101, above every other value here.
        /// </summary>
        User = 100,
        Access = 101

    }
}
