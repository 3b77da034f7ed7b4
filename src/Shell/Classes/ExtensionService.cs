/*
 * Holds one shared extension object, built on first access from the platform service's extension
 * directory, and forwards loading, name checks and typed lookups to it.
 */
using System;
using System.Linq;
using Nevron.UI.WinForm.Controls;
using Shell.Classes.Node;
using UxDto;
using MindFusion.Diagramming;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Shell.Classes
{
    public static class ExtensionService
    {
        private static ExtensionInterfaces.Extension _instance = null;
        private static ExtensionInterfaces.Extension Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Creation happens only once; later calls reuse this object, while Load passes
                    // the directory path again each time it is called.
                    _instance = ExtensionInterfaces.Extension.Instance(Globals.Active.PlatformService.GetExtensionDirectory());
                }
                return _instance;
            }
        }

        public static void Load()
        {
            Instance.Load(Globals.Active.PlatformService.GetExtensionDirectory());
        }
        public static bool Contains(string name)
        {
            return Instance.Contains(name);
        }

        public static T Get<T>(string name)
        {
            return Instance.Get<T>(name);
        }
    }
}
