/*
 * Mirrors a Manager record as a serializable DTO: Set copies a model in and Model builds a new
 * Manager. Equality and hashing depend on ManagerTypeType alone, which is how dtoElement's Equals
 * compares its manager lists.
 */
using System;
using talvaRel.Model;

namespace talvaRel.BLL
{
    [Serializable]
    public class dtoManager : IModel<Manager, dtoManager>
    {
        public string ElementGuid { get; set; }
        public string ManagerTypeType { get; set; }


        public Manager Model
        {
            get
            {
                return new Manager
                {
                    ElementGuid = ElementGuid,
                    ManagerTypeType = ManagerTypeType
                };
            }
        }

        /// <summary>
        /// Returns this so a conversion reads new dtoManager().Set(m).
        /// </summary>
        public dtoManager Set(Manager manager)
        {
            ElementGuid = manager.ElementGuid;
            ManagerTypeType = manager.ManagerTypeType;

            return this;
        }

        /// <summary>
        /// Two managers are equal when their ManagerTypeType is. ElementGuid is never compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (this.GetType() != obj.GetType()) return false;

            if (Object.ReferenceEquals(this, obj)) return true;

            var p = obj as dtoManager;

            if (ManagerTypeType != p.ManagerTypeType)
                return false;


            return true;
        }

        public bool Equals(dtoManager p)
        {
            return this.Equals((object)p);
        }

        /// <summary>
        /// Hashing only ManagerTypeType matches Equals, so equal managers hash alike; a null type
        /// hashes as an empty string.
        /// </summary>
        public override int GetHashCode()
        {
            return (ManagerTypeType ?? "").GetHashCode();
        }

        /// <summary>
        /// Object.Equals handles null operands without calling this operator again.
        /// </summary>
        public static bool operator ==(dtoManager a, dtoManager b)
        {
            return Object.Equals(a, b);
        }

        public static bool operator !=(dtoManager a, dtoManager b)
        {
            return !Object.Equals(a, b);
        }
    }
}
