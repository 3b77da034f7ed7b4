/*
 * Contract for a generator of trading-platform source. GetCode returns code for a Hashtable, and
 * each section method appends one part (header, includes, DLL imports, defines, inputs, variables
 * or functions) to a StringBuilder the caller passes in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using talvaRel.BLL.Engines.Mql4;
using talvaRel.BLL.Enum;

namespace talvaRel.BLL.Engines
{
    public interface iNativeCodeEngineBase
    {
        string TargetLanguage { get; } //MQL4, PineScript, cAlgo, cTrader, etc...
        string GetCode(Hashtable itlTable);

        void GetHeader(StringBuilder mqlCode);
        void GetIncludes(StringBuilder mqlCode);
        void GetDLLs(StringBuilder mqlCode);
        void GetDefines(StringBuilder mqlCode);

        void GetInputs(StringBuilder mqlCode);

        void GetVariables(StringBuilder mqlCode);
        void GetFunctions(StringBuilder mqlCode);

        void GetManagers(List<object> list);  //add objects from ActionController in 5.3.1

    }
}
