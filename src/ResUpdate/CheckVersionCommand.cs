/*
 * Works out which version to treat as the latest and records it in the start context and in
 * Config. One remote version file is loaded, or skipped when offline. Its result, or the app's own
 * version if that result is missing, is compared with the app version, and UpdateConfig publishes
 * the choice before the command completes with Success. An app URL carried by the fetched version,
 * or by the fallback app version, is stored through Config.SetAppUrl for the download prompts.
 */
using Core;
using Framework;
using Start;

namespace ResUpdate
{
    /// <summary>
    /// 检查资源包版本（或者apk更新）
    /// </summary>
    public class CheckVersionCommand: Command
    {
        private SplashLoadingView _loadingView;
        private string _urlVersion;

        private Version _latestVersion;
        private Version _localVersion;
        private Version _appVersion;

        /// <summary>
        /// Counts pending loads: it is set to 1 for the single version request, and CheckVersion
        /// acts only once it drops to zero.
        /// </summary>
        private int _semaphore; //保证所有请求完成后再开始下一步

        protected override void StartCommand()
        {
            StartContext context = (StartContext)_context;

            _localVersion = context.localVersion;
            _appVersion = context.appVersion;

            _semaphore = 1;

            _loadingView = context.loadingView;

            LoadLatestVersion();
        }

        private void LoadLatestVersion()
        {
            // 断网的情况
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                // Passing null takes the same path as a failed load, so CheckVersion falls back to
                // the app version.
                OnLatestVersionLoaded(null);
                return;
            }
            
            // 服务器最新版本
            _urlVersion = Core.Config.Urls["appVersionFile"] + "?" + System.DateTime.Now.Ticks;
            ResManager.instance.Load(_urlVersion, ResStorageType.Remote, OnLatestVersionLoaded);
        }

        private void OnLatestVersionLoaded(YResource resource)
        {
            _urlVersion = null;
            // A null resource (offline) or any load error leaves _latestVersion null.
            if (resource != null && resource.error == null)
            {
                _latestVersion = new Version();
                _latestVersion.Decode(resource.GetText());
                if (!string.IsNullOrEmpty(_latestVersion.appUrl))
                    Config.SetAppUrl(_latestVersion.appUrl);
            }

            CheckVersion();
        }

        private void CheckVersion()
        {
            _semaphore--;
            if (_semaphore <= 0)
            {
                if (_latestVersion == null)
                {
                    _latestVersion = _appVersion;
                    if (!string.IsNullOrEmpty(_appVersion.appUrl))
                        Config.SetAppUrl(_appVersion.appUrl);
                }

                // When CompareVersion(latest, app) returns true, the app version replaces the
                // fetched one. Both branches then call UpdateConfig.
                if (Version.CompareVersion(_latestVersion.version, _appVersion.version))
                {
                    _latestVersion = _appVersion;
                    UpdateConfig();
                }
                else
                {
                    UpdateConfig();
                }
            }
        }

        
        /// <summary>
        /// Writes the chosen version to the context for later steps and its version string to
        /// Config, then completes the command.
        /// </summary>
        private void UpdateConfig()
        {
            ((StartContext) _context).latestVersion = _latestVersion;
            Config.LatestVersion = _latestVersion.version;
            OnVersionProgressCompleted();
        }
        
        private void OnVersionProgressCompleted()
        {
            OnCompleted(Status.Success);
        }

        #region 提示下载新版本

        private void ShowForceDownloadNewVersionTips()
        {
            ResUpdateConfirmView prompt = new ResUpdateConfirmView();
            prompt.Show("资源更新", "全新版本已经发布，请更新后再体验内容。点击确认按钮，进行下一步。",
                "确定", JumpToDownloadApp);
        }
        
        private void ShowSelectDownloadNewVersionTips()
        {
            ResUpdateSelectView prompt = new ResUpdateSelectView();
            prompt.Show("资源更新", "全新版本已经发布，请更新后再体验内容。点击确认按钮，进行下一步。",
                "确定", "取消", JumpToDownloadApp, ContinousWithAppVersion);
        }

        private void JumpToDownloadApp()
        {
            // Opens the app URL held by Config, which this command may have set from the version
            // data.
            UnityEngine.Application.OpenURL(Config.GetAppUrl());
        }

        /// <summary>
        /// Declining the update keeps the app version as latest and finishes the same way as the
        /// no-update path.
        /// </summary>
        private void ContinousWithAppVersion()
        {
            _latestVersion = _appVersion;
            UpdateConfig();
        }

        #endregion

    }
}
