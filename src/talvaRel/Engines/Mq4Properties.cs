/*
 * Reports "mq4", without a leading dot, as the engine file extension.
 */
using System.Diagnostics.CodeAnalysis;

namespace talvaRel.Engines
{
    public class Mq4Properties : IEngineProperties
    {
        public string Extension { get { return "mq4"; } }

    }
}
