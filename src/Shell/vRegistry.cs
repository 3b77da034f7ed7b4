/*
 * Stores per-user values under one subkey of HKEY_CURRENT_USER, whose path ends with the name
 * returned by the platform service. Getters open that subkey read-only, and setters open it
 * writable, creating it when it is absent. Most members catch any exception, pass it to
 * Globals.Message.Log and fall back to a default. GetCount links two stored values: when the
 * stored app version is missing or differs from the current one, it restarts the count, and it
 * then increments the count and writes it back, so each call both reads and advances it.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace Shell
{
    public static class vRegistry
    {
        /// <summary>
        /// A static initializer computes this once, on first use of the class, so
        /// Globals.Active.PlatformService must already be set by then. A platform name P gives
        /// Software\priteTo\P\.
        /// </summary>
        private static string SUBKEY = @"Software\priteTo\" + Globals.Active.PlatformService.GetPlatform() + @"\";
        private static string COUNTKEYNAME = "DalsafenCount";
        private static string EMAILKEYNAME = "DalsafenEmail";
        private static string KEYKEYNAME = "DalsafenKey";
        private static string TKEYNAME = "tCount";
        private static string FIRSTKEYNAME = "DalsafenFirst";
        private static string MACKEYNAME = "DalsafenId";
        private static string VERSIONKEYNAME = "DalsafenVersion";

        /// <summary>
        /// Writes a string value, creating the subkey if needed. It returns true when no exception
        /// occurred and false after logging one. Within this class, GetCount uses it to record the
        /// app version.
        /// </summary>
        private static bool Set(string keyname, string value)
        {
            bool result = false;

            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                    if (key != null) key.SetValue(keyname, value);
                }
                else
                {
                    key.SetValue(keyname, value);
                }

                result = true;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// Normalises every miss to an empty string: absent subkey, absent value, a non-string
        /// value (for which "as string" yields null), or an exception.
        /// </summary>
        private static string Get(string keyname)
        {
            string result = "";
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (key == null)
                {
                    return result;
                }
                result = key.GetValue(keyname) as string;
                if (result == null) result = "";
                return result;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// Returns true unless the stored first-run value converts to a number above zero. SetFirst
        /// stores 1, which flips this to false. A value that cannot be converted is logged, and
        /// first stays 0, so the result is true.
        /// </summary>
        public static bool IsFirst()
        {
            int first = 0;
            Object tobj = 0;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (key != null)
                {
                    tobj = key.GetValue(FIRSTKEYNAME);
                    if (tobj != null) first = Convert.ToInt32(tobj);
                }
            }
            catch (Exception ex) { Globals.Message.Log(ex); }

            if (first > 0) return false;

            return true;
        }

        /// <summary>
        /// Passing an Int32 makes SetValue store a DWORD, which Convert.ToInt32 in IsFirst reads
        /// back directly.
        /// </summary>
        public static void SetFirst()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                }

                if (key != null) key.SetValue(FIRSTKEYNAME, 1);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

        }

        /// <summary>
        /// Returns the incremented count and also stores it. Example: stored version equals the
        /// current one and the stored count is "4", so this returns "5" and writes "5". Example:
        /// stored version "A" but the current one is "B", so the count restarts from "0", "B" is
        /// stored, and this returns "1".
        /// </summary>
        public static string GetCount()
        {
            string count = "0";

            try
            {
                RegistryKey subkey = Registry.CurrentUser.OpenSubKey(SUBKEY);
                // This handle is only read; writes go through Set and SetCount, which open their
                // own writable handles.
                if (subkey == null) subkey = Registry.CurrentUser.CreateSubKey(SUBKEY);

                if (subkey != null)
                {
                    var appVersion = subkey.GetValue(VERSIONKEYNAME) as string;
                    if (string.IsNullOrEmpty(appVersion))
                    {
                        count = "0";
                        Set(VERSIONKEYNAME, Globals.Active.PlatformService.GetAppVersion());
                    }
                    else
                    {
                        // Any difference from the current version, upgrade or downgrade, restarts
                        // the count.
                        if (appVersion != Globals.Active.PlatformService.GetAppVersion())
                        {
                            count = "0";
                            Set(VERSIONKEYNAME, Globals.Active.PlatformService.GetAppVersion());

                        }
                        else
                        {
                            count = subkey.GetValue(COUNTKEYNAME) as string;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            // This parse is outside the try block, so a format error here reaches the caller
            // instead of the log.
            int virtual_test = Convert.ToInt32(count.Trim());
            virtual_test++;
            SetCount(virtual_test.ToString());
            return (virtual_test.ToString());
        }

        /// <summary>
        /// Keeps the count as a string, because GetCount reads it back with "as string". A numeric
        /// registry type would read back as null there.
        /// </summary>
        public static void SetCount(string count)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                }

                if (key != null) key.SetValue(COUNTKEYNAME, count);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        public static void SetEmail(string email)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                }

                if (key != null) key.SetValue(EMAILKEYNAME, email);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Returns an empty string when the subkey is absent. It returns null when the subkey
        /// exists but the value is missing or is not a string, because this method does not
        /// normalise the way Get does.
        /// </summary>
        public static string GetEmail()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (key != null) result = key.GetValue(EMAILKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// The argument, whatever its name, is written under KEYKEYNAME and read back by GetKey.
        /// </summary>
        public static void SetKey(string email)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                }

                if (key != null) key.SetValue(KEYKEYNAME, email);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Has the same null and empty results as GetEmail: empty without the subkey, null for a
        /// missing or non-string value.
        /// </summary>
        public static string GetKey()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (key != null) result = key.GetValue(KEYKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// Reads the value stored under MACKEYNAME by SetMac. It returns empty or null in the same
        /// cases as GetEmail.
        /// </summary>
        public static string GetMac()
        {
            string result = string.Empty;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (key != null) result = key.GetValue(MACKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// Writes the argument as a string under MACKEYNAME, creating the subkey when it does not
        /// exist.
        /// </summary>
        public static void SetMac(string mac)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                }

                if (key != null) key.SetValue(MACKEYNAME, mac);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

        }

        /// <summary>
        /// The "0" default survives only when the subkey is absent; a missing value yields null.
        /// Unlike GetCount, this neither increments nor checks the version.
        /// </summary>
        public static string GetTCount()
        {
            string count = "0";
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (key != null) count = key.GetValue(TKEYNAME) as string;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return count;
        }

        /// <summary>
        /// Stores the argument exactly as given; nothing here parses or validates it.
        /// </summary>
        public static void SetTCount(string count)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                }

                if (key != null) key.SetValue(TKEYNAME, count);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }



        /// <summary>
        /// Stores the bytes as REG_BINARY. A null array returns true without writing anything, so
        /// the caller sees the same result as after a successful write.
        /// </summary>
        public static bool SetBin(string keyname, byte[] value)
        {
            bool result = false;

            if (value == null) return true;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY, true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(SUBKEY);
                    if (key != null) key.SetValue(keyname, value, RegistryValueKind.Binary);
                }
                else
                {
                    key.SetValue(keyname, value, RegistryValueKind.Binary);
                }

                result = true;
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }

            return result;
        }

        /// <summary>
        /// Returns null when the subkey is absent or an exception occurs, and an empty string when
        /// the value is missing. Otherwise it returns the raw registry object, a byte array for
        /// values written by SetBin, so callers must check the type before casting.
        /// </summary>
        public static object GetBin(string keyname)
        {
            object result = null;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(SUBKEY);
                if (key == null)
                {
                    return result;
                }
                result = key.GetValue(keyname);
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
