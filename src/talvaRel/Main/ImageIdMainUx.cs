namespace talvaRel.Main
{
    /// <summary>
    /// Values are indexes into the toolbar image list. Several members share an index (Copy and
    /// Paste 42, Properties and PlatformCfg 68, SelectAll and Package 67), so these show the same
    /// image and their names do not map back uniquely from a value.
    /// </summary>
    public enum ImageIdMainUx
    {
        MenuBar = 0,
        Standard = 1,

        New = 10,//  IDB_ToolBarNew 

        Open = 18,//  IDB_ToolBarOpen 

        Save = 38,//  IDB_ToolBarSave 
        SaveAll = 37,//  IDB_ToolBarSaveAll 
        SaveAs = 36,//  IDB_ToolBarSaveAs 

        Close = 39,//  IDB_ToolBarClose 

        Exit = 40,//  IDB_ToolBarExit 

        Cut = 41,//  IDB_ToolBarCut
        Copy = 42,//  IDB_ToolBarCopy
        Paste = 42,//  IDB_ToolBarPaste
        SelectAll = 67,//  IDB_ToolBarFindPrev 
        Properties = 68,//  IDB_ToolBarProperties
        ToolBox = 69,//  IDB_ToolBarToolBox
        Output = 70,//  IDB_ToolBarOutput
        Build = 57,//  IDB_ToolBarPlay
        Options = 71,//  IDB_ToolBarOptions
        Import = 72,//  IDB_ToolBarImport
        GettingStarted = 73,//  IDB_ToolBarGettingStarted
        Updates = 75,//  IDB_ToolBarUpdates
        Editor = 76,//  IDB_ToolBarEditor
        Platform = 20,//  IDB_ToolBarLibrary
        Errors = 30,//  IDB_ToolBarErrorList
        Help = 12,//  IDB_ToolBarHelp
        Messages = 15,//  IDB_ToolBarOutput
        Print = 74,//  IDB_ToolBarPrint
        Recent = 77,//  IDB_ToolBarRecent
        Undo = 25,//  IDB_ToolBarUndo 
        Redo = 24,//  IDB_ToolBarRedo 
        PlatformCfg = 68,//IDB_ToolBarProperties
        Welcome = 79,//  IDB_ToolBarConfig 
        HelpContents = 84, //IDB_ToolBarHelpContents
        HelpSupport = 85, //IDB_ToolBarHelpSupport
        HelpAbout = 86, //IDB_ToolBarHelpAbout
        Delete = 88,//IDB_ToolBarDelete

        Package = 67,

        Strategies = 51,//IDB_ToolBarDock

        /// <summary>
        /// Values from 100 upward sit apart from the toolbar image indexes.
        /// </summary>
        User = 100,
        Access = 101,
    }
}
