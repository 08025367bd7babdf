/*
 * Loads a remote status file for the current resource version and sets Config.IsInAudit from its
 * "status" field, completing with Success whether or not the load worked.
 */
using System;
using System.Collections.Generic;
using Core;
using Framework;
using MiniJSON;

namespace ResUpdate
{
    /// <summary>
    /// 检查状态
    /// </summary>
    public class CheckIsInAuditCommand : Command
    {
        protected override void StartCommand()
        {
            string finalUrlAuditStatus = string.Format(UrlAuditStatus, Config.ResVersion);
            // The tick count is added as a query string so each request uses a fresh URL rather
            // than a cached file.
            ResManager.instance.Load(finalUrlAuditStatus + "?" + DateTime.Now.Ticks, 
                ResStorageType.Remote, OnAuditStatusLoaded);
        }

        private static string UrlAuditStatus = "https://res.example/xbladdsub/check/applestore/{0}/status.txt";

        private void OnAuditStatusLoaded(YResource resource)
        {
            if (string.IsNullOrEmpty(resource.error))
            {
                string resText = resource.GetText();
                Dictionary<string, object> dict = (Dictionary<string, object>)Json.Deserialize(resText);
                int isInAudit = Convert.ToInt32(dict["status"].ToString());
                
                // Only a status of 1 turns audit mode on; for example "0" gives false. On a load
                // error IsInAudit keeps its earlier value.
                Config.IsInAudit = isInAudit == 1;
            }
            OnCompleted(Status.Success);
        }
    }
}
