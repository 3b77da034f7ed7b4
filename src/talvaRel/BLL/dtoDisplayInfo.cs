/*
 * Carries an element's display placement (pane, tree, menu path, order and three icon indexes)
 * between the entity model and the business layer. Set copies the entity and turns null icon
 * indexes into 0. Model builds a new entity on every read. Equality and the hash code use the same
 * seven fields and leave out ElementGuid.
 */
using System;
using System.Data.Entity.Validation;
using talvaRel.Model;

namespace talvaRel.BLL
{
    [Serializable]
    public class dtoDisplayInfo : IModel<talvaRel.Model.DisplayInfo, dtoDisplayInfo>
    {
        #region "Properties"
        public string ElementGuid { get; set; } // (128) , FK to Element.ElementGuid
        public string ToolBoxPaneName { get; set; } // (256)
        public string TreeviewName { get; set; } // (256)
        public string TreeviewMenuPath { get; set; } // (256)
        public int DisplayOrder { get; set; }
        public int IconIndexSmall { get; set; }
        public int IconIndexMedium { get; set; }
        public int IconIndexLarge { get; set; }
        #endregion

        /// <summary>
        /// Every read gives a new entity, so the icon indexes are sent out as the ints held here.
        /// </summary>
        public talvaRel.Model.DisplayInfo Model
        {
            get
            {
                return new talvaRel.Model.DisplayInfo
                {
                    ElementGuid = this.ElementGuid,
                    ToolBoxPaneName = this.ToolBoxPaneName,
                    TreeviewName = this.TreeviewName,
                    TreeviewMenuPath = this.TreeviewMenuPath,
                    DisplayOrder = this.DisplayOrder,
                    IconIndexSmall = this.IconIndexSmall,
                    IconIndexMedium = this.IconIndexMedium,
                    IconIndexLarge = this.IconIndexLarge,
                };
            }
        }

        public dtoDisplayInfo Set(talvaRel.Model.DisplayInfo displayinfo)
        {
            this.ElementGuid = displayinfo.ElementGuid;
            this.ToolBoxPaneName = displayinfo.ToolBoxPaneName;
            this.TreeviewName = displayinfo.TreeviewName;
            this.TreeviewMenuPath = displayinfo.TreeviewMenuPath;
            this.DisplayOrder = displayinfo.DisplayOrder;
            // A null index becomes 0, so a null sent through Set and back through Model returns as
            // 0.
            this.IconIndexSmall = displayinfo.IconIndexSmall.HasValue ? displayinfo.IconIndexSmall.Value : 0;
            this.IconIndexMedium = displayinfo.IconIndexMedium.HasValue ? displayinfo.IconIndexMedium.Value : 0;
            this.IconIndexLarge = displayinfo.IconIndexLarge.HasValue ? displayinfo.IconIndexLarge.Value : 0;
           
            return this;
        }

        public override bool Equals(object obj)
        {
            // There is no reference shortcut here, so one instance equals itself by comparing
            // every field.
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;

            dtoDisplayInfo p = obj as dtoDisplayInfo; // safe because of the GetType check

            // ElementGuid is not compared, so the same placement on two elements counts as equal.
            if (this.ToolBoxPaneName != p.ToolBoxPaneName) return false;
            if (this.TreeviewName != p.TreeviewName) return false;
            if (this.TreeviewMenuPath != p.TreeviewMenuPath) return false;
            if (this.DisplayOrder != p.DisplayOrder) return false;
            if (this.IconIndexSmall != p.IconIndexSmall) return false;
            if (this.IconIndexMedium != p.IconIndexMedium) return false;
            if (this.IconIndexLarge != p.IconIndexLarge) return false;
            return true;
        }

        /// <summary>
        /// This overload uses the same value comparison as Equals(object).
        /// </summary>
        public bool Equals(dtoDisplayInfo p) { return this.Equals((object)p); }

        /// <summary>
        /// The hash is built from the same fields that Equals(object) compares, so equal objects
        /// give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Starts at 17 and multiplies by 31 before adding each field, with null strings
                // counted as 0. After a null pane name the value is 527. unchecked makes overflow
                // wrap around instead of throwing.
                int h = 17;
                h = h * 31 + (this.ToolBoxPaneName == null ? 0 : this.ToolBoxPaneName.GetHashCode());
                h = h * 31 + (this.TreeviewName == null ? 0 : this.TreeviewName.GetHashCode());
                h = h * 31 + (this.TreeviewMenuPath == null ? 0 : this.TreeviewMenuPath.GetHashCode());
                h = h * 31 + this.DisplayOrder;
                h = h * 31 + this.IconIndexSmall;
                h = h * 31 + this.IconIndexMedium;
                h = h * 31 + this.IconIndexLarge;
                return h;
            }
        }

        /// <summary>
        /// object.Equals handles null operands and then calls the override.
        /// </summary>
        public static bool operator ==(dtoDisplayInfo a, dtoDisplayInfo b) { return object.Equals(a, b); }

        public static bool operator !=(dtoDisplayInfo a, dtoDisplayInfo b) { return !object.Equals(a, b); }
    }
}
