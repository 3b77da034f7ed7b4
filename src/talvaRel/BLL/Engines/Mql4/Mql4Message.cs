/*
 * Generates the MQL4 text for an element's user messages: it builds a message string, then writes
 * it to the journal, an alert, a sound, the chart comment or a push notification. MqlPre returns
 * that text for end, branch and logic elements, which return or open a block. MqlPost returns it
 * for start, variable, system and function types, and other types get neither. Every variable the
 * text uses is registered in Dependencies. Each read of MqlPre or MqlPost generates afresh, so
 * Dependencies should be read after them, and a repeated read adds new variables under new names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using talvaRel;

namespace talvaRel.BLL.Engines.Mql4
{
    public class Mql4Message
    {
        private dtoElement m_element = null;
        private List<Mql4Base> m_dependencies = new List<Mql4Base>();

        public Mql4Message(dtoElement element)
        {
            m_element = element;
        }

        public string MqlPre
        {
            get { return GetMqlPre(); }
        }

        public string MqlPost
        {
            get { return GetMqlPost(); }
        }

        public List<Mql4Base> Dependencies
        {
            get { return m_dependencies; }
        }

        private string GetMqlPre()
        {
            // user messages normally go after the element code. 
            // this method returns code that should go before the element code
            string mql = "";

            switch (m_element.Type)
            {
                case "end":
                case "branch":
                case "logic":
                    // these elements return or open a block, so their messages are written before them
                    mql = GetMql();
                    break;
                default :
                    // written after the element code
                    break;
            }

            return mql;
        }

        private string GetMqlPost()
        {
            string mql = "";

            switch (m_element.Type)
            {
                case "end":
                    // do nothing - gets written above
                    break;
                case "branch":
                    // do nothing - gets written above
                    break;
                case "logic":
                    // do nothing - gets written above
                    break;
                case "start":
                case "variable":
                case "system":
                case "function":
                case "function-drawing":
                case "function-mql":
                case "function-platform":
                case "function-icustom":
                    mql = GetMql();
                    break;
                default:
                    break;
            }

            return mql;
        }

        /// <summary>
        /// Emits nothing unless messages exist and the send-message entry is present and enabled; a
        /// missing entry reads as false. Otherwise it declares the message string and adds one
        /// piece per enabled message, in list order. Example: an int variable Buy with data
        /// "Price", text "hit", and this-value and journal enabled gives "string Buy_msg1 = \"Price
        /// hit\";", a StringConcatenate adding "Value of Buy:" and Buy, a Print of that value, and
        /// "Print(Buy_msg1);".
        /// </summary>
        private string GetMql()
        {
            string mql = "";

            // no messages
            if (m_element.Messages == null || m_element.Messages.Count == 0)
                return mql;

            // send message is false  return
            if (!m_element.Messages.Where(m => m.Type == "this.m_cmData.CheckBoxSendMessage")
                .Select(m => m.bEnabled).FirstOrDefault())
                return mql;

            // for a message we always create a global variable
            // because on the client we may not know the scope of the element function
            // and a protected/private valriable may not compile on the client
            string msgVarName = GetVariableName(m_element.Name + "_msg");
            // Registers the shared chartComment global as a dependency. The returned name is not
            // used in this text, and GetGlobalName gives one name per base name.
            GetVariableName("chartComment", true);

            mql += "string " + msgVarName + " = " + GetMessageData() + ";\n";

            foreach (dtoMessage message in m_element.Messages
                .Where(m => m.bEnabled).ToList())
            {
                switch (message.Type)
                {
                    case "this.m_cmData.CheckBoxThisValue":
                        string thisValue = GetMessageElementValue();

                        mql += msgVarName + " = StringConcatenate(" + msgVarName + "," + thisValue + ");\n";

                        // this line is for log testing
                        mql += "Print(" + thisValue + ");\n";

                        break;
                    case "this.m_cmData.CheckBoxLastError":
                        string lastError = "\"LastError: \",ErrorDescription(GetLastError())";

                        mql += msgVarName + " = StringConcatenate(" + msgVarName + "," + lastError + ");\n";

                        // this line is for testing
                        mql += "Print(" + lastError + ");\n";

                        break;
                    case "this.m_cmOutput.CheckBoxJournal":
                        mql += "Print(" + msgVarName + ");\n";
                        break;
                    case "this.m_cmOutput.CheckBoxAlert":
                        mql += "Alert(" + msgVarName + ");\n";
                        break;
                    case "this.m_cmOutput.CheckBoxSound":
                        string soundFile = m_element.Messages.Where(m => m.Type == "this.m_cmOutput.m_cbSoundFile")
                            .Select(m => m.MessageData).FirstOrDefault().Trim();

                        // An empty sound file name writes no PlaySound line.
                        if(soundFile != string.Empty)
                            mql += "PlaySound(\"" + soundFile + "\");\n";

                        break;
                    case "this.m_cmOutput.RadioAdd":
                        mql += "AddComment(" + msgVarName + ", false);\n";
                        break;
                    case "this.m_cmOutput.RadioClear":
                        mql += "AddComment(" + msgVarName + ", true);\n";
                        break;
                    case "this.m_cmOutput.CheckBoxNotify":
                        string notificationCount = m_element.Messages.Where(m => m.Type == "this.m_cmOutput.SendCountNotification")
                            .Select(m => m.MessageData).FirstOrDefault().Trim();

                        // The counter is a per-element integer variable, and the limit is the text
                        // of the SendCountNotification entry. Each send adds one to the counter,
                        // and sending stops once the counter reaches the limit.
                        string notificationCountVarName = GetVariableName(m_element.Name + "_si_notify_count", false, "integer");

                        mql += "if( " + notificationCountVarName + " < " + notificationCount + ")\n{\n";
                        mql += "SendNotification(" + msgVarName + ");\n";
                        mql += notificationCountVarName + "++;\n}\n";

                        break;
                }
            }

            return mql;
        }

        /// <summary>
        /// Every name produced here is registered as a global variable dependency of dataType,
        /// a string unless the caller says otherwise.
        /// </summary>
        private string GetVariableName(string basename, bool global = false, string dataType = "string")
        {
            // Non-global names are numbered per base name, such as Buy_msg1 and then Buy_msg2.
            // Global names reuse one name per base name, which carries a short random suffix.
            string varname = "";

            if (global)
                varname = Mql4Utils.GetGlobalName(basename);
            else
                varname = Mql4Utils.GetNextName(basename);

            Mql4Variable variable = new Mql4Variable(new dtoVariable
            {
                Name = varname,
                DataType = dataType,
                Type = "variable",
                ElementGuid = Guid.NewGuid().ToString(), // not null elemnt guid
                VarType = "global"
            });

            m_dependencies.Add(variable);

            return varname;
        }

        /// <summary>
        /// Joins the data text and the message text with one space, or uses whichever one is
        /// present. It quotes the result, so with neither it returns an empty MQL string literal.
        /// </summary>
        private string GetMessageData()
        {
            string messageData = "";

            dtoMessage message = m_element.Messages
                .Where(m => m.Type == "this.m_cmData.TextBoxData")
                .FirstOrDefault();

            string myMessageData = "";

            if ((message != null) && (!string.IsNullOrWhiteSpace(message.MessageData)))
                myMessageData = message.MessageData.Trim();

            message = m_element.Messages
                .Where(m => m.Type == "this.m_cmData.TextBoxMessage")
                .FirstOrDefault();

            string myText = "";

            if ((message != null) && (!string.IsNullOrWhiteSpace(message.MessageString)))
                myText = message.MessageString.Trim();

            if (myMessageData.Length > 0 && myText.Length > 0)
                messageData = myMessageData + " " + myText;
            else
            {
                if (myMessageData.Length > 0)
                    messageData = myMessageData;
                if (myText.Length > 0)
                    messageData = myText;
            }

            return "\"" + messageData + "\"";
        }

        /// <summary>
        /// Builds two StringConcatenate arguments: a label and the element's value. Variables use
        /// their own name and data type; functions use their name with a leading underscore and
        /// their return type. double values print with 6 decimals through DoubleToStr and datetime
        /// values through TimeToStr, other types pass unchanged, and other elements give an empty
        /// name.
        /// </summary>
        private string GetMessageElementValue()
        {
            string dataType = "";
            string valueName = "";

            dtoVariable variable = m_element as dtoVariable;

            if (variable != null)
            {
                dataType = variable.DataType;
                valueName = variable.Name;
            }

            dtoFunction function = m_element as dtoFunction;

            if (function != null)
            {
                dataType = function.ReturnType;
                valueName = "_" + function.Name;
            }

            string convertedValueName = valueName;

            if (dataType == "double")
                convertedValueName = "DoubleToStr(" + valueName + ", 6)";
            else if (dataType == "datetime")
                convertedValueName = "TimeToStr(" + valueName + ")";

            return "\"Value of " + valueName + ":\"," + convertedValueName;
        }
    }
}
