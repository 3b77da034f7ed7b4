/*
 * Holds one user option as a plain set of text and ordering fields. Set fills it from a dtoOption.
 */
using talvaRel.BLL;

namespace talvaRel.Model
{
    public class UserOption
    {
        /// <summary>
        /// Copies eleven fields and returns this for chaining. Platform is not among them and keeps
        /// its current value.
        /// </summary>
        public UserOption Set(dtoOption option)
        {
            Name = (option.Name);
            DisplayName = (option.DisplayName);
            Category = (option.Category);
            DataType = (option.DataType);
            Value = (option.Value);
            EnumType = (option.EnumType);
            Icon = (option.Icon);
            DisplayOrder = (option.DisplayOrder);
            Lang = (option.Lang);
            ToolTip = (option.ToolTip);
            DefaultValue = (option.DefaultValue);
            return this;
        }

        #region Properties
        // Editable properties
        public string Category { get; set; }
        public string Name { get; set; }
        public string DataType { get; set; }
        public string Value { get; set; }
        public string EnumType { get; set; }
        public string Icon { get; set; }
        public int? DisplayOrder { get; set; }
        public string Lang { get; set; }
        public string ToolTip { get; set; }
        public string DefaultValue { get; set; }
        public string DisplayName { get; set; }
        public string Platform { get; set; }

        #endregion
        #region Constructors
        public UserOption()
        {
        }
        #endregion
    }
}
