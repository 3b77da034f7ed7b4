/*
 * Translates UI strings through a cache of one hashtable per language, keyed by original text,
 * that BuildLanguageTables fills from the configuration and language databases. _T returns the
 * input unchanged whenever the culture or the text has no entry.
 */
using System;
using System.Linq;
using System.Collections;

namespace Globals
{
    public static class TreeviewMenuNames
    {
        /// <summary>
        /// These strings are translated once when the class initializes, so they reflect only the
        /// tables loaded by then.
        /// </summary>
        public static string FunctionMenu = Text._T("System Functions");
        public static string VariableMenu = Text._T("System Variables");
        public static string LogicMenu = Text._T("System Logics");
    }

    public static class Text
    {
        public static string TargetLanguage = "MT4";
        /// <summary>
        /// Static initializers run in order, so TargetLanguage is already set here; for example
        /// this ends with "for MT4".
        /// </summary>
        public static string ProductAndFolderName = "Visual Trader Studio EA Builder for " + TargetLanguage;

        private static Hashtable _languageTable = new Hashtable();

        public static string _T(string text)
        {
            string _text = text;
            try
            {
                // A culture with no table makes the cast yield null, and a missing key makes
                // ToString fail; either exception lands in the catch, which returns the input.
                _text = (_languageTable[Active.Culture] as Hashtable)[text].ToString();
            }
            catch
            {
                _text = text;
            }
            return _text;
        }

        public static string _T(string text, string culture)
        {
            string _text = text;
            try
            {
                _text = (_languageTable[culture] as Hashtable)[text].ToString();
            }
            catch
            {
                _text = text;
            }
            return _text;
        }

        /// <summary>
        /// Pairs each translation with the original text stored on the same row. A language is
        /// used only when it holds as many entries as English.
        /// </summary>
        public static void BuildLanguageTables()
        {
            try
            {
                // ricerca tutti i linguaggi (eccetto english) e cache in memoria
                System.Collections.Generic.List<string> langList = null;
                // English ("en") is left out, since untranslated text is already English.
                using (talvaRel.Model.ConfigDAL<talvaRel.Model.Language> dal = new talvaRel.Model.ConfigDAL<talvaRel.Model.Language>())
                    langList = dal.Table.Where(i => i.Lang != "en").OrderBy(i => i.DisplayOrder).Select(i => i.Lang).ToList();

                // ricerca tutte le traduzioni inglese
                using (talvaRel.Model.LanguageDAL<talvaRel.Model.Translation> dal = new talvaRel.Model.LanguageDAL<talvaRel.Model.Translation>())
                {
                    System.Collections.Generic.List<string> englishOriginalList = dal.Table.Where(i => i.Culture == "en").OrderBy(i => i.OriginalText).Select(i => i.OriginalText).ToList();

                    // itera per ogni linguaggio
                    foreach (string lang in langList)
                    {
                        // ricerca le traduzioni per quel linguaggio
                        var translatedList = dal.Table.Where(i => i.Culture == lang).OrderBy(i => i.OriginalText).Select(i => new { i.OriginalText, i.TranslatedText }).ToList();
                        // The English list serves only as the count to compare against; the pairs
                        // come from the language's own rows.
                        if (englishOriginalList.Count != translatedList.Count)
                            Message.Log("Translate table error, size mismatch:" + lang);
                        else
                        {
                            // inserisce le coppie chiave e traduzione in una hashtable
                            Hashtable hashtable = new Hashtable();
                            for (int i = 0; i < englishOriginalList.Count; i++)
                                hashtable.Add(translatedList[i].OriginalText, translatedList[i].TranslatedText);

                            // cache la hashtable
                            _languageTable.Add(lang, hashtable);
                        }
                    }
                }
            }
            catch (Exception ex) { Message.Log(ex); }
        }
    }
}
