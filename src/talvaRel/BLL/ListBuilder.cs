/*
 * Builds pick lists and autocomplete value lists for variables, function parameters and
 * enumerations, reading Variable and Function rows through PlatformDAL and Enumeration and
 * TreeView rows through ConfigDAL. Each public method opens its own data-access objects in using
 * blocks, queries them, and flattens the rows into groups of dtoChooseItem or into plain string
 * lists, dropping repeated names or values as it goes. Globals.Active supplies the culture, the
 * active diagram view and the selected system, so the results depend on that shared state at the
 * time of the call. A static list caches every enumeration for GetAllEnumerations, and Save writes
 * a user-defined list back to the enumeration table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talvaRel.Classes.Drawing;
using talvaRel.Model;

namespace talvaRel.BLL {

    public class ListBuilder : IListBuilder {

        /// <summary>
        /// Static, so one cache is shared by every ListBuilder instance; GetAllEnumerations fills
        /// it and Save never touches it, so changes saved through Save appear there only after a
        /// call with refresh set to true.
        /// </summary>
        static List<dtoChooseItem> _list = new List<dtoChooseItem>();

        /// <summary>
        /// A List&lt;T&gt; that also carries a public DisplayOrder field for sorting whole lists
        /// against each other.
        /// </summary>
        public class OrderedList<T> : List<T>
        {
            public int DisplayOrder;
        }

        #region IListBuilder Members
        public List<Model.TreeView> GetTreeViewMenus()
        {
            List<Model.TreeView> lst = null;

            using (ConfigDAL<Model.TreeView> treeDAL = new ConfigDAL<Model.TreeView>())
            {
                // The culture filter runs in the query, and the rows are then materialised with
                // ToList; the GroupName match and the ordering run in memory. Equals is
                // case-sensitive, so only a group named exactly "function" is kept.
                lst = treeDAL.Table.Where(i => i.Lang==Globals.Active.Culture).ToList().Where(t => t.GroupName.Equals("function")).OrderBy(t => t.DisplayOrder).ToList();
            }
            return lst;
        }

        /// <summary>
        /// 获取当前的变量,或者是允许选择列表
        /// </summary>
        /// <param name="guid">变量的Guid.</param>
        /// <param name="drawingGuid">当前工作区</param>
        /// <returns>变量的可选值</returns>
        public List<List<dtoChooseItem>> GetChooseLists(string guid,string drawingGuid = "")
        {
            // Each inner list is one group of choices. Groups are appended or inserted at the
            // front, which sets the order the caller receives.
            List<List<dtoChooseItem>> result = new List<List<dtoChooseItem>>();

            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                // The first variable with the given guid decides the data type and the enumeration
                // name for every group below. If no variable has that guid, the result stays
                // empty.
                Variable variable = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
                if (variable != null)
                {
                    // Every variable of the same data type that has a non-empty Category goes into
                    // the "All" group, whatever its system or drawing.
                    IEnumerable<Variable> lst = dal.Table.Where(el => el.DataType == variable.DataType && el.Category != "").ToList();
                    if (lst.Count() > 0)
                    {
                        List<string> str = new List<string>();
                        List<dtoChooseItem> list = new List<dtoChooseItem>();
                        foreach (Variable item in lst)
                        {

                            // Only the first variable with a given Name is kept, so two variables
                            // that share a name appear once, with the platform, author and tooltip
                            // of the one met first.
                            if (!str.Contains(item.Name))
                            {
                                str.Add(item.Name);
                                list.Add(new dtoChooseItem()
                                {
                                    ListName = "All",
                                    Name = item.Name,
                                    Type = item.DataType,
                                    Source = item.Platform,
                                    Author = item.Author,
                                    Tooltip = item.ToolTip,
                                    DisplayOrder = 5
                                });
                            }
                        }
                        result.Add(list);
                    }

                    // When the caller gives no drawing guid, the guid is taken from the Tag of the
                    // active diagram view; if there is no view or no Tag, the "Local" group is
                    // skipped.
                    if (drawingGuid == "" && Globals.Active.ActiveDiagramView != null && Globals.Active.ActiveDiagramView.Tag != null)
                    {
                        drawingGuid = Globals.Active.ActiveDiagramView.Tag.ToString();
                    }
                    if (variable != null && drawingGuid != "")
                    {
                        Drawing drawing = null;
                        using (PlatformDAL<Function> functions = new PlatformDAL<Function>())
                        {
                            Function function = functions.Table.Where(el => el.ElementGuid == drawingGuid).FirstOrDefault();
                            if (function != null)
                            {
                                dtoFunction dto = new dtoFunction(function, function.ElementGuid);
                                // A Drawing is built from the function row only to read its
                                // VariableGuids; nothing else from it is used here.
                                drawing = new Drawing(ref dto, true);
                            }
                        }
                        if (drawing != null)
                        {
                            List<Variable> local = new List<Variable>();
                            foreach (string varGuid in drawing.VariableGuids)
                            {
                                // Each guid is looked up on its own and kept only when its data
                                // type matches, so variables of other types in the drawing are
                                // left out. This group is not deduplicated by name.
                                Variable item = dal.Table.Where(v => v.ElementGuid == varGuid && v.DataType == variable.DataType).FirstOrDefault();
                                if (item != null)
                                {
                                    local.Add(item);
                                }
                            }

                            if (local.Count > 0)
                            {
                                List<dtoChooseItem> list = new List<dtoChooseItem>();
                                foreach (Variable item in local)
                                {
                                    list.Add(new dtoChooseItem()
                                    {
                                        ListName = "Local",
                                        Name = item.Name,
                                        Type = item.DataType,
                                        Source = item.Platform,
                                        Author = item.Author,
                                        Tooltip = item.ToolTip,
                                        DisplayOrder = 5
                                    });
                                }
                                result.Add(list);
                            }
                        }
                    }

                    // The enumeration key is EnumName when it is not blank, otherwise the
                    // variable's own Name.
                    string ename = variable.Name;
                    if (!string.IsNullOrWhiteSpace(variable.EnumName)) {
                        ename = variable.EnumName;
                    }

                    using(ConfigDAL<Enumeration> _enum = new ConfigDAL<Enumeration>())
                    {
                        // This is a prefix match, not an equality: a key of "Mode" also picks up
                        // enumerations named "ModeFast" or "Modes". The rows come back sorted by
                        // their DisplayOrder.
                        var oLst = _enum.Table.Where(c => c.Name.StartsWith(ename)).OrderBy(c=>c.DisplayOrder);
                        if (oLst.Count()>0)
                        {
                            var str = new List<string>();
                            var cLst = new List<dtoChooseItem>();
                            foreach (var item in oLst)
                            {
                                if (!str.Contains(item.Value))
                                {
                                    str.Add(item.Value);
                                    // ListName is always variable.EnumName, even when the key came
                                    // from Name, so the group can be labelled with a blank name.
                                    // DisplayOrder is copied from the row and, unlike the fixed 5
                                    // used above, follows the enumeration's own order.
                                    cLst.Add(new dtoChooseItem()
                                    {
                                        ListName = variable.EnumName,
                                        Name = item.Value,
                                        Type = variable.DataType,
                                        Source = variable.Platform,
                                        Author = variable.Author,
                                        Tooltip = variable.ToolTip,
                                        DisplayOrder = item.DisplayOrder.Value
                                    });
                                }
                            }
                            // Inserted at index 0 so the enumeration group comes before "All" and
                            // "Local".
                            result.Insert(0,cLst);

                            // The "prices" and "bar" groups are looked up only inside this branch,
                            // so they are added only when the prefix match found at least one
                            // enumeration.
                            oLst = _enum.Table.Where(c => c.Name == "prices").OrderBy(c=>c.DisplayOrder);
                            if (oLst.Count()>0)
                            {
                                str = new List<string>();
                                cLst = new List<dtoChooseItem>();
                                foreach (var item in oLst)
                                {
                                    if (!str.Contains(item.Value))
                                    {
                                        str.Add(item.Value);
                                        cLst.Add(new dtoChooseItem()
                                        {
                                            ListName = variable.EnumName,
                                            Name = item.Value,
                                            Type = variable.DataType,
                                            Source = variable.Platform,
                                            Author = variable.Author,
                                            Tooltip = variable.ToolTip,
                                            DisplayOrder = item.DisplayOrder.Value
                                        });
                                    }
                                }
                                // Inserted at the front again, so the prices group now comes
                                // before the enumeration group.
                                result.Insert(0, cLst);
                            }

                            oLst = _enum.Table.Where(c => c.Name == "bar").OrderBy(c=>c.DisplayOrder);
                            if (oLst.Count()>0)
                            {
                                str = new List<string>();
                                cLst = new List<dtoChooseItem>();
                                foreach (var item in oLst)
                                {
                                    if (!str.Contains(item.Value))
                                    {
                                        str.Add(item.Value);
                                        cLst.Add(new dtoChooseItem()
                                        {
                                            ListName = variable.EnumName,
                                            Name = item.Value,
                                            Type = variable.DataType,
                                            Source = variable.Platform,
                                            Author = variable.Author,
                                            Tooltip = variable.ToolTip,
                                            DisplayOrder = item.DisplayOrder.Value
                                        });
                                    }
                                }
                                // After this insert the full order is bar, prices, the
                                // prefix-matched enumeration, "All", then "Local"; with all five
                                // present, result[0] is bar and result[4] is Local.
                                result.Insert(0, cLst);
                            }
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 获取当前的变量,或者是允许选择列表
        /// </summary>
        /// <param name="systemGuid">系统的Guid.</param>
        /// <returns>变量的可选值</returns>
        public List<List<dtoChooseItem>> GetAllChooseLists(string systemGuid)
        {

            // Unlike GetChooseLists, this gathers everything in one system, with no data-type
            // filter. The groups get fixed DisplayOrder values of 10, 20, 30, 40 and 50.
            List<List<dtoChooseItem>> result = new List<List<dtoChooseItem>>();

            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                List<Variable> lst = dal.Table.Where(el => el.SystemGuid == systemGuid).ToList();
                if (lst.Count() > 0)
                {
                    var str = new List<string>();
                    List<dtoChooseItem> lst2 = new List<dtoChooseItem>();
                    foreach (Variable item in lst)
                    {
                        if (!str.Contains(item.Name))
                        {
                            str.Add(item.Name);
                            // The group heading goes through _T, while each item's Name keeps the
                            // variable's stored name.
                            lst2.Add(new dtoChooseItem()
                            {
                                ListName = _T("Variables"),
                                Name = item.Name,
                                Type = item.DataType,
                                Source = item.Platform,
                                Author = item.Author,
                                Tooltip = item.ToolTip,
                                DisplayOrder = 10 //操作数的排序
                            });
                        }
                    }
                    result.Add(lst2);
                }
            }

            using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
            {
                List<Function> lst = dal.Table.Where(el => el.SystemGuid == systemGuid).ToList();
                if (lst.Count() > 0)
                {
                    var str = new List<string>();
                    List<dtoChooseItem> lst2 = new List<dtoChooseItem>();
                    foreach (Function item in lst)
                    {
                        if (!str.Contains(item.Name))
                        {
                            // The name recorded for the duplicate check is prefixed with an
                            // underscore, while the check itself looks for the bare name.
                            str.Add("_"+item.Name);
                            lst2.Add(new dtoChooseItem()
                            {
                                ListName = _T("Functions"),
                                Name = item.Name,
                                Type = item.ReturnType,
                                Source = item.Platform,
                                Author = item.Author,
                                Tooltip = item.ToolTip,
                                DisplayOrder = 20 //操作数的排序
                            });
                        }
                    }
                    result.Add(lst2);
                }
            }

            using (ConfigDAL<Enumeration> _enum = new ConfigDAL<Enumeration>())
            {
                // Every enumeration row in the table, of any name, goes into one "PickList" group
                // sorted by DisplayOrder. A value that occurs in several enumerations appears
                // once, with the Tooltip (the enumeration name) of the first row met.
                var oLst = _enum.Table.OrderBy(c=>c.DisplayOrder);
                if (oLst.Count()>0)
                {
                    var str = new List<string>();
                    var cLst = new List<dtoChooseItem>();
                    foreach (var item in oLst)
                    {
                        if (!str.Contains(item.Value))
                        {
                            str.Add(item.Value);
                            cLst.Add(new dtoChooseItem()
                            {
                                ListName = "PickList",
                                Name = item.Value,
                                Type = item.EnumType,
                                Source = "dalsafen",
                                Author = "dalsafen",
                                Tooltip = item.Name,
                                DisplayOrder = 30 
                            });
                        }
                    }
                    // Inserted at the front, so PickList comes before the Variables and Functions
                    // groups.
                    result.Insert(0,cLst);

                    // The Prices and Bar groups are built only when the table has at least one
                    // row. Their items leave Type unset.
                    oLst = _enum.Table.Where(c => c.Name == "prices").OrderBy(c=>c.DisplayOrder);
                    if (oLst.Count()>0)
                    {
                        str = new List<string>();
                        cLst = new List<dtoChooseItem>();
                        foreach (var item in oLst)
                        {
                            if (!str.Contains(item.Value))
                            {
                                str.Add(item.Value);
                                cLst.Add(new dtoChooseItem()
                                {
                                    ListName = _T("Prices"),
                                    Name = item.Value,
                                    Source = "dalsafen",
                                    Author = "dalsafen",
                                    Tooltip = item.Name,
                                    DisplayOrder = 40
                                });
                            }
                        }
                        result.Insert(0, cLst);
                    }

                    oLst = _enum.Table.Where(c => c.Name == "bar").OrderBy(c=>c.DisplayOrder);
                    if (oLst.Count()>0)
                    {
                        str = new List<string>();
                        cLst = new List<dtoChooseItem>();
                        foreach (var item in oLst)
                        {
                            if (!str.Contains(item.Value))
                            {
                                str.Add(item.Value);
                                cLst.Add(new dtoChooseItem()
                                {
                                    ListName = _T("Bar"),
                                    Name = item.Value,
                                    Source = "dalsafen",
                                    Author = "dalsafen",
                                    Tooltip = item.Name,
                                    DisplayOrder = 50
                                });
                            }
                        }
                        // After this insert the order is Bar, Prices, PickList, Variables,
                        // Functions; a group with no rows is simply absent, shifting the rest up.
                        result.Insert(0, cLst);
                    }
                }
            }
            return result;
        }

        public List<string> GetAutoCompleteList(string guid)
        {
            // Same result as GetEnumeration for the same guid.
            return GetEnumeration(guid);
        }


        /// <summary>
        /// Tries four enumeration names in turn and keeps only the first that has rows: enumName,
        /// then "function.parameter", then the function name alone, then the parameter name alone.
        /// For a function "Draw" and parameter "color" with no enumName, "Draw.color" is tried
        /// before "Draw" and then "color".
        /// </summary>
        public List<string> GetParameterEnumeration(string enumName, string functionName, string parameterName, string dataType) {
            List<string> values = new List<string>();
            using (ConfigDAL<Enumeration> dal = new ConfigDAL<Enumeration>())
            {
                List<Enumeration> data = new List<Enumeration>();
                // A null or empty enumName skips the first lookup, and data stays an empty list so
                // the fallback chain starts at once.
                if (!string.IsNullOrEmpty(enumName)) {
                    data = dal.Table.Where(c => c.Name == enumName).OrderBy(c => c.DisplayOrder).ToList();
                }
                if (data.Count() > 0)
                {
                    foreach (Enumeration item in data)
                    {
                        if (!values.Contains(item.Value))
                        {
                            values.Add(item.Value);
                        }
                    }
                }
                else
                {
                    data = dal.Table.Where(c => c.Name == functionName + "." + parameterName).OrderBy(c => c.DisplayOrder).ToList();
                    if (data.Count() > 0)
                    {
                        foreach (Enumeration item in data)
                        {
                            if (!values.Contains(item.Value))
                            {
                                values.Add(item.Value);
                            }
                        }
                    }
                    else
                    {
                        data = dal.Table.Where(c => c.Name == functionName).OrderBy(c => c.DisplayOrder).ToList();
                        if (data.Count() > 0)
                        {
                            foreach (Enumeration item in data)
                            {
                                if (!values.Contains(item.Value))
                                {
                                    values.Add(item.Value);
                                }
                            }
                        }
                        else
                        {
                            data = dal.Table.Where(c => c.Name == parameterName).OrderBy(c => c.DisplayOrder).ToList();
                            if (data.Count() > 0)
                            {
                                foreach (Enumeration item in data)
                                {
                                    if (!values.Contains(item.Value))
                                    {
                                        values.Add(item.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Variables of the requested data type in the selected system are offered only when no
            // enumeration matched and a system is selected.
            if (values.Count == 0 && Globals.Active.SelectedSystem != null) {
                using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
                {
                    var sysname = Globals.Active.SelectedSystem.Name;
                    // The variables are matched on both data type and the name of the selected
                    // system, and each variable name is added once.
                    List<Variable> data = dal.Table.Where(el => el.DataType == dataType && el.SystemName == sysname).ToList();
                    if (data.Count() > 0)
                    {
                        foreach (Variable item in data)
                        {
                            if (!values.Contains(item.Name))
                            {
                                values.Add(item.Name);
                            }
                        }
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Unlike GetParameterEnumeration, this merges all four enumeration names instead of
        /// stopping at the first match. Values from enumName come first, then "function.parameter",
        /// the function name and the parameter name, with later repeats dropped.
        /// </summary>
        public List<string> GetParameterAutoComplete(string enumName, string functionName,string parameterName,string dataType) {
            List<string> values = new List<string>();
            using (ConfigDAL<Enumeration> dal = new ConfigDAL<Enumeration>())
            {
                List<Enumeration> data = dal.Table.Where(c => c.Name == enumName).OrderBy(c => c.DisplayOrder).ToList();
                if (data.Count() > 0)
                {
                    foreach (Enumeration item in data)
                    {
                        if (!values.Contains(item.Value))
                        {
                            values.Add(item.Value);
                        }
                    }
                }

                data = dal.Table.Where(c => c.Name == functionName+"."+parameterName).OrderBy(c => c.DisplayOrder).ToList();
                if (data.Count() > 0)
                {
                    foreach (Enumeration item in data)
                    {
                        if (!values.Contains(item.Value))
                        {
                            values.Add(item.Value);
                        }
                    }
                }
                
                data = dal.Table.Where(c => c.Name == functionName).OrderBy(c => c.DisplayOrder).ToList();
                if (data.Count() > 0)
                {
                    foreach (Enumeration item in data)
                    {
                        if (!values.Contains(item.Value))
                        {
                            values.Add(item.Value);
                        }
                    }
                }

                data = dal.Table.Where(c => c.Name == parameterName).OrderBy(c => c.DisplayOrder).ToList();
                if (data.Count() > 0)
                {
                    foreach (Enumeration item in data)
                    {
                        if (!values.Contains(item.Value))
                        {
                            values.Add(item.Value);
                        }
                    }
                }
            }

            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                // Variables of the requested data type in the selected system are always appended
                // here, even when enumerations matched, as long as the system has a non-blank
                // name.
                if (Globals.Active.SelectedSystem != null && !string.IsNullOrWhiteSpace(Globals.Active.SelectedSystem.Name))
                {
                    var sysname = Globals.Active.SelectedSystem.Name;
                    List<Variable> data = dal.Table.Where(el => el.DataType == dataType && el.SystemName == sysname).ToList();
                    if (data.Count() > 0)
                    {
                        foreach (Variable item in data)
                        {
                            if (!values.Contains(item.Name))
                            {
                                values.Add(item.Name);
                            }
                        }
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Returns the values of the enumeration named exactly like the variable, then the names of
        /// variables of the same data type with an empty Category. An unknown guid gives an empty
        /// list.
        /// </summary>
        public List<string> GetEnumeration(string guid)
        {
            List<string> result = new List<string>();

            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                Variable variable = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
                if (variable != null)
                {
                    // Unlike GetChooseLists, EnumName is not consulted and the match is exact, not
                    // a prefix.
                    string ename = variable.Name;
                    using(ConfigDAL<Enumeration> _enum = new ConfigDAL<Enumeration>())
                    {
                        var oLst = _enum.Table.Where(c => c.Name == ename).OrderBy(c => c.DisplayOrder).ToList();
                        if (oLst.Count()>0)
                        {
                            foreach (var item in oLst)
                            {
                                if (!result.Contains(item.Value))
                                {
                                    result.Add(item.Value);
                                }
                            }
                        }
                    }
                    // The Category filter is the opposite of the "All" group in GetChooseLists,
                    // which takes only variables with a non-empty Category.
                    IEnumerable<Variable> lst = dal.Table.Where(el => el.DataType == variable.DataType && el.Category == "").ToList();
                    if (lst.Count() > 0)
                    {
                        foreach (Variable item in lst)
                        {
                            if (!result.Contains(item.Name))
                            {
                                result.Add(item.Name);
                            }
                        }
                    }
                }
            }
            return result;
        }

        public List<string> GetEnumerationByName(string name)
        {
            List<string> result = new List<string>();

            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                using(ConfigDAL<Enumeration> _enum = new ConfigDAL<Enumeration>())
                {
                    // Values come in DisplayOrder with duplicates removed; the early return hands
                    // back the same list as the final one, so a name with no rows gives an empty
                    // list.
                    var oLst = _enum.Table.Where(c => c.Name == name).OrderBy(c => c.DisplayOrder).ToList();
                    if (oLst.Count()>0)
                    {
                        foreach (var item in oLst)
                        {
                            if (!result.Contains(item.Value))
                            {
                                result.Add(item.Value);
                            }
                        }
                        return result;
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Returns the EnumType of the enumeration row with the lowest DisplayOrder for that name,
        /// or "none" when no row has the name.
        /// </summary>
        public string GetEnumerationType(string name)
        {
            string result = "none";

            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                using(ConfigDAL<Enumeration> _enum = new ConfigDAL<Enumeration>())
                {
                    var oLst = _enum.Table.Where(c => c.Name == name).OrderBy(c => c.DisplayOrder).ToList();
                    if (oLst.Count()>0)
                    {
                        result = oLst.ElementAt(0).EnumType;
                    }
                }
            }
            return result;
        }

        public List<dtoChooseItem> GetAllEnumerations(bool refresh=false) {
            // The cache is rebuilt only when it is empty or a refresh is asked for; otherwise the
            // stored rows are returned without a query, even if the table has since changed.
            if (_list.Count == 0 || refresh)
            {
                // Cleared in place, so any caller still holding the list from an earlier call sees
                // it emptied and refilled.
                _list.Clear();
                using(ConfigDAL<Enumeration> _enum = new ConfigDAL<Enumeration>())
                {
                    List<string> names = _enum.Table.Select(e => e.Name).Distinct().ToList();
                    foreach (var enumName in names)
                    {
                        // One query per distinct name, so the items come grouped by enumeration
                        // and sorted by DisplayOrder within each group. Values are not
                        // deduplicated here.
                        var oLst = _enum.Table.Where(e => e.Name == enumName).OrderBy(c => c.DisplayOrder);
                        foreach (Enumeration item in oLst)
                        {
                            _list.Add(new dtoChooseItem()
                            {
                                ListName = item.Name,
                                Name = item.Value,
                                UserValue = item.UserValue,
                                Source = item.EnumType,
                                DisplayOrder = item.DisplayOrder.Value
                            });
                        }
                    }
                }
            }
            // Returns the shared static list itself, so a caller that changes it changes the cache
            // for every instance.
            return _list;
        }


        /// <summary>
        /// Update the database with the chooselist
        /// </summary>
        /// <param name="list"></param>
        public void Save(List<dtoChooseItem> list)
        {
            // Any exception inside is logged and swallowed, so the caller gets no sign that saving
            // failed.
            try
            {
                using (ConfigDAL<Enumeration> _enum = new ConfigDAL<Enumeration>())
                {
                    // Only the first item's ListName decides which stored rows are replaced; each
                    // new row still takes its own item's ListName.
                    string name = list.Select(i=>i.ListName).FirstOrDefault();
                    //Delete the existing one in database
                    var existingLs = _enum.Table.Where(i => i.Name == name).ToList();
                    foreach(Enumeration e in existingLs)
                    {
                        // The compare ignores case, so "User" also counts as editable. Meeting any
                        // row of another type stops the whole save, and this happens before
                        // SaveChanges, so the removals already queued are not written.
                        if (e.EnumType.ToLower() != "user")
                        {
                            Globals.Message.Log(Globals.MessageType.Warning, "Can not save read-only list:" + name);
                            return;
                        }
                        _enum.Table.Remove(e);
                    }

                    //Save the new list
                    foreach(dtoChooseItem item in list)
                    {
                        // The stored Value comes from the item's UserValue, not its Name, and
                        // every saved row is marked with the type "user" and a fixed platform
                        // string.
                        _enum.Table.Add(new Enumeration()
                        {
                            Platform = "mt4",
                            Name = item.ListName,
                            Value = item.UserValue,
                            DisplayOrder = item.DisplayOrder,
                            EnumType = "user"
                        });
                    }
                    // One SaveChanges call commits the removals and the additions together.
                    _enum.SaveChanges();
                }
            }
            catch(Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        #endregion IListBuilder Members
        /// <summary>
        /// Used for the group headings in GetAllChooseLists, so those names go through
        /// Globals.Text, while the fixed names in GetChooseLists and the "PickList" heading do not.
        /// </summary>
        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

    }
}
