using System;
using System.Linq;

namespace talvaRel.BLL
{
    /// <summary>
    /// A model interface providing the properties and methodfor our concreteModel pattern
    /// to improve how a concreate model is generated. So we used:
    /// Use C# Interface and Generics to define a common behaviour
    /// modelT: the Model class (i.e. the Concrete Model)
    /// dtoT: the Data Transfer Object class
    /// 
    /// </summary>
    /// <typeparam name="modelT">modelT: the Model class (i.e. the Concrete Model)</typeparam>
    /// <typeparam name="dtoT">the Data Transfer Object class</typeparam>
    public interface IModel<modelT, dtoT>
    {
        /// <summary>
        /// All lower case objects are internal to the main model so are also ommited
        /// from the XML serialization object.
        /// </summary>
        modelT Model { get; }
        /// <summary>
        /// Builds the data transfer object from a concrete model instance.
        /// </summary>
        dtoT Set(modelT type); //Set should never be used override
    }

}
