/*
 * Holds a user's status, expiry and key as strings, and decides expiry: status "9" never expires,
 * status "8" lasts until a parseable expiry date passes, and any other status is expired.
 */
using System;

namespace Interface
{
    public class v4UserInfo
    {
        public string Status = "";
        public string Expire = "";
        public string Key = "";
        public bool IsExpired
        {
            get
            {
                if (Status.Trim() == "9")
                    return false;
                // If Expire doesn't parse, a status "8" user counts as expired; the date is
                // compared with local time.
                if ((Status.Trim() == "8") && (DateTime.TryParse(Expire, out DateTime expireDate)))
                    if (expireDate >= DateTime.Now)
                        return false;
                return true;
            }
        }
        public override string ToString()
        {
            // Joins the fields with "|" in the order Status, Expire, Key.
            return Status + "|" + Expire + "|" + Key;
        }
    }
}
