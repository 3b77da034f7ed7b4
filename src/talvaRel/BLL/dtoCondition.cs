using System;
using System.Data.Entity.Validation;
using talvaRel.Model;

namespace talvaRel.BLL
{
    /// <summary>
    /// Transfer object for one part of an element's condition list. ConditionOrder places it within
    /// the list.
    /// </summary>
    [Serializable]
    public class dtoCondition : IModel<talvaRel.Model.Condition, dtoCondition>
    {
        #region "Properties"
        public string ElementGuid { get; set; } // (128) , FK to Element.ElementGuid
        public string LeftOperand { get; set; } // (128)
        public string RightOperand { get; set; } // (128)
        public string Operator { get; set; } // (128)
        public string NextOperation { get; set; } // (128)
        public int NumOpenParenthesis { get; set; } // default 0
        public int NumCloseParenthesis { get; set; } // default 0
        public int ConditionOrder { get; set; } // order of the condition elements in the where clause
        #endregion

        public talvaRel.Model.Condition Model
        {
            get
            {
                // The parenthesis counts always go out as values here, even when the stored fields
                // were null.
                return new talvaRel.Model.Condition
                {
                    ElementGuid = this.ElementGuid,
                    LeftOperand = this.LeftOperand,
                    RightOperand = this.RightOperand,
                    Operator = this.Operator,
                    NextOperation = this.NextOperation,
                    NumCloseParenthesis = this.NumCloseParenthesis,
                    NumOpenParenthesis = this.NumOpenParenthesis,
                    ConditionOrder = this.ConditionOrder,
                };
            }
        }

        /// <summary>
        /// A null parenthesis count in storage becomes 0 here.
        /// </summary>
        public dtoCondition Set(talvaRel.Model.Condition condition)
        {
            this.ElementGuid = condition.ElementGuid;
            this.LeftOperand = condition.LeftOperand;
            this.RightOperand = condition.RightOperand;
            this.Operator = condition.Operator;
            this.NextOperation = condition.NextOperation;
            this.NumCloseParenthesis = condition.NumCloseParenthesis.HasValue ? condition.NumCloseParenthesis.Value : 0;
            this.NumOpenParenthesis = condition.NumOpenParenthesis.HasValue ? condition.NumOpenParenthesis.Value : 0;
            this.ConditionOrder = condition.ConditionOrder;

            return this;
        }

        /// <summary>
        /// Two conditions are equal when their fields are; ElementGuid is never compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;

            if (Object.ReferenceEquals(this, obj)) return true;

            dtoCondition p = obj as dtoCondition; // safe because of the GetType check

            if (this.LeftOperand != p.LeftOperand) return false;
            if (this.RightOperand != p.RightOperand) return false;
            if (this.Operator != p.Operator) return false;
            if (this.NextOperation != p.NextOperation) return false;
            if (this.NumCloseParenthesis != p.NumCloseParenthesis) return false;
            if (this.NumOpenParenthesis != p.NumOpenParenthesis) return false;
            if (this.ConditionOrder != p.ConditionOrder) return false;
            return true;
        }

        /// <summary>
        /// This overload uses the same value comparison as Equals(object).
        /// </summary>
        public bool Equals(dtoCondition p) { return this.Equals((object)p); }

        /// <summary>
        /// Built from compared fields, so equal conditions give equal hashes.
        /// </summary>
        public override int GetHashCode() { return unchecked((LeftOperand ?? "").GetHashCode() * 31 + ConditionOrder); }

        /// <summary>
        /// object.Equals handles nulls and then calls the override, so == is the same value
        /// comparison for non-null operands.
        /// </summary>
        public static bool operator ==(dtoCondition a, dtoCondition b) { return object.Equals(a, b); }

        public static bool operator !=(dtoCondition a, dtoCondition b) { return !object.Equals(a, b); }
    }
}
