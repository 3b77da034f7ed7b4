/*
 * Carries a Dependency record between the entity model and the business layer. Model builds a new
 * entity on every read, and Set copies an entity in and returns this so calls can be chained.
 * Equality compares DependencyGuid, Type, Name and Data, but not ElementGuid.
 */
using System;
using System.Data.Entity.Validation;
using talvaRel.Model;

namespace talvaRel.BLL
{
    [Serializable]
    public class dtoDependency : IModel<talvaRel.Model.Dependency, dtoDependency>
    {
        #region "Properties"
        public string ElementGuid { get; set; } // (128) , FK to Element.ElementGuid
        public string DependencyGuid { get; set; } // (128)
        public string Type { get; set; } // (64)
        public string Name { get; set; } // VariableName  (256)
        public string Data { get; set; } // (1024)
        #endregion

        /// <summary>
        /// Every read gives a new entity, so changing it does not change this dto.
        /// </summary>
        public talvaRel.Model.Dependency Model
        {
            get
            {
                return new talvaRel.Model.Dependency
                {
                    ElementGuid = this.ElementGuid,
                    DependencyGuid = this.DependencyGuid,
                    Type = this.Type,
                    Name = this.Name,
                    Data = this.Data,
                };
            }
        }

        /// <summary>
        /// Copies every field as is and returns this.
        /// </summary>
        public dtoDependency Set(talvaRel.Model.Dependency dependency)
        {
            this.ElementGuid = dependency.ElementGuid;
            this.DependencyGuid = dependency.DependencyGuid;
            this.Type = dependency.Type;
            this.Name = dependency.Name;
            this.Data = dependency.Data;

            return this;
        }

        /// <summary>
        /// Two dependencies are equal when their fields are.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;

            if (Object.ReferenceEquals(this, obj)) return true;

            dtoDependency p = obj as dtoDependency; // safe because of the GetType check

            // ElementGuid is not compared, so the same dependency attached to two elements counts
            // as equal.
            if (this.DependencyGuid != p.DependencyGuid) return false;
            if (this.Type != p.Type) return false;
            if (this.Name != p.Name) return false;
            if (this.Data != p.Data) return false;
            return true;
        }

        /// <summary>
        /// This overload uses the same value comparison as Equals(object).
        /// </summary>
        public bool Equals(dtoDependency p) { return this.Equals((object)p); }

        /// <summary>
        /// The hash uses DependencyGuid only, with null hashed as "". Equal objects share that
        /// guid, so they hash alike.
        /// </summary>
        public override int GetHashCode() { return (DependencyGuid ?? "").GetHashCode(); }

        /// <summary>
        /// object.Equals handles null operands and then calls the override.
        /// </summary>
        public static bool operator ==(dtoDependency a, dtoDependency b) { return object.Equals(a, b); }

        public static bool operator !=(dtoDependency a, dtoDependency b) { return !object.Equals(a, b); }
    }
}
