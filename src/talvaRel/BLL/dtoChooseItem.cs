/*
 * Plain container of public fields (list name, display order, name, user value, type, source,
 * author, tooltip and guid) with no behavior.
 */
using System;


namespace talvaRel.BLL
{
        public class dtoChooseItem
        {
            public string ListName;
            public int DisplayOrder;
            public string Name;
            public string UserValue;
            public string Type;
            public string Source;
            public string Author;
            public string Tooltip;
            public string Guid;
        }
    }
