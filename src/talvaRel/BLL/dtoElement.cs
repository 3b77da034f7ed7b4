/*
 * Holds an element's fields and child collections in a serializable, editable form and converts it
 * to and from the Element model. Set copies a model in, and Model either builds a new Element or
 * copies onto a supplied one. Every child record carries the element's guid, so the constructor,
 * UpdateGuid and SaveAsToSystem keep those guids aligned when an element is created or re-keyed.
 * Helpers edit messages (one per type) and name/value pairs (one per name) in place. Equals
 * compares scalar fields and child collections in order but not ElementGuid, so a re-keyed copy
 * can still equal its source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using talvaRel.Model;
using Newtonsoft.Json;


namespace talvaRel.BLL
{
	/// <summary>
	/// vTreeview Element - A descriptive object to represent an element.
	/// </summary>
    [Serializable]
    public class dtoElement : IModel<Element, dtoElement>
    {
        /// <summary>
        /// A null or empty guid is replaced by a new Guid, so every instance has an identity from
        /// the start. All collections start as empty Lists and Version as "1.0", which lets Set,
        /// Model and the helpers enumerate without null checks; Offset and Tag are stamped with the
        /// same guid.
        /// </summary>
        public dtoElement(string guid = "")
        {
            if (string.IsNullOrEmpty(guid))
            {
                guid = Guid.NewGuid().ToString();
            }

            Version = "1.0";
            Offset  = new dtoOffset();
            Tag = new dtoTag();
            Dependencies = new List<dtoDependency>();
            DisplayInfoes = new List<dtoDisplayInfo>();
            Messages = new List<dtoMessage>();
            NVPs = new List<dtoNVP>();
            Managers = new List<dtoManager>();
            Conditions = new List<dtoCondition>();

            ElementGuid = guid;
            Offset.ElementGuid = guid;
            Tag.ElementGuid = guid;
        }

        public string ElementGuid { get; set; }
        public bool bReadOnly { get; set; } 
        public string Comment { get; set; }
        public string TimeStamp { get; set; }
        public bool bAllowClone { get; set; } 
        public string Type { get; set;} 
        public string ToolTip { get; set; }
        public string Author { get; set; }
        public string Name { get; set; }
        public string SystemName { get; set; }
        public string SystemGuid { get; set; }
        public string Version { get; set; }
        public string HelpTopic { get; set; }
        public bool DeleteFromModel { get; set; }
        public string Platform { get; set; }

        public ICollection<dtoDependency> Dependencies { get; set; }
        public ICollection<dtoDisplayInfo> DisplayInfoes { get; set; }
        public ICollection<dtoMessage> Messages { get; set; }
        public ICollection<dtoNVP> NVPs { get; set; }
        public dtoOffset Offset { get; set; }
        public dtoTag Tag { get; set; }
        public ICollection<dtoManager> Managers { get; set; }
        public ICollection<dtoCondition> Conditions { get; set; }

		//---------------------------------------------------------
		// IModel
		//---------------------------------------------------------
		[ScriptIgnore]
        public Element Model
        {
            // Each read builds a fresh Element with child collections converted through their own
            // Model, so edits to the result do not reach this DTO's lists. ScriptIgnore keeps it
            // out of JavaScriptSerializer output.
            get
            {
                return new Element
                {
                    //-- Element -- 
                    ElementGuid = ElementGuid,
                    bReadOnly = Utils.Convert(bReadOnly),
                    Comment = Comment,
                    TimeStamp = TimeStamp,
                    bAllowClone = Utils.Convert(bAllowClone),
                    Type = Type,
                    ToolTip = ToolTip,
                    Author = Author,
                    Name = Name,
                    SystemName = SystemName,
                    SystemGuid = SystemGuid,
                    Version = Version,
                    HelpTopic = HelpTopic,
                    Platform = Platform,

                    Dependencies = Dependencies.ToList().ConvertAll(x => x.Model),
                    DisplayInfoes = DisplayInfoes.ToList().ConvertAll(x => x.Model),
                    Messages = Messages.ToList().ConvertAll(x => x.Model),
                    NVPs = NVPs.ToList().ConvertAll(x => x.Model),
                    Offset = Offset.Model,
                    Tag = Tag.Model,
                    Managers = Managers.ToList().ConvertAll(x => x.Model),
                    Conditions = Conditions.ToList().ConvertAll(x => x.Model),
                };
			}

			// The assigned Element's contents are not read; this DTO's values are written onto it,
			// overwriting its scalar fields and replacing its child collections with newly built
			// lists.
			set
			{	
				//-- Element -- 
                value.ElementGuid = ElementGuid;
				value.bReadOnly = Utils.Convert(bReadOnly);
	            value.Comment = Comment;
				value.TimeStamp = TimeStamp;
				value.bAllowClone = Utils.Convert(bAllowClone);
				value.Type = Type;
				value.ToolTip = ToolTip;
				value.Author = Author;
				value.Name = Name;
				value.SystemName = SystemName;
                value.SystemGuid = SystemGuid;
				value.Version = Version;
				value.HelpTopic = HelpTopic;
                value.Platform = Platform;
                value.Dependencies = Dependencies.ToList().ConvertAll(x => x.Model);
                value.DisplayInfoes = DisplayInfoes.ToList().ConvertAll(x => x.Model);
                value.Messages = Messages.ToList().ConvertAll(x => x.Model);
                value.NVPs = NVPs.ToList().ConvertAll(x => x.Model);
				value.Offset = Offset.Model;
				value.Tag = Tag.Model;
                value.Managers = Managers.ToList().ConvertAll(x => x.Model);
                value.Conditions = Conditions.ToList().ConvertAll(x => x.Model);
            }
        }

		/// <summary>
		/// Returns this so calls chain as new dtoElement().Set(e). Dependencies is replaced only
		/// when the model has at least one, and Offset and Tag only when non-null; otherwise the
		/// empty list or constructor defaults stay in place.
		/// </summary>
		public dtoElement Set(Element element)
		{
			//--- Element ---
            ElementGuid = element.ElementGuid;
			bReadOnly = Utils.Convert(element.bReadOnly);
            Comment = element.Comment;
			TimeStamp = element.TimeStamp;
			bAllowClone = Utils.Convert(element.bAllowClone);
			Type = element.Type;
			ToolTip = element.ToolTip;
			Author = element.Author;
			Name = element.Name;
			SystemName = element.SystemName;
            SystemGuid = element.SystemGuid;
			Version = element.Version;
			HelpTopic = element.HelpTopic;
            Platform = element.Platform;

            if (element.Dependencies.Count > 0)
                Dependencies = element.Dependencies.ToList().ConvertAll(x => new dtoDependency().Set(x));

            DisplayInfoes = element.DisplayInfoes.ToList().ConvertAll(x => new dtoDisplayInfo().Set(x));
            Messages = element.Messages.ToList().ConvertAll(x => new dtoMessage().Set(x));
            NVPs = element.NVPs.ToList().ConvertAll(x => new dtoNVP().Set(x));
			if(element.Offset != null) Offset = new dtoOffset().Set(element.Offset);
			if(element.Tag != null) Tag = new dtoTag().Set(element.Tag);
            Managers = element.Managers.ToList().ConvertAll(x => new dtoManager().Set(x));
            Conditions = element.Conditions.ToList().ConvertAll(x => new dtoCondition().Set(x));

            return this;

        }


        // A message is unique per type within an element
        public void MessageAdd(dtoMessage message)
        {
            // An existing message of the same Type is removed before the new one is added, so the
            // new message ends up last. Any exception is logged through Globals.Message and
            // swallowed.
            try
            {
                var m = Messages.FirstOrDefault(p => p.Type == message.Type);
                if (m == null)
                {
                    Messages.Add(message);
                }
                else
                {
                    Messages.Remove(m);
                    Messages.Add(message);
                }
            }
            catch(Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        public void MessageDelete(dtoMessage message)
        {
            // Matches are copied with ToList first because removing from a List while a Where
            // query enumerates it would throw. Every message with that Type is removed; no match
            // changes nothing.
            foreach (var msg in Messages.Where(m => m.Type == message.Type).ToList())
                Messages.Remove(msg);
        }

        public void MessageDelete(string type)
        {
            foreach (var msg in Messages.Where(m => m.Type == type).ToList())
                Messages.Remove(msg);
        }

        public override string ToString()
        {
            // Example: Name "Alpha" and guid "g1" give "Alpha  :  g1".
            return Name + "  :  " + ElementGuid;
        }

        /// <summary>
        /// Re-keys the element and its child records so they stay linked to the new guid.
        /// </summary>
        public void UpdateGuid(string guid)
        {
            // All serves as a loop here: each lambda returns true, so All never stops early and
            // every record is visited. Tag and Offset are dereferenced directly and must not be
            // null.
            ElementGuid = guid;
            Tag.ElementGuid = guid;
            Offset.ElementGuid = guid;
            NVPs.All(e => { e.ElementGuid = guid; return true; });
            Dependencies.All(e => { e.ElementGuid = guid; return true; });
            Managers.All(e => { e.ElementGuid = guid; return true; });
            DisplayInfoes.All(e => { e.ElementGuid = guid; return true; });
            Messages.All(e => { e.ElementGuid = guid; return true; });
            Conditions.All(e => { e.ElementGuid = guid; return true; });

            if (Dependencies != null)
                Dependencies.All(e => { e.ElementGuid = guid; return true; });

            if (Managers != null)
                Managers.All(e => { e.ElementGuid = guid; return true; });

            //--- DisplayInfo ---
            if (DisplayInfoes != null)
                DisplayInfoes.All(e => { e.ElementGuid = guid; return true; });

            //--- Messages ---
            if (Messages != null)
                Messages.All(e => { e.ElementGuid = guid; return true; });

            //--- Conditions ---
            if (Conditions != null)
                Conditions.All(e => { e.ElementGuid = guid; return true; });
        }

        //---------------------------------------------------------
        // True System element has been propagated to 'system' 
        //---------------------------------------------------------
        public void SaveAsToSystem(dtoElement system, string treeName, string menu, int iconIndex)
        {
            // An element already in a system of that name is left untouched. Otherwise, for
            // example, an element of system "A" saved to "B" gets a fresh guid on every child
            // record, becomes writable, is attributed to "user", and takes SystemName "B" and B's
            // ElementGuid as SystemGuid.
            if (!string.IsNullOrEmpty(SystemName))
            {
                if (system.Name == SystemName) return;
            }
            UpdateGuid(Guid.NewGuid().ToString());
            bReadOnly = false;
            SystemName = system.Name;
            SystemGuid = system.ElementGuid;
            Author = "user";

            SetDisplayInfo(system.Name, treeName, menu, iconIndex);
        }

        /// <summary>
        /// Replaces all display info with exactly two entries for one treeview: order 1 under
        /// menuPath with the given icon, order 2 under the system name with icon 0. Both take the
        /// current ElementGuid.
        /// </summary>
        protected void SetDisplayInfo(string systemName, string treeName, string menuPath, int iconIndex)
        {
            DisplayInfoes.Clear();
            DisplayInfoes.Add(new dtoDisplayInfo() { TreeviewName = treeName, TreeviewMenuPath = menuPath, IconIndexMedium = iconIndex, ElementGuid = ElementGuid, DisplayOrder = 1 });
            DisplayInfoes.Add(new dtoDisplayInfo() { TreeviewName = treeName, TreeviewMenuPath = systemName, IconIndexMedium = 0, ElementGuid = ElementGuid, DisplayOrder = 2 });
        }

        /// <summary>
        /// Exact, case-sensitive name match; the first match wins and null means none.
        /// </summary>
        public dtoNVP GetNvp(string name)
        {
            return NVPs.Where(n => n.Name == name).FirstOrDefault();
        }

        /// <summary>
        /// A missing name yields "" rather than null.
        /// </summary>
        public string GetNvpValue(string name)
        {
            var nvp = GetNvp(name);
            if (nvp != null)
            {
                return nvp.Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// An existing pair with that name gets the new value; otherwise a new pair is stamped with
        /// this element's guid. The entry is then removed if present and added again, so it moves
        /// to the end without duplicating the name.
        /// </summary>
        public void AddNvp(string name, string value)
        {
            var dto = GetNvp(name);
            if (dto == null)
            {
                dto = new dtoNVP();
                dto.Name = name;
                dto.ElementGuid = ElementGuid;
            }
            dto.Value = value;
            if (NVPs.Contains(dto))
            {
                NVPs.Remove(dto);
            }
            NVPs.Add(dto);
        }

        /// <summary>
        /// OrderBy is stable, so conditions with equal ConditionOrder keep their relative order;
        /// the collection becomes a new List.
        /// </summary>
        public void Sort()
        {
            if (Conditions.Count > 1)
            {
                Conditions = Conditions.OrderBy(c => c.ConditionOrder).ToList();
            }
        }
       
		/// <summary>
		/// The runtime types must match exactly, so a dtoFunction never equals a plain dtoElement.
		/// Collections use SequenceEqual, so the same messages in another order count as different.
		/// </summary>
		public override bool Equals(object obj)
			{

				if (obj == null)
				{
					return false;
				}

				if (GetType() != obj.GetType())
				{
					return false;
				}

				var p = obj as dtoElement;
				//- Element -

				if (bReadOnly != p.bReadOnly)
					return false;
				if (Comment != p.Comment)
					return false;
				if (TimeStamp != p.TimeStamp)
					return false;
				if (bAllowClone != p.bAllowClone)
					return false;
				if (Type != p.Type)
					return false;
				if (ToolTip != p.ToolTip)
					return false;
				if (Author != p.Author)
					return false;
				if (Name != p.Name)
					return false;
				if (SystemName != p.SystemName)
					return false;
				if (SystemGuid != p.SystemGuid)
					return false;
				if (Version != p.Version)
					return false;
				if (HelpTopic != p.HelpTopic)
					return false;
                if (Platform != p.Platform)
                    return false;

				if (Offset != p.Offset)
					return false;
				if (Tag != p.Tag)
					return false;

				//Diagram Collections
				if (!Dependencies.SequenceEqual(p.Dependencies))
					return false;
                if (!DisplayInfoes.SequenceEqual(p.DisplayInfoes))
					return false;
                if (!Messages.SequenceEqual(p.Messages))
					return false;
                if (!NVPs.SequenceEqual(p.NVPs))
					return false;
                if (!Managers.SequenceEqual(p.Managers))
                    return false;
                if (!Conditions.SequenceEqual(p.Conditions))
                    return false;



				return true;
			}

			public bool Equals(dtoElement p)
			{
				return this.Equals((object)p);
			}

			/// <summary>
			/// Only Name and Type are hashed, and Equals compares both, so equal elements hash
			/// alike; unchecked lets the multiply wrap instead of throwing.
			/// </summary>
			public override int GetHashCode()
			{
				return unchecked((Name ?? "").GetHashCode() * 31 + (Type ?? "").GetHashCode());
			}

			/// <summary>
			/// Object.Equals returns true for two nulls, false when one is null, and otherwise
			/// calls the Equals override, so this operator does not call itself.
			/// </summary>
			public static bool operator == (dtoElement a, dtoElement b)
			{
				return Object.Equals(a, b);
			}

			public static bool operator != (dtoElement a, dtoElement b)
			{
				return !Object.Equals(a, b);
			}

	}
}
