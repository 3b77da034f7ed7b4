/*
 * Carries out one "set" script line. Execute splits the stored line on spaces, reads the second
 * word as a noun, and hands the function, variable and message nouns to a matching setter; other
 * recognised nouns return true and do nothing. Each setter splits the same line again and takes
 * the third word, cut at any colon, as an object name. It looks that object up through the
 * platform service, applies the text after the first colon, and saves the object back. Failures
 * return false and set ErrorMessage, and every method catches exceptions into that same form.
 */
using System;
using System.Linq;
using Shell.Main.Classes;
using UxDto;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public class VerbSet : VerbBase
    {
        public VerbSet(PlatformInterface.IPlatformService platformService, string line) :
            base(platformService, line)
        {
        }

        public override string ErrorMessage { get; set; }
        public override string Output { get; set; }

        /// <summary>
        /// Only an unknown noun, a missing noun, a failing setter or an exception gives false. Noun
        /// matching is case-sensitive, so "set Function x" reaches the default branch.
        /// </summary>
        public override bool Execute()
        {
            bool bret = true;

            try
            {
                // Splitting on single spaces turns doubled spaces into empty words, so "set
                // function" puts an empty string in syntax[1] and reports an unexpected noun.
                string[] syntax = m_line.Split(' ');
                if (syntax.Length > 1)
                {
                    switch (syntax[1])
                    {
                        case "system":
                            break;
                        case "function":
                            bret = SetFunction();
                            break;
                        case "link":
                            break;
                        case "variable":
                            bret = SetVariable();
                            break;
                        case "logic":
                        case "condition":
                            break;
                        case "end":
                            break;
                        case "loop":
                            break;
                        case "drawing":
                            break;
                        case "mql":
                            break;
                        case "message":
                            bret = SetMessage();
                            break;
                        default:
                            ErrorMessage = "Error: unexpected noun:" + syntax[1];
                            bret = false;
                            break;
                    }
                }
                else
                {
                    ErrorMessage = "Error: missing argument after " + syntax[0];
                    bret = false;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                bret = false;
            }

            return bret;
        }


        /// <summary>
        /// Parses "set function NAME : p1=v1 p2=v2", looking the function up under the selected
        /// system's name. Each pair is applied and saved on its own, and the function is read again
        /// after every save, so the next pair works on stored state. A bad pair sets ErrorMessage
        /// and false but the loop goes on, so ErrorMessage holds the last failure. With no colon
        /// the name is only checked and true is returned.
        /// </summary>
        public bool SetFunction()
        {
            bool bret = true;

            try
            {
                string[] sline = m_line.Split(' ');
                if (sline.Count() > 2)

                {
                    // For "set function calc: a=1" the third word is "calc:", IndexOf gives 4, and
                    // the name becomes "calc". A leading colon (i == 0) leaves the word as it is.
                    string nsyntax = sline[2].Trim();
                    int i = nsyntax.IndexOf(':');
                    if (i > 0)
                        nsyntax = nsyntax.Substring(0, i).Trim();
                    uxDtoFunction function = m_platformService.GetFunctionByName(nsyntax, Globals.Active.SelectedSystem.Name);

                    if (function == null)
                    {
                        ErrorMessage = "Error:function not found " + nsyntax + "\nUsage: SET FUNCTION {function name} : {parm_name}={parm_value} ...";
                        return (false);
                    }
                    // Only the text between the first and second colon is used; anything after a
                    // second colon is dropped.
                    string[] svalues = m_line.Split(':');
                    //name={value}
                    if (svalues.Length > 1)
                    {
                        // Pairs cannot contain spaces. "a = 1" splits into three words, and each
                        // one fails the two-part check below.
                        string[] values = svalues[1].Trim().Split(' ');
                        foreach (String value in values)
                        {
                            // A value that itself contains '=' splits into more than two parts and
                            // is rejected.
                            string[] nvp = value.Split('=');
                            if (nvp.Count() != 2)
                            {
                                ErrorMessage = "Error: missing arguments after " + value + "\nUsage: SET FUNCTION {function name} : {parm_name}={parm_value} ...";
                                bret = false;
                            }
                            else
                            {
                                // Parameter names are matched exactly and case-sensitively against
                                // the trimmed left side, and the first match wins.
                                uxDtoVariable parameter = function.Parameters.Where(p => p.Name == nvp[0].Trim()).FirstOrDefault();
                                if (parameter != null)
                                {
                                    parameter.Value = nvp[1].Trim();
                                    // Saving after each parameter keeps earlier pairs stored even
                                    // when a later pair fails or throws.
                                    m_platformService.SaveToDatabase(function);
                                    function = m_platformService.GetFunctionByName(nsyntax, Globals.Active.SelectedSystem.Name);
                                }
                                else
                                {
                                    ErrorMessage = "Error:function parameter not found " + nvp[0] + "\nUsage: SET FUNCTION {function name} : {parm_name}={parm_value} ...";
                                    bret = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    ErrorMessage = "Error: missing arguments after " + m_line + "\nUsage: SET FUNCTION {function name} : {parm_name}={parm_value} ...";
                    return (false);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                bret = false;
            }

            return bret;
        }

        /// <summary>
        /// Needs at least three space-separated words; fewer fall through and return true without
        /// doing anything.
        /// </summary>
        public bool SetVariable()
        {
            // The variable is looked up with an empty second argument, not the selected system
            // name. All pairs change the one loaded object, which is saved once after the loop, so
            // valid pairs are stored even when another pair was rejected.
            bool bret = true;

            try
            {
                string[] sline = m_line.Split(' ');
                if (sline.Count() > 2)

                {
                    string nsyntax = sline[2].Trim();
                    int i = nsyntax.IndexOf(':');
                    if (i > 0)
                        nsyntax = nsyntax.Substring(0, i).Trim();
                    uxDtoVariable
                        variable = m_platformService.GetVariableByName(nsyntax, "");

                    if (variable == null)
                    {
                        // Shows the raw third word, colon included, not the trimmed name.
                        ErrorMessage = "Error:variable not found " + sline[2] + "\nUsage: SET VARIABLE {variable name} : {name}={value} ...";
                        return (false);
                    }
                    // Unlike SetFunction, a line with no colon is reported as an error here.
                    string[] svalues = m_line.Split(':');
                    //name={value}
                    if (svalues.Length > 1)
                    {
                        string[] values = svalues[1].Trim().Split(' ');
                        foreach (String value in values)
                        {
                            string[] nvp = value.Split('=');
                            if (nvp.Count() != 2)
                            {
                                ErrorMessage = "Error: missing arguments after " + value + "\nUsage: SET VARIABLE {variable name} : {name}={value} ...";
                                bret = false;
                            }
                            else
                            {
                                // Keys are lower-cased before matching, so "Value=3" and
                                // "TYPE=int" are accepted; values keep their case.
                                switch (nvp[0].Trim().ToLower())
                                {
                                    case "value":
                                        variable.Value = nvp[1].Trim();
                                        break;
                                    case "type":
                                        variable.DataType = nvp[1].Trim();
                                        break;
                                    default:
                                        ErrorMessage = "Error: unsupported name-value " + value + "\nUsage: SET VARIABLE {variable name} : {name}={value} ...";
                                        bret = false;
                                        break;
                                }
                            }
                        }
                        m_platformService.SaveToDatabase(variable);
                        variable = m_platformService.GetVariableByName(nsyntax, "");

                    }
                    else
                    {
                        ErrorMessage = "Error: missing arguments after " + m_line + "\nUsage: SET VARIABLE {variable name} : {name}={value} ...";
                        return (false);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                bret = false;
            }

            return bret;
        }

        /// <summary>
        /// Parses "set message ELEMENT : value". Only the word "value", in any case, rebuilds the
        /// element's message list. Any other text after the colon still saves the element with its
        /// messages as they were, and a line with no colon saves nothing. Both of those paths
        /// return true.
        /// </summary>
        public bool SetMessage()
        {
            bool bret = true;

            try
            {
                string[] sline = m_line.Split(' ');
                if (sline.Count() > 2)

                {
                    string nsyntax = sline[2].Trim();
                    int i = nsyntax.IndexOf(':');
                    if (i > 0)
                        nsyntax = nsyntax.Substring(0, i).Trim();
                    uxDtoElement element = m_platformService.GetElementByName(nsyntax, Globals.Active.SelectedSystem.Name);
                    if (element == null)
                    {
                        ErrorMessage = "Error:element not found " + nsyntax + "\nUsage: SET MESSAGE {element name} : { value | \"message\"}";
                        return (false);
                    }
                    string[] svalues = m_line.Split(':');
                    if (svalues.Length > 1)
                    {
                        string values = svalues[1].Trim();

                        if (values.ToLower() == "value")
                        {
                            // Clearing first means repeated runs always leave exactly two enabled
                            // messages on the element, with ids 1 and 2, both carrying the
                            // element's guid.
                            element.Messages.Clear();
                            uxDtoMessage message = new uxDtoMessage();
                            message.bEnabled = true;
                            message.Type = "this.m_cmData.CheckBoxThisValue";
                            message.ElementGuid = element.ElementGuid;
                            message.MessageId = 1;
                            element.Messages.Add(message);

                            message = new uxDtoMessage();
                            message.bEnabled = true;
                            message.Type = "this.m_cmData.CheckBoxSendMessage";
                            message.ElementGuid = element.ElementGuid;
                            message.MessageId = 2;

                            element.Messages.Add(message);
                        }
                        m_platformService.SaveToDatabase(element);
                        element = m_platformService.GetElementByName(nsyntax, "");
                    }
                }
                else
                {
                    ErrorMessage = "Error: missing arguments after " + m_line + "\nUsage: SET MESSAGE {element name} : { value | \"message\"}";
                    return (false);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                bret = false;
            }

            return bret;
        }
    }
}
