/*
 * Data access for the configuration tables. The constructor sets the context BaseDAL requires,
 * choosing the golden or the regular named connection string by Globals.Debug.UseGoldenDatabase.
 */
namespace talvaRel.Model
{
    public class ConfigDAL<DataType> : BaseDAL<dalsafenConfiguration, DataType> where DataType : class, new()
    {
        #region Constructor

        public ConfigDAL ()
        {
            if ( Globals.Debug.UseGoldenDatabase == false)
                _context = new dalsafenConfiguration( "name=dalsafenConfiguration" );
            else
                _context = new dalsafenConfiguration( "name=dalsafenConfigurationGolden" );
        }


        #endregion

    }

}
