/*
 * Asks the config server for overrides before startup goes on, and always completes with Success,
 * so a skipped or failed request never stops the start sequence. Offline, it completes at once.
 * Otherwise it sends env, app name, channel and local version, and on a reply with no error passes
 * the parsed JSON to Config.OverrideFromServer.
 */
using System.Collections.Generic;
using Core;
using Framework;
using MiniJSON;
using UnityEngine;

namespace GalmeVia.Scripts.Start
{
    public class InitConfigFromServer : Command
    {
        protected override void StartCommand()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                OnCompleted(Status.Success);
                return;
            }
            HttpRequest_JsonData req = new HttpRequest_JsonData(Config.UrlConfig);
            req.TimeOutSecond = 3;
            req.AddParameter("env", Config.Env);
            req.AddParameter("appName", "xbladdsub");
            req.AddParameter("channel", Config.ChannelId);
            req.AddParameter("ver", Config.LocalVersion);
            HttpManager.instance.Request(req, OnServerConfigLoaded);
        }

        private void OnServerConfigLoaded(HttpResponse response)
        {
            if (string.IsNullOrEmpty(response.error))
            {
                // The reply text must be a JSON object, since the parsed result is cast to a
                // dictionary.
                Dictionary<string, object> dict = (Dictionary<string, object>)Json.Deserialize(((HttpResponse_Lua)response).text);
                Core.Config.OverrideFromServer(dict);
            }

            OnCompleted(Status.Success);
        }
    }
}
