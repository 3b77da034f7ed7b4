/*
 * Entity row for the DrawingPadNodes set of dalsafenConfiguration. NodeId is required, while
 * RowId, Width, Rounded and HeightOverride are nullable.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class DrawingPadNode
    {
        public int NodeId { get; set; }
        public Nullable<int> RowId { get; set; }
        public string Color { get; set; }
        public Nullable<float> Width { get; set; }
        public Nullable<int> Rounded { get; set; }
        public string ElementType { get; set; }
        public Nullable<float> HeightOverride { get; set; }
        public string ImageName { get; set; }
    }
}
