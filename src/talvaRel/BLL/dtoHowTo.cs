/*
 * Carries a help item (title, tag, tooltip, type, links, order, image and language) between the
 * entity model and the business layer. Set copies every field from an entity and returns this.
 * Model builds a new HowTo on every read. The class has no equality override, so instances compare
 * by reference.
 */
using System;
using talvaRel.Model;

namespace talvaRel.BLL
{
    [Serializable]
    public class dtoHowTo
    {
        public dtoHowTo() { }
        public string Title { get; set; }
        public string Tag { get; set; }
        public string ToolTip { get; set; }
        public string Type { get; set; }
        public string Link { get; set; }
        public string HelpLink { get; set; }
        public int DisplayOrder { get; set; }
        public string Image { get; set; }
        public string Lang { get; set; }

        /// <summary>
        /// Copies all nine fields and returns this so the call can be chained after new.
        /// </summary>
        public dtoHowTo Set(talvaRel.Model.HowTo howto)
        {
            this.Title=howto.Title;
            this.Tag=howto.Tag;
            this.ToolTip=howto.ToolTip;
            this.Type=howto.Type;
            this.Link=howto.Link;
            this.HelpLink = howto.HelpLink;
            this.DisplayOrder=howto.DisplayOrder;
            this.Image=howto.Image;
            this.Lang=howto.Lang;
            return this;
        }

        /// <summary>
        /// Each read gives a new entity, so edits to it do not change this dto.
        /// </summary>
        public talvaRel.Model.HowTo Model
        {
            get
            {
                return new talvaRel.Model.HowTo
                {
                    Title = this.Title,
                    Tag = this.Tag,
                    ToolTip = this.ToolTip,
                    Type = this.Type,
                    Link = this.Link,
                    HelpLink = this.HelpLink,
                    DisplayOrder = this.DisplayOrder,
                    Image = this.Image,
                    Lang=this.Lang
                };
            }
        }
    }
}
