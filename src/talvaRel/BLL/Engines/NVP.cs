/*
 * Keeps a name and a value in a System.Web.UI.Pair and reads them back as strings. Name and Value
 * call ToString on the stored objects, so the constructor accepts a null name or value, but
 * reading it back throws NullReferenceException.
 */
using System.Web.UI;

namespace talvaRel.BLL.Engines
{
    public class NVP
    {
        //----------------------------------------------------------------------
        Pair m_pair;

        //----------------------------------------------------------------------
        public NVP(string name, string value)
        {
            m_pair = new Pair(name, value);
        }
        //----------------------------------------------------------------------
        public string Name
        {
            get { return m_pair.First.ToString(); }
        }
        //----------------------------------------------------------------------
        public string Value
        {
            get { return m_pair.Second.ToString(); }
        }
        //----------------------------------------------------------------------
    }
}
