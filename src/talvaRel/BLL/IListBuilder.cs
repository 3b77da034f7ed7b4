using System;
using System.Collections.Generic;
using System.Linq;
using talvaRel.BLL;
using talvaRel.BLL.Engines.Mql4;
using Model = talvaRel.Model;

namespace talvaRel.BLL
{
    /// <summary>
    /// IChooseListFactory design pattern implmentation.
    /// </summary>
    public interface IListBuilder
    {
        /// <summary>
        /// Main method to get a dialog list of elements based on a guid.
        /// </summary>
        /// <param name="guid">Guid e.g. indicator, consant, trading, logic, or logic operator</param>
        /// <returns></returns>
        List<List<dtoChooseItem>> GetChooseLists(string guid, string drawingGuid = "");
        /// <summary>
        /// Get an all scan of choose lists maintaining their parent ordering.
        /// </summary>
        /// <param name="guid">System Guid</param>
        /// <returns></returns>
        List<List<dtoChooseItem>> GetAllChooseLists(string systemGuid);

        /// <summary>
        /// Get a global list of options that can be used as auto complete.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        List<string> GetAutoCompleteList(string guid);

        /// <summary>
        /// Get a global complete enumeration of options that can 
        /// be used repeatedly in other options fields..
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        List<string> GetEnumeration(string guid);

        /// <summary>
        /// Get a global complete enumeration of options that can 
        /// be used repeatedly in other options fields..
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        List<string> GetEnumerationByName(string name);

        /// <summary>
        /// Get the enumeration type from the choose list.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        string GetEnumerationType(string name);
        /// <summary>
        /// Get the enumeration for a given funtion and parameter.
        /// </summary>
        /// <param name="enumName"></param>
        /// <param name="functionName"></param>
        /// <param name="parameterName"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        List<string> GetParameterEnumeration(string enumName, string functionName, string parameterName, string dataType);

        /// <summary>
        /// Get the auto complete set for a givin funtion and parameter.
        /// </summary>
        /// <param name="enumName"></param>
        /// <param name="functionName"></param>
        /// <param name="parameterName"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        List<string> GetParameterAutoComplete(string enumName, string functionName, string parameterName, string dataType);

        /// <summary>
        /// Main access to the seeded enumerated and  autocomplete
        /// randomized objects
        /// </summary>
        /// <returns></returns>
        List<dtoChooseItem> GetAllEnumerations(bool refresh=false);

        /// <summary>
        /// Main store routine ultimately to store in vtAppxxx.xml
        /// </summary>
        /// <param name="list"></param>
        void Save(List<dtoChooseItem> list);

        /// <summary>
        /// Menu trees built from the choose-list data.
        /// </summary>
        List<Model.TreeView> GetTreeViewMenus();
        



    }
}
