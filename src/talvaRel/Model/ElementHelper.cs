/*
 * Adds construction and copy logic to the generated Element entity and its child row types. The
 * four-argument constructor fills defaults for a new element. Set overwrites an element from a
 * dtoElement and rebuilds every child collection by calling each child type's own Set on a fresh
 * instance. A newGuid flag passes through these Set methods to give copied rows fresh GUIDs
 * instead of the dto's. ReadOnly and AllowClone expose the nullable int flag columns as booleans.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

using System.ComponentModel;
using System.Windows.Forms;

using System.Collections.Generic;
using talvaRel.BLL;
using System.Data.OleDb;
using MindFusion.Diagramming.WinForms;

namespace talvaRel.Model
{
    /// <summary>
    /// Summary description for Element.
    /// </summary>
    public partial class Element
    {

        /// <summary>
        /// This constructor does not chain to the parameterless one, so the collections are Lists
        /// rather than HashSets and Offset stays null. Comment joins name, system name and guid
        /// with spaces, so ("Buy", "Sys", "g1") gives "Buy Sys g1", and ToolTip repeats it. Tag
        /// gets the same guid as the element.
        /// </summary>
        public Element(string name, string guid, string systemName, string systemGuid)
	    {
            ElementGuid = guid;
            bReadOnly = 0;
            Comment = name + " " + systemName + " " + guid;
            TimeStamp = DateTime.Now.ToString();
            bAllowClone = 1;
            ToolTip = Comment;
            Author = "user";
            Name = name;
            SystemName = systemName;
            SystemGuid = systemGuid;
            Version = "1.0";
            Platform = "mt4";
            Tag = new Tag{ ElementGuid = guid };
            DisplayInfoes = new List<DisplayInfo>();
            Dependencies = new List<Dependency>();
            NVPs = new List<NVP>();
            Managers = new List<Manager>();
            Conditions = new List<Condition>();
            Messages = new List<Message>();
		}

        /// <summary>
        /// For derived types. Replaces all display rows with two entries under the same tree name:
        /// order 1 uses menuPath and the given icon, and order 2 uses the system name as its path
        /// and icon 0.
        /// </summary>
        protected void InitDisplayInfo(string systemName, string treeName, string menuPath, int iconIndex)
        {
            DisplayInfoes.Clear();
            DisplayInfoes.Add ( new DisplayInfo  { TreeviewName = treeName, TreeviewMenuPath = menuPath, IconIndexMedium = iconIndex, ElementGuid = ElementGuid, DisplayOrder = 1 } );
            DisplayInfoes.Add ( new DisplayInfo  { TreeviewName = treeName, TreeviewMenuPath = systemName, IconIndexMedium = 0, ElementGuid = ElementGuid, DisplayOrder = 2 } );
        }

        /// <summary>
        /// Overwrites this element from the dto and returns it for chaining. The dto and all six of
        /// its child collections must be non-null, since ToList is called on each. With newGuid
        /// true, Guid.NewGuid runs once per row, so the element and every child get different
        /// GUIDs.
        /// </summary>
        public Element Set(dtoElement element, bool newGuid = false)
        {
            ElementGuid         = newGuid ? Guid.NewGuid().ToString() : element.ElementGuid;
            bReadOnly           = Utils.Convert(element.bReadOnly);
            Comment             = element.Comment;
            TimeStamp           = element.TimeStamp == null ? DateTime.Now.ToString() : element.TimeStamp;
            bAllowClone         = Utils.Convert(element.bAllowClone);
            Type                = element.Type;
            ToolTip             = element.ToolTip;
            Author              = element.Author;
            Name                = element.Name;
            SystemName          = element.SystemName;
            SystemGuid          = element.SystemGuid;
            Version             = element.Version;
            Platform            = element.Platform;

            // Offset and Tag are only updated in place, never created. If this element has one but
            // the dto's counterpart is null, the child Set throws a NullReferenceException.
            if ( Offset != null )
                Offset.Set( element.Offset, newGuid );
            
            if (Tag != null)
                Tag.Set(element.Tag, newGuid);
            
            // Each old collection is cleared and then replaced by a new List, which leaves the
            // instance it previously held empty. Dependencies ignore newGuid and always keep each
            // dto dependency's own ElementGuid.
            Dependencies.Clear();
            Dependencies            = element.Dependencies.ToList().ConvertAll<Dependency>(x => new Dependency().Set(x, x.ElementGuid));

            NVPs.Clear();
            NVPs                    = element.NVPs.ToList().ConvertAll<NVP>(x => new NVP().Set(x, newGuid));

            Managers.Clear();
            Managers                = element.Managers.ToList().ConvertAll<Manager>(x => new Manager().Set(x, newGuid));

            Conditions.Clear();
            Conditions              = element.Conditions.ToList().ConvertAll<Condition>(x => new Condition().Set(x, newGuid));

			DisplayInfoes.Clear();
            DisplayInfoes           = element.DisplayInfoes.ToList().ConvertAll<DisplayInfo>(x => new DisplayInfo().Set(x, newGuid));

            Messages.Clear();
            Messages                = element.Messages.ToList().ConvertAll<Message>(x => new Message().Set(x, newGuid));

            return this;
        }

        /// <summary>
        /// Wraps bReadOnly. Through lifted comparison, null, zero or a negative value reads as
        /// false and any positive value as true, and setting stores 1 or 0.
        /// </summary>
        public bool ReadOnly
        {
            get 
            {
                if ( bReadOnly > 0)
                    return true;

                return false;
            }

            set
            {
                bReadOnly = value ? 1:0;
            }
        }

        /// <summary>
        /// Uses the same mapping as ReadOnly, over bAllowClone, which the four-argument constructor
        /// sets to 1.
        /// </summary>
        public bool AllowClone
        {
            get
            {
                if (bAllowClone != null && bAllowClone > 0)
                    return true;

                return false;
            }

            set
            {
                bAllowClone = value ? 1 : 0;
            }
        }


        /// <summary>
        /// Puts two spaces on each side of the colon: Name "Buy" and guid "g1" give "Buy  :  g1".
        /// </summary>
        public override string ToString()
        {
            return Name + "  :  " + ElementGuid;
        }

    }

    public partial class Dependency
    {
        /// <summary>
        /// Unlike the other child Set methods, this takes the owner's ElementGuid directly instead
        /// of a newGuid flag. Element.Set passes the dto dependency's own ElementGuid.
        /// </summary>
        public Dependency Set(dtoDependency dependency, string elementGuid)
        {
            ElementGuid     = elementGuid;
            DependencyGuid  = dependency.DependencyGuid;
            Type            = dependency.Type;
            Name            = dependency.Name;
            Data            = dependency.Data;

            return this;
        }
    }

    public partial class Message
    {
        /// <summary>
        /// With newGuid true only ElementGuid changes, and MessageId and the other fields are
        /// copied unchanged.
        /// </summary>
        public Message Set(dtoMessage message, bool newGuid)
        {
            ElementGuid     = newGuid ? Guid.NewGuid().ToString() : message.ElementGuid;
            MessageString   = message.MessageString;
            MessageData     = message.MessageData;
            SoundFile       = message.SoundFile;
            bEnabled        = Utils.Convert(message.bEnabled);
            Type            = message.Type;
            bLastError      = Utils.Convert(message.bLastError);
            bThisValue      = Utils.Convert(message.bThisValue);
            MessageId       = message.MessageId;

            return this;
        }
    }

    public partial class DisplayInfo
    {
        /// <summary>
        /// newGuid defaults to false, so a call without it keeps the dto's ElementGuid.
        /// </summary>
        public DisplayInfo Set(dtoDisplayInfo displayinfo, bool newGuid = false)
        {
            ElementGuid     = newGuid ? Guid.NewGuid().ToString() : displayinfo.ElementGuid;
            ToolBoxPaneName = displayinfo.ToolBoxPaneName;
            TreeviewName    = displayinfo.TreeviewName;
            TreeviewMenuPath = displayinfo.TreeviewMenuPath;
            DisplayOrder    = displayinfo.DisplayOrder;
            IconIndexSmall  = displayinfo.IconIndexSmall;
            IconIndexMedium = displayinfo.IconIndexMedium;
            IconIndexLarge  = displayinfo.IconIndexLarge;

            return this;
        }
    }

    public partial class NVP
    {
        public NVP Set(dtoNVP nvp, bool newGuid)
        {
            ElementGuid = newGuid ? Guid.NewGuid().ToString() : nvp.ElementGuid;
            Name        = nvp.Name;
            Value       = nvp.Value;

            return this;
        }
    }

    public partial class Offset
    {
        /// <summary>
        /// Returns void, unlike most child Set methods, so it is called in place on an existing
        /// Offset rather than inside ConvertAll.
        /// </summary>
        public void Set(dtoOffset offset, bool newGuid)
        {
            Action          = offset.Action;
            OffsetValue     = offset.OffsetValue;
            Point           = offset.Point;
            bOffsetEnabled  = Utils.Convert(offset.bOffsetEnabled);
            ElementGuid     = newGuid ? Guid.NewGuid().ToString() : offset.ElementGuid;
        }


    }

    public partial class Tag
    {
        /// <summary>
        /// Also returns void and is used in place by Element.Set. The dto tag must not be null.
        /// </summary>
        public void Set(dtoTag tag, bool newGuid)
        {
            ElementGuid = newGuid ? Guid.NewGuid().ToString() : tag.ElementGuid;
            Name        = tag.Name;
            Value       = tag.Value;
        }

        /// <summary>
        /// Returns only ElementGuid, so two tags that differ only in Name or Value print the same.
        /// </summary>
        public override string ToString()
        {
            return ElementGuid;
        }
    }


    public partial class Manager
    {
        public Manager Set(dtoManager  manager, bool newGuid)
        {
            ElementGuid     = newGuid ? Guid.NewGuid().ToString() : manager.ElementGuid;
            ManagerTypeType = manager.ManagerTypeType;

            return this;
        }
    }

    public partial class Condition
    {
        /// <summary>
        /// Copies the operands, the operator, the nullable parenthesis counts and ConditionOrder
        /// unchanged. Only ElementGuid depends on newGuid.
        /// </summary>
        public Condition Set(dtoCondition condition, bool newGuid)
        {
            ElementGuid     = newGuid ? Guid.NewGuid().ToString() : condition.ElementGuid;
            LeftOperand     = condition.LeftOperand;
            RightOperand    = condition.RightOperand;

            Operator        = condition.Operator;
            NextOperation   = condition.NextOperation;
            NumCloseParenthesis = condition.NumCloseParenthesis;
            NumOpenParenthesis = condition.NumOpenParenthesis;
            ConditionOrder  = condition.ConditionOrder;
            return this;
        }
    }

}
