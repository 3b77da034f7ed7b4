/*
 * Holds one XML element's GUID, value and name; cItlEngine keeps these in a Hashtable keyed by
 * GUID while reading the XML. Name is not set by the constructor and stays empty until assigned.
 */
using System;

namespace talvaRel.BLL.Engines
{
    class ElementItl
    {
        //----------------------------------------------------------------------
        public string Name = string.Empty;
        public string Guid = string.Empty;
        public string Value = string.Empty;

        //----------------------------------------------------------------------
        public ElementItl(string guid, string value)
        {
            Guid = guid;
            Value = value;
        }

        //----------------------------------------------------------------------
    }
}
