/*
 * Data access for the translation context, choosing its connection by
 * Globals.Debug.UseGoldenDatabase. Without a name= prefix, EF uses a config connection string of
 * that name if one exists, and otherwise a database by that name.
 */
namespace talvaRel.Model
{
    public class LanguageDAL<DataType> : BaseDAL<dalsafenLanguage, DataType> where DataType : class, new()
    {
        #region Constructor

        public LanguageDAL ()
        {
            if ( Globals.Debug.UseGoldenDatabase == false)
                _context = new dalsafenLanguage( "dalsafenLanguage" );
            else
                _context = new dalsafenLanguage( "dalsafenLanguageGolden" );
        }
        #endregion

    }
}
