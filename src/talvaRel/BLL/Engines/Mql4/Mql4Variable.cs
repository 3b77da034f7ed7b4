/*
 * Turns a variable record into MQL4 text: a declaration, an assignment, and the value text that
 * Mql4Function's Call reuses as arguments. DataType maps type names to MQL4 keywords, Scope adds
 * an extern prefix, and _declaration joins them with the name. Declaration and GetDeclaration then
 * append an initializer taken from DefaultValue. Value resolves the assigned text and wraps it in
 * an offset expression when an offset is enabled.
 */
using talvaRel.BLL;
using Globals;
using System;
using System.Collections.Generic;
using System.Linq;

namespace talvaRel.BLL.Engines.Mql4
{
    public class Mql4Variable : Mql4Base, INativeCode
    {
        private dtoVariable m_variable;
        public Mql4Variable(dtoElement variable) : base(variable)
        {
            m_variable = variable as dtoVariable;
        }

        /// <summary>
        /// For a string whose value is not quoted, returns the plain Declaration when list holds a
        /// variable element named by that value; otherwise it quotes DefaultValue. For example,
        /// name LongCross with default Buy gives string LongCross = "Buy";.
        /// </summary>
        public string GetDeclaration(List<Mql4Base> list)
        {
            if (m_variable != null && m_variable.VarType != null)
            {
                //Hack to fix an issue with values of a defined variable being passed to another vairable:
                //e.g. I've seen 'LongCross = OWN_Signal;'
                //Normally OWN_Signal would be translated to a double... but in this case it should be a string...
                //So we check to see if the value matches an EXISTING definition, and if not, we add double quotes.
                if (m_variable.DataType.ToLower() == "string")
                {
                    // A value counts as quoted only when it both starts and ends with a double
                    // quote.
                    if (!m_variable.Value.StartsWith(@"""") || !m_variable.Value.EndsWith(@""""))
                    {
                        // Name is matched case-sensitively, ElementType in lower case.
                        if (list.Where(e => e.ElementType.ToLower() == "variable" && e.Name == m_variable.Value).FirstOrDefault() != null)
                            return Declaration;
                        else
                            return _declaration + " = " + @"""" + DefaultValue + @"""" + ";";
                    }
                }

                return Declaration;


            }
            return Declaration;
        }

        public string DefaultValue
        {
            get
            {
                // A null or empty default becomes 0, so declarations always carry an initializer.
                if (!string.IsNullOrEmpty(m_variable.DefaultValue))
                    return m_variable.DefaultValue;
                else
                    return "0";
            }
        }

        #region INativeCode
        public string Declaration //double double_0 = 0.0;
        {
            get
            {
                return _declaration + " = " + DefaultValue + ";";
            }
        }

        private string _declaration
        {
            get
            {
                return Scope + DataType + " " + m_variable.Name;
            }
        }

        public string Scope
        {
            get
            {
                string _return = "";
                if (m_variable != null && m_variable.VarType != null)
                {
                    // An extern variable not on the input list gets no prefix; the trailing space
                    // separates the prefix from the type.
                    _return = (m_variable.VarType.ToLower() == "extern" && m_variable.bOnInputList) ? "extern " : "";//only place this needs to be added
                }
                return _return;
            }
        }

        public string Prototype
        {
            get
            {
                return Declaration;
            }
        }
        public string Code
        {
            get
            {
                return "";
            }
        }

        public string Call //double_0 = 0.0;
        {
            get
            {
                return m_variable.Name + " = " + Value + ";";
            }
        }

        public string Value
        {
            get
            {
                // Falls back to DefaultValue when Value is null or empty.
                string _value = (string.IsNullOrEmpty(m_variable.Value) ? m_variable.DefaultValue : m_variable.Value);

                // An enabled, nonblank offset rebuilds the text from the raw Value. For example,
                // Value Close, Action +, OffsetValue 5 and a Point containing * give Close + ( 5*
                // Point() ).
                if (m_variable.Offset != null && m_variable.Offset.bOffsetEnabled && !string.IsNullOrWhiteSpace(m_variable.Offset.OffsetValue))
                {
                    // + is tested before - and *, so it wins when Action holds several of them.
                    if (m_variable.Offset.Action.Contains("+"))
                    {
                        _value = m_variable.Value + " + ( " + m_variable.Offset.OffsetValue;
                    }
                    else if (m_variable.Offset.Action.Contains("-"))
                    {
                        _value = m_variable.Value + " - ( " + m_variable.Offset.OffsetValue;
                    }
                    else if (m_variable.Offset.Action.Contains("*"))
                    {
                        _value = m_variable.Value + " * ( " + m_variable.Offset.OffsetValue;
                    }

                    // A * in Point multiplies the offset by Point() and a / divides it; otherwise
                    // only the bracket is closed.
                    if (m_variable.Offset.Point.ToLower().Contains("*"))
                    {
                        _value = _value + "* Point() )";
                    }
                    else if (m_variable.Offset.Point.ToLower().Contains("/"))
                    {
                        _value = _value + "/ Point() )";
                    }
                    else
                    {
                        _value = _value + " )";
                    }
                }

                return _value;
            }
        }

        public string DataType
        {
            get
            {
                string _return = "double";
                // Matching is case-insensitive. Unlisted names such as double or enum keep double,
                // and literal becomes char.
                switch (m_variable.DataType.ToLower())
                {
                    case "integer":
                        _return = "int";
                        break;
                    case "boolean":
                        _return = "bool";
                        break;
                    case "string":
                        _return = "string";
                        break;
                    case "color":
                        _return = "color";
                        break;
                    case "datetime":
                        _return = "datetime";
                        break;
                    case "literal":
                        _return = "char";
                        break;
                    case "void":
                        _return = "void";
                        break;
                }
                return _return;
            }
        }

        #endregion

    }
}
