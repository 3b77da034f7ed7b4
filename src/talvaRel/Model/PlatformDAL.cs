/*
 * Data access for the element tables, choosing its connection by Globals.Debug.UseGoldenDatabase.
 * Only the golden name carries the name= prefix, which makes EF require a matching config entry.
 */
namespace talvaRel.Model
{
    public class PlatformDAL<DataType> : BaseDAL<dalsafenPlatform, DataType> where DataType : class, new()
    {
        #region Constructor
        public PlatformDAL ()
        {
            if ( Globals.Debug.UseGoldenDatabase == false)
                _context = new dalsafenPlatform( "dalsafenPlatform" );
            else
                _context = new dalsafenPlatform( "name=dalsafenPlatformGolden" );
        }
        #endregion


    }
}
