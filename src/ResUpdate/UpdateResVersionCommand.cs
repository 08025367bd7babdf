/*
 * Downloads and unpacks incremental resource packs when the local version string matches the
 * latest one but lists fewer resource versions. It sums the sizes of the missing packs and asks
 * the user through either a forced confirm dialog or an optional select dialog. It then fetches
 * packs one at a time, unzips each into the local folder and records each in version.txt before
 * moving on. A per-frame tick watches the unzipper and drives the progress bar, and every path
 * ends in CompleteResUpdate.
 */
using Framework;
using Start;
using UnityEngine;

namespace ResUpdate
{
    public class UpdateResVersionCommand : Command
    {
        private SplashLoadingView _loadingView;
        private SplashLoadingUpdateUnit _updateUnit;
        private ResLoader _resLoaderProgress;
        private Version _latestVersion;
        private Version _localVersion;
        private Version _appVersion;

        /// <summary>
        /// Index into the latest version list of the pack being processed; it starts at the local
        /// count and stops at the latest count.
        /// </summary>
        private int _resVersionIndex;
        private string _urlResVersion;
        private int _localResVersionCount;
        private int _latestResVersionCount;
        private int _versionCount;
        private float _totalSize;
        /// <summary>
        /// Sum of the sizes of packs already unzipped; the loader's bytes for the pack in flight
        /// are added on top for the bar.
        /// </summary>
        private float _currentSize;
        private DirectoryUnzipper _unzipper;

        protected override void StartCommand()
        {
            if (Core.Config.IsInAudit)
            {
                OnCompleted(Status.Success);
            }
            else
            {
                var startContext = (StartContext)_context;
                _loadingView = startContext.loadingView;
                _updateUnit = _loadingView.updateUnit;
                _latestVersion = startContext.latestVersion;
                _localVersion = startContext.localVersion;
                _appVersion = startContext.appVersion;
                _localResVersionCount = _localVersion.listResVersion.Count;
                _latestResVersionCount = _latestVersion.listResVersion.Count;

                // Example: if local lists 3 res versions and latest lists 5 under the same version
                // string, the packs at index 3 and 4 are fetched and _versionCount is 2. A
                // different version string, or no extra entries, goes straight to completion.
                if (_localVersion.version.Equals(_latestVersion.version) && _localResVersionCount < _latestResVersionCount) //完全匹配
                {
                    _resVersionIndex = _localResVersionCount;
                    _versionCount = _latestResVersionCount - _localResVersionCount;

                    var forceUpdate = false; //增量包中有任意包设置为强制升级 才使用强制升级显示
                    var totalSize = 0L;
                    for (int i = _resVersionIndex; i < _latestResVersionCount; i++)
                    {
                        var resVersion = _latestVersion.listResVersion[i];
                        if (resVersion.forceUpdate)
                        {
                            forceUpdate = true;
                        }

                        totalSize += resVersion.size;
                    }

                    _currentSize = 0;
                    _totalSize = totalSize;

                    if (forceUpdate)
                    {
                        ShowForceUpdateView();
                    }
                    else
                    {
                        // Cancel in the select dialog goes straight to CompleteResUpdate and keeps
                        // the local resources; the forced dialog has only a confirm button.
                        ShowSelectUpdateView();
                    }
                }
                else
                {
                    CompleteResUpdate();
                }
            }
        }

        private void ShowForceUpdateView()
        {
            var resUpdateConfirmView = new ResUpdateConfirmView();
            var size = DownloadSizeUtil.GetSizeFormatString(_totalSize);
            resUpdateConfirmView.Show("资源更新",
                string.Format("您当前的版本过低，必须进行资源更新，大约需要{0}流量。建议在wifi环境下更新，点击“确认”开始进行更新", size), "确认",
                StartLoadResVersion);
        }

        private void ShowSelectUpdateView()
        {
            var resUpdateSelectView = new ResUpdateSelectView();
            var size = DownloadSizeUtil.GetSizeFormatString(_totalSize);
            resUpdateSelectView.Show("资源更新", string.Format("有新资源更新，大约需要{0}流量。建议在wifi环境下更新，点击“确认”进行更新。", size), "确认", "取消",
                StartLoadResVersion, CompleteResUpdate);
        }

        private void StartLoadResVersion()
        {
            _updateUnit.SetActive(true);
            _updateUnit.Reset();
            _updateUnit.SetProgress(0, (int)_totalSize);
            // The tick listener is added before the first load and is removed either on a load
            // error or after the last pack.
            Scheduler.instance.AddFrameListener(1, OnTick);
            LoadNextResVersion();
        }

        private void LoadNextResVersion()
        {
            var resVersion = _latestVersion.listResVersion[_resVersionIndex];
            _urlResVersion = string.Format("{0}/{1}", _latestVersion.resUrl, resVersion.url);
            _resLoaderProgress = ResManager.instance.Load(_urlResVersion, ResStorageType.Remote, OnResVersionLoaded);
        }

        private void OnResVersionLoaded(YResource resource)
        {
            _resLoaderProgress = null;
            // A failed download ends the sequence, still reporting success, and packs already
            // unpacked stay recorded locally.
            if (resource.error == null)
            {
                _unzipper = new DirectoryUnzipper(resource.GetBytes(), FileConfig.LocalPath);
                _unzipper.Start();
            }
            else
            {
                Scheduler.instance.RemoveFrameListener(OnTick);
                CompleteResUpdate();
            }
        }

        private void OnTick(float deltaTime)
        {
            // The tick polls isDone once per frame and only then starts the next pack's load, so
            // only one unzipper exists at a time.
            if (_unzipper != null && _unzipper.isDone)
            {
                _unzipper = null;
                var resVersion = _latestVersion.listResVersion[_resVersionIndex];
                _currentSize += resVersion.size;

                SaveLoadedResVersionToLocal();
                _resVersionIndex++;
                if (_resVersionIndex >= _latestResVersionCount)
                {
                    OnAllResVersionUpdate();
                }
                else
                {
                    LoadNextResVersion();
                }
            }

            if (_resLoaderProgress != null)
            {
                _resLoaderProgress.GetProgress(out var loadedSize, out var totalSize);
                // Example: with 2,000,000 bytes of earlier packs done and 300,000 bytes loaded of
                // the current pack, the bar is set to 2,300,000 out of the total cast to int.
                var progressSize = (int)_currentSize + loadedSize;
                var showTotalSize = (int)_totalSize;
                _updateUnit.SetProgress(progressSize, showTotalSize);
            }
        }

        private void SaveLoadedResVersionToLocal()
        {
            // Each finished pack is appended to the local version and saved at once, so a later
            // run starts from the next missing index.
            _localVersion.listResVersion.Add(_latestVersion.listResVersion[_resVersionIndex]);
            Core.Config.ResVersion = _localVersion.listResVersion[_localVersion.listResVersion.Count - 1].version;
            FileUtil.SaveFile(FileConfig.LocalPath + "/version.txt", _localVersion.Encode());
        }

        private void OnAllResVersionUpdate()
        {
            Scheduler.instance.RemoveFrameListener(OnTick);
            FileUtil.SaveFile(FileConfig.LocalPath + "/version.txt", _latestVersion.Encode());
            Core.Config.ResVersion = _latestVersion.listResVersion[_latestVersion.listResVersion.Count - 1].version;
            // If the bar is still animating, completion waits for its progress-completed event.
            if (_updateUnit.IsProgressing())
            {
                _updateUnit.EventProgressCompleted += CompleteResUpdate;
            }
            else
            {
                CompleteResUpdate();
            }
        }

        private void CompleteResUpdate()
        {
            _loadingView.SetVersion(Core.Config.AppVersion, Core.Config.ResVersion);
            _updateUnit.SetActive(false);
            OnCompleted(Status.Success);
        }

        private void QuitApp()
        {
            Application.Quit();
        }
    }
}
