/*
 * Base for script verbs: each one keeps the platform service and its full line. The Interpreter
 * calls Execute and reads ErrorMessage when Execute returns false.
 */
using PlatformInterface;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public abstract class VerbBase
    {
        protected string m_line = "";
        protected IPlatformService m_platformService = null;

        public VerbBase(IPlatformService platformService, string line)
        {
            m_platformService = platformService;
            m_line = line;
        }

        public abstract bool Execute();

        public abstract string ErrorMessage { get; set; }

        public abstract string Output { get; set; }

        public string Line
        {
            get { return m_line; }
        }
    }
}
