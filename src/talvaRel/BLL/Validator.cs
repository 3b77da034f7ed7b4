/*
 * Checks a proposed name typed into a form control and returns an error message, or an empty
 * string when the name is acceptable. Validate calls Reload first, so each check compares against
 * the reserved words and element names as currently stored.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talvaRel.Model;

#endregion

namespace talvaRel.BLL
{
    public static class Validator
    {
        private static List<string> _reservedWords = new List<string>();
        private static List<string> _elementNames = new List<string>();

        /// <summary>
        /// Replaces both lists wholesale. Element names come only from the selected system when one
        /// is set, otherwise from all systems, with duplicates removed. Always returns true.
        /// </summary>
        public static bool Reload()
        {
            using (var dal = new ConfigDAL<ReservedWord>())
            {
                _reservedWords = dal.Table.Select(r => r.Value).ToList();
            }
            using (var dal = new PlatformDAL<Model.Element>())
            {
                if (Globals.Active.SelectedSystem != null)
                    _elementNames =
                        dal.Table.Where(e => e.SystemGuid == Globals.Active.SelectedSystem.SystemGuid).Select(e => e.Name)
                            .Distinct().ToList();
                else
                    _elementNames = dal.Table.Select(e => e.Name).Distinct().ToList();
            }
            return true;
        }

        /// <summary>
        /// Blank text fails for any control, but the other checks apply only to a TextBox. The
        /// first-character test uses the untrimmed text, so " abc" gives the letter message, while
        /// "ab c" passes it and gets the spaces message. Name matches are exact and case-sensitive.
        /// </summary>
        public static string Validate(Control control, string text)
        {
            Reload();
            var result = "";
            // Only exceptions inside this block are logged and swallowed, leaving result as it
            // was. Exceptions from Reload reach the caller.
            try
            {
                if (text.Trim().Length > 0)
                {
                    if (control is TextBox)
                    {
                        if (!(char.IsLetter(text[0]) || text[0] == '_'))
                        {
                            result = _T("Must begin with a letter");
                        }
                        else if (text.Trim().Contains(' '))
                        {
                            result = _T("No spaces allowed");
                        }
                        else if (_reservedWords.Contains(text.Trim()) || _elementNames.Contains(text.Trim()))
                            result = _T("Name not available");
                    }
                }
                else
                {
                    result = _T("Can not be empty or blank");
                }
            }
            catch (System.Exception e)
            {
                Globals.Message.Log(e);
            }
            return result;
        }

        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }
    }
}
