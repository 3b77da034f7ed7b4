/*
 * Contract for engines that turn an ITL table into native source code. GetCode takes the Hashtable
 * and returns the finished text. Each protected Get method appends one section, such as header,
 * includes, DLL imports, defines, inputs, variables or functions, to a shared StringBuilder.
 * GetManagers fills a list instead of the builder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace talvaRel.BLL.Engines
{
    public abstract class NativeCodeEngineBase
    {
        //--------------------------------------------------------------------
        public abstract string GetCode(Hashtable itlTable);

        //--------------------------------------------------------------------
        protected abstract void GetHeader(StringBuilder mqlCode);
        protected abstract void GetIncludes(StringBuilder mqlCode);
        protected abstract void GetDLLs(StringBuilder mqlCode);
        protected abstract void GetDefines(StringBuilder mqlCode);
        protected abstract void GetInputs(StringBuilder mqlCode);
        protected abstract void GetVariables(StringBuilder mqlCode);
        protected abstract void GetPreDefinedFunctions(StringBuilder mqlCode);
        protected abstract void GetFunctions(StringBuilder mqlCode);
        protected abstract void GetManagers(List<object> list);

        //--------------------------------------------------------------------
    }
}
