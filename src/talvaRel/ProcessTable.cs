using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace talvaRel
{
    /// <summary>
    /// The external processes embedded in document tabs, by the menu name that started them.
    /// </summary>
    public static class ProcessTable
    {
        [DllImport("user32.dll", EntryPoint = "MoveWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int cx, int cy, bool repaint);

        private static Dictionary<string, KeyValuePair<int, IntPtr>> m_processes = new Dictionary<string, KeyValuePair<int, IntPtr>>();

        /// <summary>
        /// The process id recorded for the menu name, or 0.
        /// </summary>
        public static int GetPid(string menuname)
        {
            KeyValuePair<int, IntPtr> entry;
            return m_processes.TryGetValue(menuname, out entry) ? entry.Key : 0;
        }

        public static void AddPid(string menuname, int pid, IntPtr hwnd)
        {
            m_processes[menuname] = new KeyValuePair<int, IntPtr>(pid, hwnd);
        }

        /// <summary>
        /// The window handle recorded for the process id, or zero.
        /// </summary>
        public static IntPtr GetHandle(int pid)
        {
            return m_processes.Values.Where(p => p.Key == pid).Select(p => p.Value).FirstOrDefault();
        }

        /// <summary>
        /// Resizes every embedded window to the document size.
        /// </summary>
        public static void Resize(System.Drawing.Size size)
        {
            foreach (KeyValuePair<int, IntPtr> entry in m_processes.Values)
                MoveWindow(entry.Value, 0, 0, size.Width, size.Height, true);
        }
    }
}
