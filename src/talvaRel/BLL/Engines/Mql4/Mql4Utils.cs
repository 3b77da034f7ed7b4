using System;
using System.Linq;
using System.Collections.Generic;

namespace talvaRel.BLL.Engines.Mql4
{
    /// <summary>
    /// The name lists are static, so names stay reserved for the whole process, across every system
    /// that gets generated.
    /// </summary>
    public static class Mql4Utils
    {
        private static List<string> _nextNames = new List<string>();
        private static List<Tuple<string, string>> _globalNames = new List<Tuple<string, string>>();

        /// <summary>
        /// Returns a numbered name like basename1
        /// </summary>
        /// <param name="basename"></param>
        /// <returns></returns>
        public static string GetNextName(string basename)
        {
            // The loop steps past names that already exist, and the name it returns is added, so a
            // later call with the same basename gets the next free number.
            int i = 0;
            while (_nextNames.Contains(basename + (++i).ToString()))
            {
                _nextNames.Add(basename + i.ToString());
            }
            _nextNames.Add(basename + i.ToString());
            return basename + i.ToString();
        }

        /// <summary>
        /// The same basename always maps to the same name, for example "chartComment" followed by
        /// the first 6 characters of a new guid, chosen on the first call.
        /// </summary>
        public static string GetGlobalName(string basename)
        {
            Tuple<string, string> item = _globalNames.Where(i => i.Item1.ToString() == basename).FirstOrDefault();

            if (item != null) return item.Item2.ToString();

            string name = basename + Guid.NewGuid().ToString().Substring(0, 6);

            _globalNames.Add(new Tuple<string, string>(basename, name));

            return name;
        }

        /// <summary>
        /// Any type starting with "int" or "bool" is reduced, so "integer" becomes "int"; other
        /// types are returned unchanged and untrimmed.
        /// </summary>
        public static string GetMql4DataType(string type)
        {
            var t = type.ToLower().Trim();
            if (t.StartsWith("int")) return "int";
            if (t.StartsWith("bool")) return "bool";

            return type;
        }
    }
}
