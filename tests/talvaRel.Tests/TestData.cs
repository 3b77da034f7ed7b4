using System;
using System.IO;

namespace talvaRel.Tests
{
    /// <summary>
    /// Points the program's data classes at a fresh copy of the databases the build made.
    /// </summary>
    public static class TestData
    {
        /// <summary>
        /// The program's working folder (under the local application data folder) goes to a
        /// temporary folder, so the tests never touch the user's own.
        /// </summary>
        static TestData()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "dalsafen-tests", Guid.NewGuid().ToString()));
        }

        public static string FreshDatabases()
        {
            // Once set, here or by the main window's start, every test works on that copy: the
            // main window keeps the options its start wrote there.
            string current = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (current != null)
                return current;
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Export", "database");
            string target = Path.Combine(Path.GetTempPath(), "dalsafen-tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source, "*.db"))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            AppDomain.CurrentDomain.SetData("DataDirectory", target);
            return target;
        }
    }
}
