/*
 * Hands out native code engines by target name from a static Hashtable cache. When a target is not
 * yet a key, LoadEngines is called before the lookup. Any exception during the lookup is logged
 * and turned into a null result.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;


using talvaRel.BLL.Engines;

namespace talvaRel.Engines
{
    public static class EngineFactory
    {
        /// <summary>
        /// record and update engine objects.
        /// </summary>
        private static Hashtable _engineTable = new Hashtable();
        /// <summary>
        /// Returns null when the key is still absent after LoadEngines, because the Hashtable
        /// indexer yields null, or when the stored value is not an iNativeCodeEngineBase. A null
        /// target makes ContainsKey throw, which is caught, logged and also returns null.
        /// </summary>
        public static iNativeCodeEngineBase GetNativeCodeEngine(string target)
        {
            try
            {
                if (!_engineTable.ContainsKey(target))
                {
                    LoadEngines();
                }
                iNativeCodeEngineBase engine = _engineTable[target] as iNativeCodeEngineBase;

                return engine;
            }
             catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return null; 
           
        }

		private static void LoadEngines() {
		}

    }
}
