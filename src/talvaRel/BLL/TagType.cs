/*
 * Serializable holder of a name, value and source string keyed by an element guid, with no
 * behavior of its own.
 */
using System;
using System.Web.Script.Serialization;
using System.Runtime.CompilerServices;
using talvaRel.Model;

namespace talvaRel.BLL
{
    [Serializable]
    public class TagType
    {
        public string ElementGuid { set; get; } 
        public string Name { set; get; }
        public string Value { set; get; }
        public string Source { set; get; } 
    }
}
