using System;
using System.Collections.Generic;
using MiniJSON;

namespace Framework
{
    /// <summary>
    /// A version file (JSON text): the app version, its download link, the base url of resource
    /// packages, and the resource versions installed or offered on top of the app version, oldest
    /// first.
    /// </summary>
    public class Version
    {
        public string version;
        public string appUrl;
        public string resUrl;
        public List<ResVersion> listResVersion = new List<ResVersion>();

        /// <summary>
        /// True when version a is lower than version b, comparing dotted numbers from the left;
        /// a missing part counts as 0.
        /// </summary>
        public static bool CompareVersion(string a, string b)
        {
            var partsA = a.Split('.');
            var partsB = b.Split('.');
            for (int i = 0, n = Math.Max(partsA.Length, partsB.Length); i < n; i++)
            {
                var numberA = i < partsA.Length ? int.Parse(partsA[i]) : 0;
                var numberB = i < partsB.Length ? int.Parse(partsB[i]) : 0;
                if (numberA != numberB)
                {
                    return numberA < numberB;
                }
            }

            return false;
        }

        public void Decode(string text)
        {
            var dict = (Dictionary<string, object>)Json.Deserialize(text);
            version = dict["version"].ToString();
            appUrl = GetString(dict, "appUrl");
            resUrl = GetString(dict, "resUrl");
            listResVersion.Clear();
            if (dict.TryGetValue("listResVersion", out var list) && list != null)
            {
                foreach (Dictionary<string, object> item in (List<object>)list)
                {
                    var resVersion = new ResVersion();
                    resVersion.version = item["version"].ToString();
                    resVersion.url = GetString(item, "url");
                    resVersion.size = item.TryGetValue("size", out var size) ? Convert.ToInt64(size) : 0;
                    resVersion.forceUpdate = item.TryGetValue("forceUpdate", out var force) && Convert.ToBoolean(force);
                    listResVersion.Add(resVersion);
                }
            }
        }

        public string Encode()
        {
            var list = new List<object>();
            foreach (var resVersion in listResVersion)
            {
                list.Add(new Dictionary<string, object>
                {
                    {"version", resVersion.version},
                    {"url", resVersion.url},
                    {"size", resVersion.size},
                    {"forceUpdate", resVersion.forceUpdate},
                });
            }

            var dict = new Dictionary<string, object>
            {
                {"version", version},
                {"appUrl", appUrl},
                {"resUrl", resUrl},
                {"listResVersion", list},
            };
            return Json.Serialize(dict);
        }

        private static string GetString(Dictionary<string, object> dict, string key)
        {
            return dict.TryGetValue(key, out var value) && value != null ? value.ToString() : null;
        }
    }

    /// <summary>
    /// One resource package: its version, its url under Version.resUrl, its size in bytes and
    /// whether the update must be taken.
    /// </summary>
    public class ResVersion
    {
        public string version;
        public string url;
        public long size;
        public bool forceUpdate;
    }
}
