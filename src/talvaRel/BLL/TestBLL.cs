/*
 * Converts between Model entity classes and serializable transfer objects for messages, name/value
 * pairs, offsets, tags and variables, and gives each transfer object value equality. Each dto has
 * a Model getter that builds a new entity from its fields. Each also has a Set method that copies
 * an entity's fields in and returns the same instance, so construction and loading chain in one
 * expression. Boolean flags pass through Utils.Convert in both directions, and the outbound result
 * is cast to int?. dtoVariable extends dtoElement: it builds its child collections, Offset and Tag
 * through their own dto Model getters, and adds a deep Clone done by binary serialization.
 */
using System;
using talvaRel.Model;
using System.Linq;

namespace talvaRel.BLL
{
    /// <summary>
    /// The Serializable attribute lets BinaryFormatter copy instances, which Clone below relies on
    /// for any dto reachable from the serialized object.
    /// </summary>
    [Serializable]
    public class dtoMessage : IModel<Model.Message, dtoMessage>
    {
        #region Model Members

        public string ElementGuid { get; set; }
        public string MessageString { get; set; }
        public string MessageData { get; set; }
        public string SoundFile { get; set; }
        public bool bEnabled { get; set; }
        public string Type { get; set; }
        public bool bLastError { get; set; }
        public bool bThisValue { get; set; }
        public int MessageId { get; set; }

        #endregion Model Members

        #region Model

        /// <summary>
        /// Every read builds a separate Model.Message, so edits to the returned entity do not flow
        /// back into this dto.
        /// </summary>
        public Model.Message Model
        {
            get
            {
                return new Model.Message()
                {
                    ElementGuid = this.ElementGuid,
                    MessageString = this.MessageString,
                    MessageData = this.MessageData,
                    SoundFile = this.SoundFile,
                    bEnabled = (int?)Utils.Convert(this.bEnabled),
                    Type = this.Type,
                    bLastError = (int?)Utils.Convert(this.bLastError),
                    bThisValue = (int?)Utils.Convert(this.bThisValue),
                    MessageId = this.MessageId
                };
            }
        }

        /// <summary>
        /// Overwrites all nine fields, including ElementGuid, and returns this, so new
        /// dtoMessage().Set(m) yields a filled dto in one expression.
        /// </summary>
        public dtoMessage Set(Model.Message message)
        {
            ElementGuid = message.ElementGuid;
            MessageString = message.MessageString;
            MessageData = message.MessageData;
            SoundFile = message.SoundFile;
            bEnabled = Utils.Convert(message.bEnabled);
            Type = message.Type;
            bLastError = Utils.Convert(message.bLastError);
            bThisValue = Utils.Convert(message.bThisValue);
            MessageId = message.MessageId;
            return this;
        }

        #endregion Model

        #region Equality

        /// <summary>
        /// Compares every field except ElementGuid, so two messages that are otherwise identical
        /// but hold different ElementGuid values are equal. An object of any other runtime type,
        /// including a subclass, fails the GetType check before the cast, so p is never null past
        /// that line.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;
            dtoMessage p = obj as dtoMessage;
            if (this.MessageString != p.MessageString) return false;
            if (this.MessageData != p.MessageData) return false;
            if (this.SoundFile != p.SoundFile) return false;
            if (!this.bEnabled.Equals(p.bEnabled)) return false;
            if (this.Type != p.Type) return false;
            if (!this.bLastError.Equals(p.bLastError)) return false;
            if (!this.bThisValue.Equals(p.bThisValue)) return false;
            if (!this.MessageId.Equals(p.MessageId)) return false;
            return true;
        }

        /// <summary>
        /// The typed overload routes through the object overload so both apply one rule.
        /// </summary>
        public bool Equals(dtoMessage p)
        {
            return this.Equals((object)p);
        }

        public override int GetHashCode()
        {
            // Hashes only MessageString and MessageId, and Equals compares both, so equal messages
            // always hash alike. A null MessageString is hashed as an empty string. The unchecked
            // block lets the multiply and add wrap on overflow instead of throwing in a checked
            // build.
            return unchecked((MessageString ?? "").GetHashCode() * 31 + MessageId);
        }

        /// <summary>
        /// Object.Equals returns true when both sides are null and false when only one is;
        /// otherwise it calls a.Equals(b), so == never dereferences a null operand.
        /// </summary>
        public static bool operator ==(dtoMessage a, dtoMessage b)
        {
            return Object.Equals(a, b);
        }

        public static bool operator !=(dtoMessage a, dtoMessage b)
        {
            return Object.Equals(a, b) == false;
        }

        #endregion Equality
    }
    [Serializable]
    public class dtoNVP : IModel<Model.NVP, dtoNVP>
    {
        #region Model Members

        public string ElementGuid { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        #endregion Model Members

        #region Model

        public Model.NVP Model
        {
            get
            {
                return new Model.NVP()
                {
                    ElementGuid = this.ElementGuid,
                    Name = this.Name,
                    Value = this.Value
                };
            }
        }

        /// <summary>
        /// ElementGuid is copied here even though Equals ignores it.
        /// </summary>
        public dtoNVP Set(Model.NVP nvp)
        {
            ElementGuid = nvp.ElementGuid;
            Name = nvp.Name;
            Value = nvp.Value;
            return this;
        }

        #endregion Model

        #region Equality

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;
            // The reference shortcut runs only after the null and type checks, and skips the
            // string comparisons for the same instance.
            if (Object.ReferenceEquals(this, obj)) return true;
            dtoNVP p = obj as dtoNVP;
            if (Name != p.Name) return false;
            if (Value != p.Value) return false;
            return true;
        }

        public bool Equals(dtoNVP p)
        {
            return this.Equals((object)p);
        }

        public override int GetHashCode()
        {
            // Order matters: for Name "a" and Value "b" the hash is hash("a")*31 + hash("b"), so
            // the swapped pair usually lands in a different bucket. Null parts count as empty
            // strings, which matches Equals treating two nulls as equal.
            return unchecked((Name ?? "").GetHashCode() * 31 + (Value ?? "").GetHashCode());
        }

        public static bool operator ==(dtoNVP a, dtoNVP b)
        {
            return Object.Equals(a, b);
        }

        public static bool operator !=(dtoNVP a, dtoNVP b)
        {
            return Object.Equals(a, b) == false;
        }

        #endregion Equality
    }
    [Serializable]
    public class dtoOffset : IModel<Model.Offset, dtoOffset>
    {
        #region Model Members

        public string Action { get; set; }
        public string OffsetValue { get; set; }
        public string Point { get; set; }
        public bool bOffsetEnabled { get; set; }
        public string ElementGuid { get; set; }

        #endregion Model Members

        #region Model

        public Model.Offset Model
        {
            get
            {
                return new Model.Offset()
                {
                    Action = this.Action,
                    OffsetValue = this.OffsetValue,
                    Point = this.Point,
                    bOffsetEnabled = (int?)Utils.Convert(this.bOffsetEnabled),
                    ElementGuid = this.ElementGuid
                };
            }
        }

        public dtoOffset Set(Model.Offset offset)
        {
            Action = offset.Action;
            OffsetValue = offset.OffsetValue;
            Point = offset.Point;
            bOffsetEnabled = Utils.Convert(offset.bOffsetEnabled);
            ElementGuid = offset.ElementGuid;
            return this;
        }

        #endregion Model

        #region Equality

        /// <summary>
        /// ElementGuid is not compared, so offsets are equal when Action, OffsetValue, Point and
        /// the enabled flag all match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;
            dtoOffset p = obj as dtoOffset;
            if (Action != p.Action) return false;
            if (OffsetValue != p.OffsetValue) return false;
            if (Point != p.Point) return false;
            if (!bOffsetEnabled.Equals(p.bOffsetEnabled)) return false;
            return true;
        }

        public bool Equals(dtoOffset p)
        {
            return this.Equals((object)p);
        }

        public override int GetHashCode()
        {
            // Only OffsetValue feeds the hash, and Equals compares it, so the contract holds.
            // Offsets that differ only in Action, Point or the flag collide.
            return (OffsetValue ?? "").GetHashCode();
        }

        public static bool operator ==(dtoOffset a, dtoOffset b)
        {
            return Object.Equals(a, b);
        }

        public static bool operator !=(dtoOffset a, dtoOffset b)
        {
            return Object.Equals(a, b) == false;
        }

        #endregion Equality
    }
    [Serializable]
    public class dtoTag : IModel<Model.Tag, dtoTag>
    {
        #region Model Members

        public string ElementGuid { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        #endregion Model Members

        #region Model

        public Model.Tag Model
        {
            get
            {
                return new Model.Tag()
                {
                    ElementGuid = this.ElementGuid,
                    Name = this.Name,
                    Value = this.Value
                };
            }
        }

        public dtoTag Set(Model.Tag tag)
        {
            ElementGuid = tag.ElementGuid;
            Name = tag.Name;
            Value = tag.Value;
            return this;
        }

        #endregion Model

        #region Equality

        /// <summary>
        /// Returns ElementGuid rather than the name or value; it is null until a guid is assigned.
        /// </summary>
        public override string ToString()
        {
            return this.ElementGuid;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;
            // The GetType check above guarantees the cast succeeds. As in dtoNVP, ElementGuid
            // takes no part in equality.
            dtoTag p = obj as dtoTag;
            if (Name != p.Name) return false;
            if (Value != p.Value) return false;
            return true;
        }

        public bool Equals(dtoTag p)
        {
            return this.Equals((object)p);
        }

        public override int GetHashCode()
        {
            return unchecked((Name ?? "").GetHashCode() * 31 + (Value ?? "").GetHashCode());
        }

        public static bool operator ==(dtoTag a, dtoTag b)
        {
            return Object.Equals(a, b);
        }

        public static bool operator !=(dtoTag a, dtoTag b)
        {
            return Object.Equals(a, b) == false;
        }

        #endregion Equality
    }
    [Serializable]
    public class dtoVariable : dtoElement, IModel<Model.Variable, dtoVariable>
    {
        #region Simple Output

        /// <summary>
        /// Makes a deep copy by writing this object graph to memory with BinaryFormatter and
        /// reading it back, so every object reached must be serializable.
        /// </summary>
        public dtoVariable Clone(string guid = "")
        {
            try
            {
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                formatter.Serialize(stream, this);
                // The stream must be rewound to its start, or Deserialize would read from the end
                // of the written data.
                stream.Position = 0;
                object obj = formatter.Deserialize(stream);
                stream.Close();
                // A blank or whitespace guid keeps the copied guid, so the clone shares the
                // source's identity. A non-blank one is applied through UpdateGuid.
                if (!String.IsNullOrWhiteSpace(guid))
                {
                    (obj as dtoVariable).UpdateGuid(guid);
                }
                return obj as dtoVariable;
            }
            catch (Exception ex)
            {
                // Any serialization failure is logged and null is returned, so callers must check
                // the result before use.
                Globals.Message.Log(ex);
                return null;
            }
        }

        #endregion Simple Output

        /// <summary>
        /// The base receives an empty guid. Because of the DataType setter, this instance ends with
        /// DefaultValue "0.0" but Value "0".
        /// </summary>
        public dtoVariable() : base("")
        {
            Type = "variable";
            HelpTopic = "variable";

            DataType = "double";
            // This runs after the DataType setter has put "0.0" into both Value and DefaultValue,
            // so it replaces only Value.
            Value = "0";
            // The parameterless constructor uses "1" here, while Set falls back to "0" when the
            // model's value is null.
            FunctionParameterGuid = "1";
        }

        public dtoVariable(string guid, string systemName, string name = "") : base(guid)
        {
            // Only an empty string triggers Utils.GetNextName("variable"); any other name, even
            // whitespace, is kept as given.
            Name = (name == "") ? Utils.GetNextName("variable") : name;
            SystemName = systemName;
            DataType = "double";
            // As in the parameterless constructor, this overrides the "0.0" that the DataType
            // setter just wrote, leaving DefaultValue at "0.0".
            Value = "0";
            VarType = "system";
            Type = "variable";
            HelpTopic = "variable";
            ToolTip = "Variable tooltip from dtoVariable";
            // The new offset is tied to the same guid as this variable.
            Offset = new dtoOffset() { ElementGuid = guid };
            SetDisplayInfo(
                systemName,
                "treeview-variable",
                Globals.TreeviewMenuNames.VariableMenu,
                (int)Globals.Images.TreeviewImageIndex.Variable);
        }

        /// <summary>
        /// An empty guid argument makes the base start from a newly generated Guid before Set
        /// copies the model in.
        /// </summary>
        public dtoVariable(Model.Variable variable, string guid = "") : base(guid == "" ? Guid.NewGuid().ToString() : guid)
        {
            Set(variable);
            // UpdateGuid runs after Set, so it receives whatever ElementGuid holds once the
            // model's fields have been copied.
            UpdateGuid(ElementGuid);
        }

        private string m_dataType = "";

        /// <summary>
        /// Setting DataType is not a plain assignment: it also resets both Value and DefaultValue
        /// to a type-specific literal.
        /// </summary>
        public string DataType
        {
            get { return m_dataType; }
            set
            {
                m_dataType = value;
                // Matching is case-insensitive. For example, "INT" lowercases to "int" and yields
                // "0", "Color" yields "clrRed", and an unlisted type such as "bool" falls to the
                // default "0".
                switch (value.ToLower())
                {
                    case "double":
                        DefaultValue = Value = "0.0";
                        break;
                    case "integer":
                    case "int":
                        DefaultValue = Value = "0";
                        break;
                    case "color":
                        DefaultValue = Value = "clrRed";
                        break;

                    case "datetime":
                        DefaultValue = Value = "TimeCurrent()";
                        break;

                    case "string":
                        DefaultValue = Value = "\"strValue\"";
                        break;
                    default:
                        DefaultValue = Value = "0";
                        break;
                }
            }
        }

        public string VarType { get; set; }
        public string DefaultValue { get; set; }
        public string Value { get; set; }
        public string ParmCategory { get; set; }
        public string UserControl { get; set; }
        public bool bOnOpenTradeList { get; set; }
        public bool bOnInputList { get; set; }

        public string EnumName { get; set; }

        public int DisplayOrder { get; set; }

        public string FunctionParameterGuid { get; set; }

        #region Model

        public Model.Variable Model
        {
            get
            {
                // The empty Offset and Tag placed here are replaced below by the converted ones.
                // The two list flags are stored as bool.ToString() text, "True" or "False", while
                // Set reads them back through Utils.Convert.
                Model.Variable variable = new Model.Variable()
                {
                    Offset = new Model.Offset(),
                    Tag = new Model.Tag(),
                    DataType = this.DataType,
                    VarType = this.VarType,
                    DefaultValue = this.DefaultValue,
                    Value = this.Value,
                    Category = this.ParmCategory.ToString(),
                    UserControl = this.UserControl,
                    bOnOpenTradeList = this.bOnOpenTradeList.ToString(),
                    bOnInputList = this.bOnInputList.ToString(),
                    EnumName = this.EnumName,
                    DisplayOrder = this.DisplayOrder,
                    FunctionParameterGuid = this.FunctionParameterGuid,
                    ElementGuid = this.ElementGuid,
                    bReadOnly = (int?)Utils.Convert(this.bReadOnly),
                    Comment = this.Comment,
                    TimeStamp = this.TimeStamp,
                    bAllowClone = (int?)Utils.Convert(this.bAllowClone),
                    Type = this.Type,
                    ToolTip = this.ToolTip,
                    Author = this.Author,
                    Name = this.Name,
                    SystemName = this.SystemName,
                    SystemGuid = this.SystemGuid,
                    Version = this.Version,
                    Platform = this.Platform,
                };

                // Build the subordinate objects
                variable.Dependencies = this.Dependencies.ToList().ConvertAll(x => x.Model);
                // Each child dto is converted by its own Model getter into a new list, so the
                // returned entity graph shares no collections with this dto.
                variable.DisplayInfoes = this.DisplayInfoes.ToList().ConvertAll(x => x.Model);
                variable.Messages = this.Messages.ToList().ConvertAll(x => x.Model);
                variable.NVPs = this.NVPs.ToList().ConvertAll(x => x.Model);
                variable.Offset = this.Offset.Model;
                variable.Tag = this.Tag.Model;
                variable.Managers = this.Managers.ToList().ConvertAll(x => x.Model);

                return variable;
            }
        }

        public dtoVariable Set(Model.Variable variable)
        {
            // DataType must be assigned first. Its setter overwrites DefaultValue and Value, and
            // the two lines that follow restore the stored values from the model.
            DataType = variable.DataType;
            VarType = variable.VarType;
            DefaultValue = variable.DefaultValue;
            Value = variable.Value;
            ParmCategory = variable.Category;
            UserControl = variable.UserControl;
            bOnOpenTradeList = Utils.Convert(variable.bOnOpenTradeList);
            bOnInputList = Utils.Convert(variable.bOnInputList);
            EnumName = variable.EnumName;
            // A null DisplayOrder becomes 0, and a null FunctionParameterGuid on the next line
            // becomes "0".
            DisplayOrder = (variable.DisplayOrder == null) ? 0 : (int)variable.DisplayOrder;
            FunctionParameterGuid = (variable.FunctionParameterGuid == null) ? "0" : variable.FunctionParameterGuid;
            // This copies the inherited element fields after the variable-specific ones and
            // returns this for chaining.
            base.Set(variable);
            return this;
        }

        /// <summary>
        /// This is the same rule as Equals but with Value left out. It lets a variable whose
        /// current value changed still match its definition. UserControl and Tag are compared by
        /// neither method.
        /// </summary>
        public bool EqualsExceptValue(dtoVariable variable)
        {
            if (!base.Equals(variable)) return false;
            if (DataType != variable.DataType) return false;
            if (VarType != variable.VarType) return false;
            if (DefaultValue != variable.DefaultValue) return false;
            if (ParmCategory != variable.ParmCategory) return false;
            if (!bOnOpenTradeList.Equals(variable.bOnOpenTradeList)) return false;
            if (!bOnInputList.Equals(variable.bOnInputList)) return false;
            if (EnumName != variable.EnumName) return false;
            if (!DisplayOrder.Equals(variable.DisplayOrder)) return false;
            if (FunctionParameterGuid != variable.FunctionParameterGuid) return false;
            // The offset is compared field by field instead of through dtoOffset.Equals. The
            // result is the same, since that method also ignores ElementGuid.
            if (!Offset.bOffsetEnabled.Equals(variable.Offset.bOffsetEnabled)) return false;
            if (Offset.Action != variable.Offset.Action) return false;
            if (Offset.OffsetValue != variable.Offset.OffsetValue) return false;
            if (Offset.Point != variable.Offset.Point) return false;
            return true;
        }
        #endregion Model

        #region Equality

        /// <summary>
        /// Null and exact-type checks run before the inherited comparison, so base.Equals always
        /// sees a dtoVariable here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;
            if (!base.Equals(obj)) return false;
            dtoVariable p = obj as dtoVariable;
            if (DataType != p.DataType) return false;
            if (VarType != p.VarType) return false;
            if (DefaultValue != p.DefaultValue) return false;
            if (Value != p.Value) return false;
            if (ParmCategory != p.ParmCategory) return false;
            if (!bOnOpenTradeList.Equals(p.bOnOpenTradeList)) return false;
            if (!bOnInputList.Equals(p.bOnInputList)) return false;
            if (EnumName != p.EnumName) return false;
            if (!DisplayOrder.Equals(p.DisplayOrder)) return false;
            if (FunctionParameterGuid != p.FunctionParameterGuid) return false;
            if (!Offset.bOffsetEnabled.Equals(p.Offset.bOffsetEnabled)) return false;
            if (Offset.Action != p.Offset.Action) return false;
            if (Offset.OffsetValue != p.Offset.OffsetValue) return false;
            if (Offset.Point != p.Offset.Point) return false;
            return true;
        }

        public bool Equals(dtoVariable p)
        {
            return this.Equals((object)p);
        }

        public override int GetHashCode()
        {
            // The hash comes from dtoElement alone, so fields declared in this class never change
            // it.
            return base.GetHashCode();
        }

        public static bool operator ==(dtoVariable a, dtoVariable b)
        {
            return Object.Equals(a, b);
        }

        public static bool operator !=(dtoVariable a, dtoVariable b)
        {
            return Object.Equals(a, b) == false;
        }

        #endregion Equality
    }
}
