using System;
using talvaRel.Model;
using Newtonsoft.Json;


namespace talvaRel.BLL
{
	/// <summary>
	/// Data transfer object for Logic
	/// </summary>
    public class dtoLogic : dtoElement, IModel<Element, dtoElement>
	{
        /// <summary>
        /// An empty name is replaced by the next generated "logic" name. The element is placed in
        /// the logic tree with icon 5.
        /// </summary>
        public dtoLogic(string systemName, string name = "")
            : base()
        {
            //-- Set to next unique name if none provided --
            Name = (name == "") ? Utils.GetNextName("logic") : name;
            SystemName = systemName;
            Type = "logic";
            HelpTopic = "logic";

            SetDisplayInfo(systemName, "treeview-logic", Globals.TreeviewMenuNames.LogicMenu, 5);
        }
	}
}
