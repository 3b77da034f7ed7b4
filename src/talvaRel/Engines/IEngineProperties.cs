using talvaRel.BLL;

namespace talvaRel.Engines
{
    //only used to read the extension for expert adviser
    //NOT ENGINE RELATED
    public interface IEngineProperties
    {
        /// <summary>
        /// File extension for the generated expert adviser.
        /// </summary>
        string Extension { get; }
    }
}
