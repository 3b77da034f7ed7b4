/*
 * Reads language rows from the configuration store into DTOs and finds a language's position in
 * that ordered list by name, culture code or display order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace talvaRel.BLL
{
    public class dtoLanguage
    {
        public string Name { get; set; }         
        public string Icon { get; set;}   
        public int DisplayOrder { get; set;}
        public string Lang { get; set; }
        public dtoLanguage Set(talvaRel.Model.Language Language)
        {
            Name = Language.Name;
            Icon = Language.Icon;
            // A null DisplayOrder makes .Value throw InvalidOperationException.
            DisplayOrder = Language.DisplayOrder.Value;
            Lang = Language.Lang;
            return this;
        }
    }

    public class Language
    {
        //---------------------------------------
        // Constructor
        //---------------------------------------
        public Language()
        {
        }

        //---------------------------------------
        // Load
        //---------------------------------------
        public List<dtoLanguage> GetAll()
        {
            var result = new List<dtoLanguage>();
            try
            {
                // Only rows with DisplayOrder above 0 are returned, in ascending order. The DAL is
                // disposed after the query, and any failure is logged and yields an empty list.
                using (var f = new talvaRel.Model.ConfigDAL<Model.Language>())
                {
                    result = f.Table.Where(o => o.DisplayOrder > 0).OrderBy(o => o.DisplayOrder).ToList().ConvertAll(x => new dtoLanguage().Set(x));
                }
            }
            catch (Exception x)
            {
                Globals.Message.Log(x);
            }

            return result;

        }

        /// <summary>
        /// Returns the zero-based position in GetAll, comparing names case-insensitively. When
        /// nothing matches, the result is the list's count, for example 3 for three languages. Each
        /// call queries the store again.
        /// </summary>
        public int GetIndex(string languageName)
        {
            int index = 0;
            foreach (var l in GetAll())
            {
                if (l.Name.ToLower() == languageName.ToLower())
                {
                    break;
                }
                ++index;
            }
            return index;
        }

        /// <summary>
        /// Same search, by the culture code in Lang.
        /// </summary>
        public int GetIndexByCulture(string lang)
        {
            int index = 0;
            foreach (var l in GetAll())
            {
                if (l.Lang.ToLower() == lang.ToLower())
                {
                    break;
                }
                ++index;
            }
            return index;
        }
        

        /// <summary>
        /// Same search, by exact display order.
        /// </summary>
        public int GetIndex(int displayOrder)
        {
            var index = 0;
            foreach (var l in GetAll())
            {
                if (l.DisplayOrder == displayOrder)
                {
                    break;
                }
                ++index;
            }
            return index;
        }
    }
}
