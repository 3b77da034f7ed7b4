/*
 * Child row of an Element, linked through ElementGuid. ConditionOrder is required while the
 * parenthesis counts are nullable, and Condition.Set copies all of them from a dto.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Condition
    {
        public string ElementGuid { get; set; }
        public string LeftOperand { get; set; }
        public string RightOperand { get; set; }
        public string Operator { get; set; }
        public string NextOperation { get; set; }
        public Nullable<int> NumOpenParenthesis { get; set; }
        public Nullable<int> NumCloseParenthesis { get; set; }
        public int ConditionOrder { get; set; }
        public virtual Element Element { get; set; }
    }
}
