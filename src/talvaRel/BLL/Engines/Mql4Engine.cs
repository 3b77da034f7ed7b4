/*
 * Turns a table of ITL line lists into one MQL4 source text, collecting every variable and
 * function the output needs into a single element list along the way. GetCode drives it: externs
 * and database dependencies are gathered first, the ITL is parsed into Mql4Function objects,
 * library-function dependencies are gathered again from what parsing produced, and then defines,
 * variable declarations and function bodies are written from the list in that order. Every
 * collecting step goes through Add, which keeps one entry per name, so a later element with the
 * same name replaces an earlier one. The list is never cleared, so a second GetCode call on the
 * same instance starts from what the first collected.
 */
#region Header UsingStatements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using talvaRel.BLL.Engines.Mql4;
using talvaRel.Model;
#endregion //Header UsingStatements
namespace talvaRel.BLL.Engines
{
    /// <summary>
    /// Holds the state of a generation run: m_elementList gathers the elements to emit and
    /// m_recursion counts dependency-walk calls.
    /// </summary>
    public class Mql4Engine : EngineBase, iNativeCodeEngineBase
    {
        #region Header Structures
        /// <summary>
        /// Upper bound on ReGetDependecies calls for one top-level dependency; see the check at the
        /// start of that method.
        /// </summary>
        private const int m_maxRecursion = 100;
        /// <summary>
        /// Counts ReGetDependecies calls; GetDependencies resets it to 0 before each top-level walk
        /// and nothing decrements it.
        /// </summary>
        private int m_recursion = 0;
        #endregion //Header Structures


        #region Header Constructors
        public Mql4Engine() : base() {
        }

        #endregion //Header Constructors

        #region Header Properties
        /// <summary>
        /// Fixed identifier of the platform this engine writes code for.
        /// </summary>
        public string TargetLanguage { get { return @"MT4"; } }

        /// <summary>
        /// Builds an Mql4Function from the function data and returns only its prototype text,
        /// without running the rest of the generation, so it needs no engine instance or element
        /// list.
        /// </summary>
        public static string GetCode(dtoFunction function)
        {
            var fn = new Mql4.Mql4Function(function);
            return fn.Prototype;
        }
        #endregion //Header Properties

        #region Header Infrastructure
        /// <summary>
        /// Every element the output will declare or define; Add keeps at most one entry per Name,
        /// and GetDefines, GetVariables and GetFunctions read only from here.
        /// </summary>
        private List<Mql4Base> m_elementList = new List<Mql4Base>();

        /// <summary>
        /// Generate Mql code from an Itl source
        /// </summary>
        /// <param name="itlTable">token guid=itl</param>
        /// <returns>mql code as string</returns>
        public string GetCode(System.Collections.Hashtable itlTable)
        {
            // Externs and the full dependency set are collected before parsing, so functions and
            // variables found in the ITL replace same-named entries instead of being replaced by
            // them.
            GetExterns();
            GetDependencies();

            var codeGen = new System.Text.StringBuilder();
            try
            {
                ProcessItl(itlTable);

                // Second pass looks only at function entries now in the list, including those
                // parsing just added, and pulls in matching library functions and their
                // dependencies.
                GetDependencies(true);
                // Generate MQL code

                /// key section order is important
                GetDefines(codeGen);
                // GetManagers does nothing, and GetHeader, GetIncludes, GetDLLs and GetInputs
                // write nothing, so the text holds defines, then declarations, then function
                // bodies.
                GetManagers();
                GetVariables(codeGen);
                GetHeader(codeGen);
                GetIncludes(codeGen);
                GetDLLs(codeGen);
                GetInputs(codeGen);
                GetFunctions(codeGen);

            }
            catch (Exception e) { Log(e); }

            // Any exception is logged rather than thrown, so the caller receives whatever sections
            // were written before the failure, possibly an empty string.
            return codeGen.ToString();
        }

        /// <summary>
        /// Adds every variable of the selected system whose VarType is extern, compared
        /// case-insensitively, wrapped as an Mql4Variable.
        /// </summary>
        private void GetExterns()
        {
            using (var dal = new PlatformDAL<Variable>())
            {
                foreach (var v in dal.Table
                    .Where(v => v.VarType.ToLower() == "extern" && v.SystemGuid == Globals.Active.SelectedSystem.SystemGuid)
                    .ToList())
                {
                    var ext = new Mql4Variable(new dtoVariable(v));
                    Add(ext);
                }
            }

        }

        private void GetDrawingDependencies()
        {
        }

        /// <summary>
        /// Constructs all the dependencies for a code package
        /// </summary>
        private void GetDependencies(bool drawingOnly = false)
        {

            var SystemGuid = Globals.Active.SelectedSystem.SystemGuid;
            // Guids may repeat here; the resolution loop below walks Distinct() so each guid is
            // processed once.
            var dependancyGuids = new List<string>();

            //get all element guids IN this project
            if (!drawingOnly)
            {
                //get all element guids in this project
                using (var dal = new PlatformDAL<Element>())
                {
                    // Full pass: every element belonging to the selected system.
                    dependancyGuids.AddRange(dal.Table
                        .Where(i => i.SystemGuid == SystemGuid)
                        .Select(i => i.ElementGuid)
                        .ToList());
                }

                //get all system/platform functions
                using (var dal = new PlatformDAL<Function>())
                {
                    // Because && binds before ||, this takes platform functions whose names start
                    // with On, plus any function named fnWriteComment whatever its type.
                    dependancyGuids.AddRange(dal.Table
                        .Where(i => i.FunctionTypeType == "function-platform" && i.Name.StartsWith("On") || i.Name == "fnWriteComment")
                        .Select(i => i.ElementGuid)
                        .ToList());
                }
            }
            else
            {
                // Drawing-only pass: a list entry counts as a library function when its Name
                // equals its LibraryFunctionName.
                foreach (var func in m_elementList)
                {
                    if (func.ElementType == "function")
                    {
                        var ee = func as Mql4Function;
                        if (ee.Name == ee.LibraryFunctionName)
                        {
                            dependancyGuids.Add(ee.Guid);
                        }
                    }
                }
                // Also matches each listed function name against stored records whose Name equals
                // their LibraryFunctionName; a guid found both ways is added twice and collapsed
                // by Distinct() below.
                using (var fDAL = new PlatformDAL<Function>())
                {
                    foreach (var fname in m_elementList.Where(e => e.ElementType == "function").Select(e => e.Name).ToList())
                    {
                        var func = fDAL.Table.FirstOrDefault(f => f.Name == fname && f.Name == f.LibraryFunctionName);
                        if (func != null)
                        {
                            dependancyGuids.Add(func.ElementGuid);
                        }
                    }
                }
            }

            using (var dal = new PlatformDAL<Element>())
            {
                // One guid can match several rows; each row is processed.
                foreach (var guid in dependancyGuids.Distinct())
                {
                    foreach (var element in dal.Table.Where(el => el.ElementGuid == guid).ToList())
                    {
                        if (element is Function)
                        {
                            var func = element as Function;

                            // Each function returning a value gets a global variable named with a
                            // leading underscore, e.g. a function Foo returning double yields _Foo
                            // of type double with value 0; the fresh guid keeps it apart from
                            // stored elements, while Add's name check lets a later _Foo replace
                            // it.
                            if (func.ReturnType != "void")
                            {
                                var var = new dtoVariable();
                                var.Name = @"_" + func.Name;
                                var.DataType = func.ReturnType;
                                var.Value = "0";
                                var.ElementGuid = System.Guid.NewGuid().ToString();
                                Add(var);
                            }
                        }


                        try
                        {
                            // Each dependency is resolved first by its guid, then by its name.
                            foreach (var dep in element.Dependencies)
                            {
                                var ele = dal.Table.FirstOrDefault(el => el.ElementGuid == dep.DependencyGuid);
                                if (ele == null)
                                {
                                    ele = dal.Table.FirstOrDefault(el => el.Name == dep.Name);
                                }
                                if (ele != null)
                                {
                                    // Reset so each top-level dependency gets its own call budget.
                                    m_recursion = 0;
                                    ReGetDependecies(dal, ele);
                                }
                                else
                                {
                                    // An unresolved dependency that describes a variable is
                                    // declared straight from the stored dependency data;
                                    // unresolved dependencies of other kinds are dropped.
                                    var dp = new DependencyData(new dtoDependency().Set(dep));
                                    if(dp.ElementType == @"variable")
                                    {
                                        var v = new dtoVariable();
                                        v.Name = dep.Name;
                                        v.DataType = dp.DataType;
                                        v.Value = dp.Value;
                                        v.ElementGuid = System.Guid.NewGuid().ToString();
                                        Add(v);
                                    }
                                }
                            }
                        }
                        catch (Exception e) { Log(e); }
                    }
                }
            }
        }

        /// <summary>
        /// Adds all the child dependencies then the parent
        /// </summary>
        /// <param name="eDal"></param>
        /// <param name="element"></param>
        private void ReGetDependecies(PlatformDAL<Element> eDal, Element element)
        {
            // Post-increment compares the old count: calls 1 through 101 proceed and the 102nd
            // logs and returns, which caps total calls per top-level walk rather than depth and
            // also ends any cycle between elements.
            if (m_recursion++ > m_maxRecursion)
            {
                Log(@"ReGetDependecies m_maxRecursion met:" + m_maxRecursion);
                return;
            }

            // The parent is added before its children are visited, so children follow it in the
            // list, and a name added again moves to the end.
            Add(element); //Put this elemenet into the list
            foreach (var dep in element.Dependencies)
            {
                // Children are resolved by name only, unlike the guid-then-name lookup in
                // GetDependencies; the first match is taken.
                var ele = eDal.Table.FirstOrDefault(el => el.Name == dep.Name);
                if (ele != null)
                {
                    ReGetDependecies(eDal, ele);
                }
            }
        }

        public void GetManagers(List<object> list = null)
        {

        }
        public void GetHeader(StringBuilder mqlCode) { }
        public void GetIncludes(StringBuilder mqlCode) { }
        public void GetDLLs(StringBuilder mqlCode) { }

        public void GetDefines(StringBuilder mqlCode)
        {
            // Always written first, before any enumeration defines.
            mqlCode.Append(@"#define CHART NULL" + Environment.NewLine);

            // Collects the parameter element guids of every library function in the list, looked
            // up from the database by name.
            var enumValues = new List<string>();
            using (var dal = new PlatformDAL<Function>())
            {
                foreach (var name in m_elementList.Where(e => e.ElementType == "function").Select(e => e.Name).ToList())
                {
                    var func = dal.Table.FirstOrDefault(f => f.Name == name && f.Name == f.LibraryFunctionName);
                    if (func != null)
                    {
                        enumValues.AddRange(func.Parameters.Select(p => p.ElementGuid).ToList());
                    }
                }
            }
            var enumNames = new List<string>();
            using (var vDal = new PlatformDAL<Variable>())
            {
                // Starts with the distinct enum names of all parameter variables in the selected
                // system.
                enumNames = vDal.Table
                    .Where(v => v.SystemGuid == Globals.Active.SelectedSystem.SystemGuid
                    && v.VarType == "parameter"
                    && !String.IsNullOrEmpty(v.EnumName)
                    )
                    .Select(v => v.EnumName)
                    .Distinct()
                    .ToList();

                // Adds the enum names of the library-function parameters found above when not yet
                // present, so each name is emitted once.
                foreach (var parmGuid in enumValues)
                {
                    var enumName = vDal.Table.Where(v => v.ElementGuid == parmGuid && !String.IsNullOrEmpty(v.EnumName)).Select(v => v.EnumName).FirstOrDefault();
                    if (!String.IsNullOrEmpty(enumName))
                    {
                        if (!enumNames.Contains(enumName))
                        {
                            enumNames.Add(enumName);
                        }
                    }
                }
            }

            using (var cDal = new ConfigDAL<Enumeration>())
            {
                foreach (var enumName in enumNames)
                {
                    // Prefix match: an enum name that begins another enumeration's name also emits
                    // that enumeration's entries; entries whose EnumType is metaquotes in any case
                    // are skipped, and each remaining one becomes #define Value UserValue in
                    // DisplayOrder.
                    foreach (var enumeration in cDal.Table.Where(c => c.Name.StartsWith(enumName) && c.EnumType.ToLower() != "metaquotes").OrderBy(c => c.DisplayOrder))
                    {
                        mqlCode.Append(@"#define " + enumeration.Value + " " + enumeration.UserValue + Environment.NewLine);
                    }
                }
            }
        }

        public void GetInputs(StringBuilder mqlCode) { }
        public void GetVariables(StringBuilder mqlCode)
        {
            // Declarations follow list order, which Add's replace-by-name rule sets; each matching
            // entry is cast to Mql4Variable.
            foreach (var var in m_elementList.Where(e => e.ElementType == "variable").ToList())
            {
                var declaration = (var as Mql4Variable).GetDeclaration(m_elementList);
                mqlCode.AppendLine(declaration);
            }

        }

        public void GetFunctions(StringBuilder mqlCode)
        {
            // Library names already written; e.g. with two entries whose LibraryFunctionName is X,
            // the first's text is written and the second skipped, while functions without a
            // library name are always written.
            var iCusFunList = new List<string>();
            foreach (var fun in m_elementList.Where(e => e is Mql4Function).ToList())
            {
                var func = fun as Mql4Function;
                // Equivalent to: no library name, or a library name not yet seen.
                if (String.IsNullOrEmpty(func.LibraryFunctionName) || (!(String.IsNullOrEmpty(func.LibraryFunctionName)) && !(iCusFunList.Contains(func.LibraryFunctionName)))
                    )
                {
                    mqlCode.AppendLine(func.GeneratedMql);
                }
                if(!(String.IsNullOrEmpty(func.LibraryFunctionName)))
                {
                    iCusFunList.Add(func.LibraryFunctionName);
                }
            }
        }
        #endregion //Header Infrastructure

        #region ITL
        /// <summary>
        /// now that the table is here lets start parsing
        /// </summary>
        private void ProcessItl(System.Collections.Hashtable itlTable)
        {
            // Two passes: every key's ITL lines first become MQL lines, then each key becomes an
            // Mql4Function built from its non-blank lines; Hashtable enumeration order is
            // unspecified, so the order functions enter the list follows it.
            var compiledTable = new System.Collections.Hashtable();
            try
            {
                foreach (System.Collections.DictionaryEntry itlObject in itlTable)
                {
                    // MqlList drops empty and whitespace strings passed to its Add, but
                    // ParseElement uses AddRange, which bypasses that, hence the blank filter when
                    // the function is built.
                    var mqlList = new MqlList<string>();
                    foreach (var itlLine in itlObject.Value as List<string>)
                    {
                        ParseItl(itlLine, ref mqlList);
                    }
                    compiledTable.Add(itlObject.Key, mqlList);
                }

                foreach (System.Collections.DictionaryEntry entry in compiledTable)
                {
                    // The table key is turned into the function's element data by
                    // ItlData.SetDtoElement.
                    var dto = new ItlData().SetDtoElement(entry.Key.ToString());
                    var func = new Mql4Function(dto.Element,
                        (entry.Value as List<string>).Where(s => s.Trim().Length > 0).ToList());
                    Add(func);
                }
            }
            catch (Exception e) { Log(e); }
        }

        /// <summary>
        /// Entry lines only add named marker comments around an element's code; other lines
        /// dispatch on Command, matched case-sensitively here while the entry branch lowercases it.
        /// </summary>
        private void ParseItl(string itlLine, ref MqlList<string> mqlList)
        {
            ItlData itlData = new ItlData(itlLine);
            if (itlData.Entry)
            {
                if (itlData.Element != null) switch (itlData.Command.ToLower())
                    {
                        case "begin":
                            mqlList.Add(@"//__DALSAFEN_"
                                + itlData.Element.Name.ToUpper()
                                + @"_START__"
                                + Environment.NewLine);
                            break;
                        case "terminate":
                            int k = mqlList.Count;
                            if (k > 0)
                            {
                                // The end marker goes before the last line so far, not after it;
                                // e.g. [START, a, b] becomes [START, a, END, b], and an empty list
                                // gets no marker.
                                mqlList.Insert(k - 1, @"//__DALSAFEN_"
                                    + itlData.Element.Name.ToUpper()
                                    + @"_END__"
                                    + Environment.NewLine);
                            }
                            break;
                    }
            }
            else
            {
                switch (itlData.Command)
                {
                    case "begin":
                        ParseBegin(itlData, ref mqlList);
                        break;
                    case "terminate":
                        ParseTerminate(itlData, ref mqlList);
                        break;
                    default:
                        this.Log(@"Malformed ITL, command not found: " + itlData.Command.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Handle the BEGIN commands from the ITL.
        ///   Also handles logic and branch
        /// </summary>
        private void ParseBegin(ItlData itlData, ref MqlList<string> mqlList)
        {
            string mqlText = string.Empty;
            switch (itlData.Type)
            {
                case @"element":
                    ParseElement(itlData, ref mqlList);
                    break;
                case @"row":
                    mqlText = Mql4Branch.GetMqlRow(itlData.RowType, itlData.Command);
                    break;
                case @"link":
                    break;
                default:
                    this.Log(_T("Malformed ITL, type not found")
                        + ": " + itlData.Type.ToString());
                    break;
            }

            // mqlText stays empty for element and link types; MqlList.Add discards it, so only row
            // commands add a line here.
            mqlList.Add(mqlText);
        }

        /// <summary>
        /// Handle the TERMINATE commands from the ITL
        /// </summary>
        private void ParseTerminate(ItlData itlData, ref MqlList<string> mqlList)
        {
            string mqlText = string.Empty;

            switch (itlData.Type)
            {
                case "element":
                case "link":
                    break;
                case "row":
                    mqlText = Mql4Branch.GetMqlRow(itlData.RowType, itlData.Command);
                    break;
                default:
                    this.Log(_T("Malformed ITL, type not found")
                        + ": " + itlData.Type.ToString());
                    break;
            }

            // As in ParseBegin, only row types add a line; the empty text for element and link is
            // discarded by MqlList.Add.
            mqlList.Add(mqlText);
        }

        private void ParseElement(ItlData itlData, ref MqlList<string> mqlList)
        {
            // Builds one text block of the message prefix, the element's call and the message
            // suffix, then splits it into lines.
            string mql4StrB = string.Empty;
            if (itlData.Element != null)
            {
                Mql4Message m = new Mql4Message((dtoElement)itlData.Element);
                mql4StrB += m.MqlPre;

                switch (itlData.Element.Type)
                {
                    case "variable":
                        //--- don't need to process VARIABLEs any further, handled directly through dependency
                        if ((itlData.Element as dtoVariable).VarType.ToLower() == "parameter") { break; }
                        var varElement = new Mql4Variable(itlData.Element);
                        mql4StrB += varElement.Call;
                        // Also registered in the list so it is declared in the variables section.
                        Add(varElement);
                        break;
                    case "end":
                        var end = new Mql4End(itlData.Element);
                        mql4StrB += end.Call;
                        break;
                    case "branch":
                    case "logic":
                        var branch = new Mql4Branch(itlData.Element);
                        mql4StrB += branch.Call;
                        break;
                    case "system":
                    case "function":
                    case "function-drawing":
                    case "function-mql":
                    case "function-platform":
                    case "function-icustom":
                        // A function call registers the function so its body is generated, and a
                        // non-void return type also registers its return variable for declaration.
                        var func = new Mql4Function(itlData.Element);
                        Add(func);
                        mql4StrB += func.Call;
                        if (func.ReturnVariable.DataType.ToLower() != @"void")
                        {
                            //--- special case functions that return a datatype (function varibale)
                            Add(func.ReturnVariable);
                        }
                        break;
                    default:
                        mql4StrB += string.Empty;
                        break;
                }
                mql4StrB += m.MqlPost;
            }
            // Splitting on '\n' leaves any '\r' from Environment.NewLine at the end of each piece,
            // and AddRange keeps the empty pieces that Add would drop.
            mqlList.AddRange(mql4StrB.Split('\n'));
        }
        #endregion //ITL

        #region DISK OBJECT LOCATION
        /// <summary>
        /// Accepts generation objects, DTOs or database models, wrapping the latter two in the
        /// matching Mql4 type; any other object is ignored.
        /// </summary>
        private void Add(object element)
        {
            Mql4Base iElement = null;
            if (element is Mql4Base)
            {
                iElement = element as Mql4Base;
            }
            else if (element is dtoElement)
            {
                if (element is dtoVariable)
                {
                    iElement = new Mql4Variable(element as dtoVariable);
                }
                else if (element is dtoFunction)
                {
                    iElement = new Mql4Function(element as dtoFunction);
                }
                else
                {
                    iElement = new Mql4Base(element as dtoElement);
                }
            }
            else if (element is Model.Element)
            {
                if (element is Model.Variable)
                {
                    iElement = new Mql4Variable(new dtoVariable().Set(element as Model.Variable));
                }
                else if (element is Model.Function)
                {
                    iElement = new Mql4Function(new dtoFunction().Set(element as Model.Function));
                }
                else
                {
                    iElement = new Mql4Base(new dtoElement("").Set(element as Model.Element));
                }
            }

            if (iElement != null)
            {
                // Replace-by-name: an existing entry with the same Name, compared
                // case-sensitively, is removed and the new one appended, so the latest wins and
                // moves to the end.
                var e = m_elementList.Where(f => f.Name == iElement.Name).FirstOrDefault();
                if (e != null) { m_elementList.Remove(e); }
                m_elementList.Add(iElement);
            }
        }
        private void AddRange(List<Mql4Base> elements)
        {
            foreach (var e in elements)
            {
                Add(e);
            }
        }
        private void AddRange(List<dtoElement> elements)
        {
            foreach (var e in elements)
            {
                Add(e);
            }
        }
        #endregion //DISK OBJECT LOCATION

    }

    /// <summary>
    /// A list whose Add skips empty and whitespace-only strings; a null passes the string test as
    /// false and is stored, and because Add hides rather than overrides, AddRange, Insert and calls
    /// through a List&lt;T&gt; reference store everything.
    /// </summary>
    public class MqlList<T> : List<T>
    {

        public new void Add(T t)
        {
            if (t is string && String.IsNullOrWhiteSpace(t as string)) { }
            else
            { base.Add(t); }
        }
    }
}
