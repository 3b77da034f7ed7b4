/*
 * Emits the return statement that ends generated code: "return;" for a void data type, otherwise
 * the variable's value in parentheses, such as "return (x);".
 */
namespace talvaRel.BLL.Engines.Mql4
{
    public class Mql4End : Mql4Base, INativeCode
    {
        private dtoVariable m_variable = null;

        public Mql4End(dtoElement end) : base(end)
        {
            m_variable = end as dtoVariable;
        }

        //INativeCode methods
        public string Declaration { get { return ""; } }
        public string Prototype { get { return ""; } }
        public string Code { get { return ""; } }
        public string Call { get { return "return " + (m_variable.DataType == "void" ? "" : "(" + m_variable.Value + ")") + ";"; } }
    }
}
