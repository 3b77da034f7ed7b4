/*
 * Entity row for the IdfTables set of dalsafenConfiguration. All columns are strings except the
 * required DisplayOrder.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class IdfTable
    {
        public string Platform { get; set; }
        public string CiName { get; set; }
        public string ValueType { get; set; }
        public string DataName { get; set; }
        public string DataType { get; set; }
        public string DataValue { get; set; }
        public int DisplayOrder { get; set; }
    }
}
