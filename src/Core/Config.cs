/*
 * Holds app-wide settings as static fields, filled from JSON text by Decode and DecodeChannel or
 * from a parsed dictionary by OverrideFromServer. Decode or OverrideFromServer has to run first,
 * because they create the Urls and HttpServers maps that DecodeChannel and the getters read and
 * write. All lookups except GetAppUrl use the dictionary indexer, so a missing key throws
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Core
{
    public class Config
    {
        public static string UrlConfig;
        public static Dictionary<string, object> HttpServers;
        public static Dictionary<string, object> Urls;

        public static string ChannelId;
        public static string WeChatAppId;
        public static string BaiDuAppKey;
        public static string ByteDanceAppId;
        
        public static string Env;
        public static bool IsDevMode = false;    //是否开发模式
        /// <summary>
        /// 20:9 and 4:3 bound the allowed range of screen aspect ratios.
        /// </summary>
        public static float MaxAspect = 20F / 9F;
        public static float MinAspect = 4F / 3F;
        public static float PreferResolutionWidth = 1600; //优先设计尺寸
        public static float PreferResolutionHeight = 960;//优先设计尺寸
        public static float UnitPerPixel = 0.01F;
        public static float UI_MatchWidthOrHeight = 0;
        public static int TargetFrameRate = 30;
        public static string PhotoSavePath = "temp";
        public static string PhotoSaveName = "user_icon.png";
        public static string LatestVersion = "0.0.0";
        public static string AppVersion = "0.0.0";
        public static string LocalVersion = "0.0.0";
        public static string ResVersion = "0.0.0";
        public static bool IsInstallNewApp = false;
        public static bool IsInAudit = true;

        // 家长app/少儿app（错题集、表现、预约）的关闭开关
        public static bool IsFamilyAppsOn = false;

        public static void Decode(string args)
        {
            // Expects a JSON object with env, config, httpServer and url keys; the parsed inner
            // dictionaries are stored as they are, so SetAppUrl later writes into that same
            // object.
            var configJO = Json.Deserialize(args) as Dictionary<string, object>;
            Env = configJO["env"].ToString();
            UrlConfig = configJO["config"].ToString();
            HttpServers = (Dictionary<string, object>)configJO["httpServer"];
            Urls = (Dictionary<string, object>)configJO["url"];
        }

        public static void OverrideFromServer(Dictionary<string, object> configJO)
        {
            // Both maps are replaced whole, so an appUrl or appVersionFile set earlier by
            // DecodeChannel is gone unless the new url map carries it.
            HttpServers = (Dictionary<string, object>)configJO["httpServer"];
            Urls = (Dictionary<string, object>)configJO["url"];

            if (configJO.ContainsKey("familyAppsOn"))
            {
                // The value is read through its string form, so a JSON number 1 or the string "1"
                // turns the flag on, other integers turn it off, and non-numeric text throws
                // FormatException.
                IsFamilyAppsOn = Convert.ToInt32(configJO["familyAppsOn"].ToString()) == 1;
            }
        }

        public static void DecodeChannel(string args)
        {
            var configJO = Json.Deserialize(args) as Dictionary<string, object>;
            ChannelId = configJO["channelId"].ToString();
            // A missing or null version leaves the appVersionFile entry as it was.
            if (configJO.ContainsKey("version") && configJO["version"] != null)
            {
                Urls["appVersionFile"] = configJO["version"].ToString();
            }
            SetAppUrl(configJO["appUrl"].ToString());
            // Each section must be a nested object holding the named key, or the cast or the
            // lookup throws.
            WeChatAppId = ((Dictionary<string, object>)configJO["wechat"])["appId"].ToString();
            BaiDuAppKey = ((Dictionary<string, object>)configJO["baidu"])["appKey"].ToString();
            ByteDanceAppId = ((Dictionary<string, object>)configJO["byteDance"])["appId"].ToString();
        }

        public static void SetAppUrl(string appUrl)
        {
            // Inserts or overwrites, so repeated calls never fail on an existing key.
            if (Urls.ContainsKey("appUrl"))
            {
                Urls["appUrl"] = appUrl;
            }
            else
            {
                Urls.Add("appUrl", appUrl);
            }
        }

        public static string GetAppUrl()
        {
            if (Urls.ContainsKey("appUrl"))
            {
                return Urls["appUrl"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        public static string GetHttpServer(string key)
        {
            return HttpServers[key].ToString();
        }

        public static string GetUrl(string key)
        {
            return Urls[key].ToString();
        }
    }
}
