/*
 * Shared tokens for the ITL line format: fields joined by the ':' separator, BEGIN and TERMINATE
 * prefixes around each element, and named markers for parentheses, brackets, returns and rows.
 * cItlEngine writes lines with these tokens, and ItlData splits them on CSEP.
 */
namespace talvaRel.BLL.Engines
{
    //----------------------------------------------------------------------
    public static class ITL_DEFS
    {
        //----------------------------------------------------------------------
        public static char CSEP     = ':';
        /// <summary>
        /// Derived from CSEP so the string and char forms of the separator always match.
        /// </summary>
        public static string SEP    = CSEP.ToString();

        public static string START  = "START";
        public static string END    = "END";

        public static string SPACE  = " ";

        public static string OPENP  = "OPENP";
        public static string CLOSEP = "CLOSEP";
        public static string OPENB  = "OPENB";
        public static string CLOSEB = "CLOSEB";

        public static string RETURN = "RETURN";

        public static string TRUE   = "True";
        public static string FALSE  = "False";

        public static string ELSE   = "ELSE";

        public static string ROW    = "ROW";
        public static string LINK   = "LINK";

        public static string NONAME = "NONAME";

        public static string NL = "\n";
        public static string BEGIN = "BEGIN";
        public static string TERMINATE = "TERMINATE";

        public static string INDENT = "      ";
    }
}
