/*
 * Turns a branch element's conditions into the opening of an MQL4 if block. Call first checks that
 * every operand is filled in. It then builds one parenthesised row per condition, joins the rows
 * with && or ||, and ends with an open brace. Crossover operators expand into a comparison of the
 * current bar with the bar before: price series use bar indexes, and functions of the active
 * system get a second call with shift plus one. The static GetMqlRow supplies the matching "} else
 * {" and closing brace, so the block opened by Call stays open for the code written after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using talvaRel;

namespace talvaRel.BLL.Engines.Mql4
{
    public class Mql4Branch : Mql4Base, INativeCode
    {
        private dtoElement m_branch = null;
        /// <summary>
        /// Placeholder text that marks an unset operand. It is the translated string, so operands
        /// are compared against the text in the language active when this object is built.
        /// </summary>
        private string EnterOrChoose = Globals.Text._T("enter a value or choose");

        public Mql4Branch(dtoElement element)
            : base(element)
        {
            m_branch = element;
        }

        //INativeCode methods
        public string Declaration { get { return ""; } }
        public string Prototype { get { return ""; } }
        public string Code { get { return ""; } }
        public string Call { get { return GetMqlLogicCall(); } }

        /// <summary>
        /// Returns only the if header. With no conditions, or with any operand still equal to the
        /// placeholder, it emits a warning comment and a block that never runs, so the else and
        /// close rows from GetMqlRow still balance.
        /// </summary>
        private string GetMqlLogicCall()
        {
            string mql = string.Empty;
            string mqlopen = string.Empty;
            string mqlclose = string.Empty;
            string mqlcond = string.Empty;

            // Return "if ( false ) { }" when inputs are not configured.
            bool bConfigured = false;
            // valid if conditions were provided
            if (m_branch.Conditions.Count > 0)
            {
                // if at least one condition was provided we define as true and test
                bConfigured = true;
                foreach (dtoCondition condition in m_branch.Conditions)
                {
                    if (condition.LeftOperand == EnterOrChoose)
                    {
                        bConfigured = false;
                        break;
                    }
                    if (condition.RightOperand == EnterOrChoose)
                    {
                        bConfigured = false;
                        break;
                    }
                }
            }
            // return dummy mql to start and end the element
            if (!bConfigured)
            {
                mql = "// Logic " + m_branch.Name + " not configured correctly. Open and configure the element for mql code generation" + Environment.NewLine;
                mql += "if( 0 != 0 )\n{\n";
                return mql;
            }

            // Each row carries its own trailing && or ||, so the link between two rows comes from
            // the first one. For example, rows "(( a > b )) && " and "(( c < d ))" give "if ( (( a
            // > b )) && (( c < d )))".
            foreach (dtoCondition condition in m_branch.Conditions)
            {
                mqlcond += GetMqlLogicCondition(condition);
            }

            if (mqlclose != string.Empty)
            {
                mql += "if ( " + mqlcond + " )\n{\n" +
                        mqlclose + "\n}\n";
            }

            mql += "if ( ";
            mql += mqlcond;
            mql += ")";
            mql += Environment.NewLine + "{" + Environment.NewLine;

            return mqlopen + mql;
        }

        /// <summary>
        /// Builds one row: the user's open parentheses, the comparison and the user's close
        /// parentheses, all wrapped in one more pair, then the link to the next row. Operands a and
        /// b with GREATER_THAN, one parenthesis on each side and NextOperation AND give "(( a &gt;
        /// b )) &amp;&amp; ". Any NextOperation other than AND or OR adds nothing.
        /// </summary>
        private string GetMqlLogicCondition(dtoCondition condition)
        {
            string mql = string.Empty;
            string mqlrow = string.Empty;

            string leftOperand = condition.LeftOperand;
            string rightOperand = condition.RightOperand;

            bool configured = true;

            if (leftOperand == EnterOrChoose)
            {
                configured = false;
            }
            if (rightOperand == EnterOrChoose)
            {
                configured = false;
            }

            // An unset row becomes "false" so the expression still compiles. A warning is also
            // logged and appended to this element's Comment.
            if (!configured)
            {
                Globals.Message.Log(Globals.MessageType.BuildWarning, _T("Condition not configured correctly"));

                this.Comment += "\n" + "// Warning: Condition below not configured correctly";

                mql += "false";
                return mql;
            }

            mqlrow = string.Empty;
            string mqlop = GetMqlOpenParenthesis(condition.NumOpenParenthesis);
            string mqlcp = GetMqlCloseParenthesis(condition.NumCloseParenthesis);

            // A crossover replaces the operands and operator, wrapped in the row's parentheses.
            if (condition.Operator.ToUpper() == "CROSS_UP" || condition.Operator.ToUpper() == "CROSS_DOWN")
            {
                mqlrow += mqlop + " " + GetMqlCrossOver(condition) + " " + mqlcp;
            }
            else
            {
                mqlrow +=
                    mqlop + " " +
                    leftOperand + " " +
                    GetMqlOperator(condition.Operator) + " " +
                    rightOperand + " " +
                    mqlcp;
            }

            mql += "(" + mqlrow + ")";

            if (condition.NextOperation.ToUpper() == "AND")
            {
                mql += " && ";
            }
            else if (condition.NextOperation.ToUpper() == "OR")
            {
                mql += " || ";
            }

            return mql;
        }

        /// <summary>
        /// Returns count opening parentheses; a count of zero or less gives empty text.
        /// </summary>
        private string GetMqlOpenParenthesis(int count)
        {
            string open = string.Empty;
            for (int i = 0; i < count; i++)
            {
                open += "(";
            }
            return open;
        }

        private string GetMqlCloseParenthesis(int count)
        {
            string close = string.Empty;
            for (int i = 0; i < count; i++)
            {
                close += ")";
            }
            return close;
        }

        /// <summary>
        /// Maps the stored operator names exactly and case-sensitively. Crossovers are handled
        /// before this is reached, and an unknown name yields empty text.
        /// </summary>
        private string GetMqlOperator(string _operator)
        {
            string mql = string.Empty;

            switch (_operator)
            {
                case "EQUAL_TO":
                    mql = "==";
                    break;
                case "GREATER_THAN":
                    mql = ">";
                    break;
                case "GREATER_THAN_EQUAL":
                    mql = ">=";
                    break;
                case "LESS_THAN":
                    mql = "<";
                    break;
                case "LESS_THAN_EQUAL":
                    mql = "<=";
                    break;
                case "NOT_EQUAL_TO":
                    mql = "!=";
                    break;
                case "CROSS_DOWN":
                    break;
                case "CROSS_UP":
                    break;
                default:
                    break;
            }

            return mql;
        }

        /// <summary>
        /// A cross up needs left above right on the current bar and below it one bar earlier; a
        /// cross down is the reverse. For example, Close[0] against an operand X with no second
        /// form gives "( ( Close[0] &gt; X ) &amp;&amp; ( Close[0+1] &lt; X) )".
        /// </summary>
        private string GetMqlCrossOver(dtoCondition condition)
        {
            string mql = string.Empty;

            string firstLeftOperand = string.Empty;
            string secondLeftOperand = string.Empty;
            string firstRightOperand = string.Empty;
            string secondRightOperand = string.Empty;

            // This is one solution. It is based on the 2 period detection version of the function
            GetMqlCrossOverOperand(condition.LeftOperand, ref firstLeftOperand, ref secondLeftOperand);
            GetMqlCrossOverOperand(condition.RightOperand, ref firstRightOperand, ref secondRightOperand);

            if (condition.Operator.ToUpper() == "CROSS_UP")
            {
                mql += "( ( " + firstLeftOperand + " > " + firstRightOperand + " ) && ( " + secondLeftOperand + " < " + secondRightOperand + ") )";
            }
            else if (condition.Operator.ToUpper() == "CROSS_DOWN")
            {
                mql += "( ( " + firstLeftOperand + " < " + firstRightOperand + " ) && ( " + secondLeftOperand + " > " + secondRightOperand + ") )";
            }

            return mql;
        }

        /// <summary>
        /// Sets first to the operand's current value and second to its value one bar earlier. It
        /// returns true only when a second form was found; otherwise both keep the trimmed operand
        /// as written.
        /// </summary>
        private bool GetMqlCrossOverOperand(string operand, ref string first, ref string second)
        {
            int index = 0;
            string period = "1";

            string myoperand = operand.Trim();
            string[] commons = { "High", "Low", "Open", "Close", "Volume" };

            first = myoperand;
            second = myoperand;

            // Only a '[' after at least one character counts as an index. An operand without one,
            // or starting with '[', is looked up as a function instead, even a name like High.
            index = myoperand.IndexOf('[');

            if (index > 0)
            {
                int index2 = myoperand.IndexOf(']');

                if (index2 > 0 && index2 > index)
                {
                    // For "High[ 2 ]" the period becomes "2" and the name "High", giving "High[2]"
                    // and "High[2+1]".
                    period = myoperand.Substring(index + 1, (index2 - (index + 1))).Trim();
                    myoperand = myoperand.Substring(0, index).Trim();
                }

                if (commons.Contains(myoperand))
                {
                    first = myoperand + "[" + period + "]";
                    second = myoperand + "[" + period + "+1]";
                    return true;
                }
            }
            else
            {
                // Function operands are looked up by name among the functions of the currently
                // selected system, so an active system is needed on this path.
                string systemGuid = Globals.Active.SelectedSystem.SystemGuid;
                // user may add underscore for indicators; trim the underscore to compare them to the functions
                string firstFunctionName = first.StartsWith("_") ? first.Remove(0, 1) : first;

                using (talvaRel.Model.PlatformDAL<talvaRel.Model.Function> dal = new talvaRel.Model.PlatformDAL<talvaRel.Model.Function>())
                {
                    var elem = dal.Table
                        .Where(el => el.SystemGuid == systemGuid && el.Name == firstFunctionName)
                        .FirstOrDefault();

                    if (elem != null)
                    {
                        dtoFunction function = new dtoFunction(elem, elem.ElementGuid);

                        // without shift being a default value for a parameter the function call will not return the correct value
                        // so this shift is only used for the second period
                        var parameter = function.Parameters.Where(p => p.Name.ToLower() == "shift").FirstOrDefault();
                        // When the function has a "shift" parameter, its value gets "+1"
                        // appended as text, for example "0" becomes "0+1".
                        if (parameter != null)
                            parameter.Value += "+1"; // add +1 to shift
                        
                        // important so the name of this local variable doesn't conflict with the main name
                        function.ReturnType = "void"; 

                        Mql4Function function2 = new Mql4Function(function);

                        // The second operand is that function's call text with every semicolon
                        // removed so it can sit inside the condition; first keeps the operand as
                        // written.
                        second = function2.Call.Replace(";", "");
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Emits the rows that pair with Call: rowType "false" with "begin" closes the true block
        /// and opens else, and "terminate" closes the block. Any other combination returns empty
        /// text.
        /// </summary>
        public static string GetMqlRow(string rowType, string command)
        {
            string mql = string.Empty;

            if (rowType == "false")
            {
                if (command == "begin")
                {
                    mql = "}" + Environment.NewLine +
                            "else" + Environment.NewLine +
                            "{" + Environment.NewLine;
                }
                else if (command == "terminate")
                {
                    mql = "}" + Environment.NewLine;
                }
            }

            return mql;
        }
    }
}
