/*
 * Entity row for the Translations set of dalsafenLanguage. Every column is a string.
 */
namespace talvaRel.Model
{
    public partial class Translation
    {
        public string OriginalText { get; set; }
        public string TranslatedText { get; set; }
        public string ContextNotes { get; set; }
        public string Culture { get; set; }
    }
}
