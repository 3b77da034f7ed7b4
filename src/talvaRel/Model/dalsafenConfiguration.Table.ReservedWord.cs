/*
 * Entity row for the ReservedWords set of dalsafenConfiguration, holding a Platform and Value
 * pair.
 */
namespace talvaRel.Model
{
    public partial class ReservedWord
    {
        public string Platform { get; set; }
        public string Value { get; set; }
    }
}
