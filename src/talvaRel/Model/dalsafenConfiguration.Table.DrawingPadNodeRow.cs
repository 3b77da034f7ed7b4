/*
 * Entity row for the DrawingPadNodeRows set of dalsafenConfiguration, with required integer RowId
 * and RowNumber.
 */
namespace talvaRel.Model
{
    public partial class DrawingPadNodeRow
    {
        public int RowId { get; set; }
        public int RowNumber { get; set; }
        public string InText { get; set; }
        public string OutText { get; set; }
        public string Lang { get; set; }
        public string InternalName { get; set; }
    }
}
