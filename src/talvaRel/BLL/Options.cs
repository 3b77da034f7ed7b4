/*
 * Reads and writes per-culture user options through ConfigDAL<UserOption>, opening a fresh DAL in
 * a using block on each call and matching rows by option name together with
 * Globals.Active.Culture. Lookups give an empty string or null when nothing matches. SetValue and
 * the list overload of Save only change rows that already exist, while the single-item Save adds a
 * row when none is found. GetAll builds the displayable option list and attaches enumeration
 * choices, and GetControlType picks the editor control for an option from its DataType.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using talvaRel.Model;
using talvaRel.UX.Controls;

namespace talvaRel.BLL
{
    public class Options
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Options()
        {
        }

        /// <summary>
        /// GetValue - return value for an option given the option name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetValue(string name)
        {
            // Returned unchanged when no row matches the name for the active culture.
            string answer = "";

            using (ConfigDAL<UserOption> dal = new ConfigDAL<UserOption>())
            {
                // Both name and culture must match, so the same name can hold a different value
                // per culture; FirstOrDefault takes the first row if several match and null if
                // none do.
                UserOption option = dal.Table.Where(c => c.Name == name && c.Lang == Globals.Active.Culture).FirstOrDefault();
                if (option != null)
                {
                    answer = option.Value;
                }
            }

            return answer;
        }

        /// <summary>
        /// SetValue - set value - set default optional (populate DefaultValue with the same value)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="setDefault"></param>
        public void SetValue(string name, string value, bool setDefault=false)
        {
            using (ConfigDAL<UserOption> dal = new ConfigDAL<UserOption>())
            {
                UserOption option = dal.Table.Where(c => c.Name == name && c.Lang == Globals.Active.Culture).FirstOrDefault();
                // A missing option is not created here, so setting an unknown name changes nothing
                // and SaveChanges then has nothing to write.
                if (option != null)
                {
                    option.Value = value;
                    if (setDefault)
                    {
                        // With setDefault the same value also becomes the default, e.g.
                        // SetValue("x", "5", true) leaves both Value and DefaultValue at "5".
                        option.DefaultValue = value;
                    }
                }
                dal.SaveChanges();
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="dto"></param>
        public void Save(dtoOption dto)
        {
            using (ConfigDAL<UserOption> dal = new ConfigDAL<UserOption>())
            {
                UserOption option = dal.Table.Where(c => c.Name == dto.Name && c.Lang == Globals.Active.Culture).FirstOrDefault();

                // Upsert keyed on name plus active culture: an existing row is overwritten from
                // the dto, otherwise a new row is built from it and added.
                if (option != null)
                {
                    // edit it
                    option.Set(dto);
                }
                else
                {
                    // add it
                    option = new UserOption().Set(dto);
                    dal.Table.Add(option);
                }

                // go
                dal.SaveChanges();
            }
        }
        /// <summary>
        /// Save All (from list)
        /// </summary>
        /// <param name="dtoList"></param>
        public void Save(List<dtoOption> dtoList)
        {
            using (ConfigDAL<UserOption> dal = new ConfigDAL<UserOption>())
            {
                // Each dto is looked up on its own inside one DAL, and dtos with no matching row
                // are skipped rather than added; the single SaveChanges afterwards writes all the
                // edits together.
                foreach (dtoOption dto in dtoList)
                {
                    UserOption option = dal.Table.Where(c => c.Name == dto.Name && c.Lang == Globals.Active.Culture).FirstOrDefault();

                    if (option != null)
                    {
                        // edit it
                        option.Set(dto);
                    }
                }
                dal.SaveChanges();
            }
        }

        /// <summary>
        /// Get - get an option
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public dtoOption Get(string name)
        {
            // Stays null when the option does not exist for the active culture.
            dtoOption answer = null;
            using (ConfigDAL<UserOption> dal = new ConfigDAL<UserOption>())
            {
                UserOption option = dal.Table.Where(c => c.Name == name && c.Lang == Globals.Active.Culture).FirstOrDefault();
                if (option != null)
                {
                    answer = new dtoOption().Set(option);
                }
            }
            return answer;
        }

        /// <summary>
        /// GetAll - Get all options
        /// </summary>
        /// <returns></returns>
        public List<dtoOption> GetAll()
        {
            List<dtoOption> answer = new List<dtoOption>();

            try
            {
                using (ConfigDAL<UserOption> dal = new ConfigDAL<UserOption>())
                {
                    // Only rows with DisplayOrder above zero are listed, so zero or negative hides
                    // an option; higher orders come first, e.g. 5 before 2. ToList runs the query
                    // before ConvertAll maps each row to a dtoOption.
                    answer = dal.Table.Where(o => o.DisplayOrder > 0 && o.Lang == Globals.Active.Culture).OrderByDescending(o => o.DisplayOrder).ToList().ConvertAll<dtoOption>(x => { return new dtoOption().Set(x); });
                }

                // For each option that names an EnumType, EnumList gets the Value of every
                // Enumeration row whose Name equals that type; options without one keep their
                // EnumList as the dto set it.
                using (ConfigDAL<Enumeration> configDAL = new ConfigDAL<Enumeration>())
                {
                    foreach (dtoOption option in answer)
                    {
                        if (!string.IsNullOrEmpty(option.EnumType))
                        {
                            option.EnumList = configDAL.Table.Where(i => i.Name == option.EnumType).Select(i => i.Value).ToList();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not thrown, so callers may get an empty list or one whose
                // enumeration lists were not filled.
                Globals.Message.Log(e);
            }

            return answer;
        }
            
        /// <summary>
        /// GetControlType - Control factory, factory by datatype
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public cOptionBase GetControlType(dtoOption option)
        {
            // DataType is compared in lower case, so "Bool" and "bool" both give the bool control;
            // any type not listed falls through to the string control.
            if (option.DataType.ToLower() == "string")
            {
                return new cOptionString(option);
            }

            if (option.DataType.ToLower() == "bool")
            {
                return new cOptionBool(option);
            }

            if (option.DataType.ToLower() == "full-path-filename")
            {
                return new cOptionFileName(option);
            }

            if (option.DataType.ToLower() == "folder")
            {
                return new cOptionFolder(option);
            }

            if (option.DataType.ToLower() == "font")
            {
                return new cOptionFont(option);
            }

            // default
            return new cOptionString(option);
        }

    }
}
