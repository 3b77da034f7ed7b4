/*
 * Carries a user option between the entity model and the business layer. Set copies the entity's
 * fields and returns this, and Model builds a new UserOption on every read. EnumList is used by
 * neither, so it stays null unless code elsewhere fills it.
 */
using System.Collections.Generic;
using talvaRel.Model;


namespace talvaRel.BLL
{
    public class dtoOption
    {
        public dtoOption() { }
        public string Category { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string DataType { get; set; }
        public string Value { get; set; }
        public string EnumType { get; set; }
        public string Icon { get; set; }
        public int DisplayOrder { get; set; }
        public string Lang { get; set; }
        public string ToolTip { get; set; }
        public string DefaultValue { get; set; }
        /// <summary>
        /// Set does not fill this list and Model does not copy it, so it is lost when converting to
        /// and from the entity.
        /// </summary>
        public List<string> EnumList { get; set; }

        public dtoOption Set(talvaRel.Model.UserOption option)
        {
            this.Name = option.Name;
            this.DisplayName = option.DisplayName;
            this.Category = option.Category;
            this.DataType = option.DataType;
            this.Value = option.Value;
            this.EnumType = option.EnumType;
            this.Icon = option.Icon;
            // Requires the entity's DisplayOrder to have a value: Nullable.Value throws
            // InvalidOperationException when it is null.
            this.DisplayOrder = option.DisplayOrder.Value;
            this.Lang = option.Lang;
            this.ToolTip = option.ToolTip;
            this.DefaultValue = option.DefaultValue;
            return this;
        }

        /// <summary>
        /// Each read gives a new entity without EnumList.
        /// </summary>
        public talvaRel.Model.UserOption Model
        {
            get
            {
                return new talvaRel.Model.UserOption
                {
                    Name=this.Name,
                    DisplayName = this.DisplayName,
                    Category = this.Category,
                    DataType=this.DataType,
                    Value=this.Value,
                    EnumType=this.EnumType,
                    Icon=this.Icon,
                    DisplayOrder=this.DisplayOrder,
                    Lang=this.Lang,
                    ToolTip=this.ToolTip,
                    DefaultValue=this.DefaultValue
                };
            }
        }
    }

}
