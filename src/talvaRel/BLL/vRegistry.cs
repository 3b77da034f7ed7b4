/*
 * Keeps per-user settings as named values under one subkey of HKEY_CURRENT_USER, whose path
 * includes Globals.Text.TargetLanguage. Each setter opens the subkey for writing, creates it when
 * absent and writes one value. Each getter opens it read-only and returns a default when something
 * is missing. GetCount ties two values together: it stores the application version and restarts
 * the run count whenever that version changes. Registry exceptions are logged through
 * Globals.Message.Log instead of thrown, except in the conversion at the end of GetCount.
 */
#region

using System;
using Microsoft.Win32;

#endregion

namespace talvaRel.BLL
{
    public static class vRegistry
    {
        /// <summary>
        /// Built once at static initialization, so a later change of TargetLanguage does not move
        /// where values are read or written.
        /// </summary>
        private static string SUBKEY = "Software\\priteTo\\" + Globals.Text.TargetLanguage + "\\";
        private static string COUNTKEYNAME = "DalsafenCount";
        private static string EMAILKEYNAME = "DalsafenEmail";
        private static string KEYKEYNAME = "DalsafenKey";
        private static string TKEYNAME = "tCount";
        private static string FIRSTKEYNAME = "DalsafenFirst";
        private static string MACKEYNAME = "DalsafenId";
        private static string VERSIONKEYNAME = "DalsafenVersion";

        //**************************************************************************
        /// Sets a string value in the registry
        //**************************************************************************
        private static bool Set(String keyname, String value)
        {
            var result = false;
            try
            {
                // Opened writable here, because SetValue on a handle opened without the true
                // argument throws.
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                {
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                    if (keyHKCU != null)
                        keyHKCU.SetValue(keyname, value);
                }
                else
                    keyHKCU.SetValue(keyname, value);
                
                // Reaching this line counts as success, so the method returns false only after an
                // exception has been logged.
                result = true;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return result;
        }
        //**************************************************************************
        /// gets a string value from the system registry
        //**************************************************************************
        private static string Get(String keyname)
        {
            var result = "";
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (keyHKCU == null)
                    return result;
                // The as string cast yields null for a missing value or a non-string one such as a
                // DWORD. The next line turns that into an empty string, so callers of Get never
                // receive null.
                result = keyHKCU.GetValue(keyname) as string;
                if (result == null) result = "";
                return result;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return result;
        }

        //**************************************************************************
        /// tells whether the first-run flag has not been set yet
        //**************************************************************************
        public static bool IsFirst()
        {
            // The result is true when the subkey or value is missing, when the stored number is
            // zero or negative, or when reading or converting it threw. After SetFirst writes 1,
            // this returns false.
            var val = 0;
            object temp = 0;
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (keyHKCU != null)
                {
                    temp = keyHKCU.GetValue(FIRSTKEYNAME);
                    if (temp != null)
                        val = Convert.ToInt32(temp);
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return val <= 0;
        }

        //**************************************************************************
        /// sets the first-run flag in the registry
        //**************************************************************************
        public static void SetFirst()
        {
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                if (keyHKCU != null)
                    keyHKCU.SetValue(FIRSTKEYNAME, (Object)1);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        //**************************************************************************
        /// increments and stores the run count, reset when the version changes
        //**************************************************************************
        public static string GetCount()
        {

            var val = "0";
            int v;
            try
            {
                // This handle is only read. The version and count are written back through Set and
                // SetCount, which open their own writable handles.
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (keyHKCU == null)
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                if (keyHKCU != null)
                {
                    var reg = keyHKCU.GetValue(VERSIONKEYNAME) as string;
                    // A missing version and one different from Utils.GetAppVersion both restart
                    // the count at 0 and record the current version, so the first call after a
                    // version change returns "1".
                    if (string.IsNullOrEmpty(reg))
                    {
                        val = "0";
                        Set(VERSIONKEYNAME, Utils.GetAppVersion());
                    }
                    else if (reg != Utils.GetAppVersion())
                    {
                        val = "0";
                        Set(VERSIONKEYNAME, Utils.GetAppVersion());
                    }
                    else
                        val = keyHKCU.GetValue(COUNTKEYNAME) as string;
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            // These steps run outside the try, so a count value that is missing, not a string, or
            // not a number raises its exception to the caller. Example: with a matching version
            // and a stored "4", v becomes 5, which is saved and returned as "5".
            v = Convert.ToInt32(val.Trim());
            v = v + 1;
            SetCount(v.ToString());

            return v.ToString();
        }

        //**************************************************************************
        /// stores the run count in the registry
        //**************************************************************************
        public static void SetCount(string count)
        {
            try
            {
                // Called by GetCount after each increment. The count is written as a string so
                // that GetCount can read it back with as string.
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                if (keyHKCU != null)
                    keyHKCU.SetValue(COUNTKEYNAME, count);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        //**************************************************************************
        /// stores the e-mail in the registry
        //**************************************************************************
        public static void SetEmail(string email)
        {
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                if (keyHKCU != null)
                    keyHKCU.SetValue(EMAILKEYNAME, email);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        //**************************************************************************
        /// gets the e-mail from the registry
        //**************************************************************************
        public static string GetEmail()
        {
            var flag = string.Empty;
            try
            {
                var registryKey = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (registryKey != null)
                    flag = registryKey.GetValue(EMAILKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return flag;
        }

        //**************************************************************************
        /// stores the key in the registry
        //**************************************************************************
        public static void SetKey(string email)
        {
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                if (keyHKCU != null)
                    keyHKCU.SetValue(KEYKEYNAME, email);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        //**************************************************************************
        /// gets the key from the registry
        //**************************************************************************
        public static string GetKey()
        {
            var flag = string.Empty;
            try
            {
                var registryKey = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (registryKey != null)
                    flag = registryKey.GetValue(KEYKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return flag;
        }


        //**************************************************************************
        /// gets the machine id from the registry
        //**************************************************************************
        public static string GetMac()
        {
            var flag = string.Empty;
            try
            {
                var registryKey = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (registryKey != null)
                    flag = registryKey.GetValue(MACKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return flag;
        }

        //**************************************************************************
        /// stores the machine id in the registry
        //**************************************************************************
        public static void SetMac(string mac)
        {
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                if (keyHKCU != null)
                    keyHKCU.SetValue(MACKEYNAME, mac);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        //**************************************************************************
        /// gets the trial count from the registry
        //**************************************************************************
        public static string GetTCount()
        {
            var num = "0";
            try
            {
                var registryKey = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (registryKey != null)
                    num = registryKey.GetValue(TKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return num;
        }

        //**************************************************************************
        /// stores the trial count in the registry
        //**************************************************************************
        public static void SetTCount(string count)
        {
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                // Stored as a string, matching the string that GetTCount reads back.
                if (keyHKCU != null)
                    keyHKCU.SetValue(TKEYNAME, count);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        //**************************************************************************
        /// sets a binary value in the registry
        //**************************************************************************
        public static bool SetBin(String keyname, Byte[] value)
        {
            var result = false;
            // A null array is treated as success without touching the registry.
            if (value == null)
                return true;
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (keyHKCU == null)
                {
                    keyHKCU = Registry.CurrentUser.CreateSubKey(SUBKEY);
                    if (keyHKCU != null)
                        keyHKCU.SetValue(keyname, value, RegistryValueKind.Binary);
                }
                else
                    keyHKCU.SetValue(keyname, value, RegistryValueKind.Binary);
                
                result = true;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return result;
        }
        //**************************************************************************
        /// gets a binary value from the system registry
        //**************************************************************************
        public static object GetBin(String keyname)
        {
            object result = null;
            try
            {
                var keyHKCU = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (keyHKCU == null)
                    return result;
                result = keyHKCU.GetValue(keyname);
                // Results differ by case: null when the subkey is absent or an exception occurred,
                // an empty string when the value is missing, and otherwise the stored object, such
                // as a byte array for values written by SetBin. Callers must check the type before
                // casting.
                if (result == null) result = "";
                return result;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return result;
        }
    }
}
