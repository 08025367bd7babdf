/*
 * Clears addon packages that the installed app now bundles from local share storage. It loads the
 * locally saved addon package table and the app's built-in addon detail list together. Then, for
 * each built-in addon, it removes that addon's entry from the local table and deletes its program
 * and resource folders. The updated local table is written back to the same relative path it was
 * read from, and a two-count countdown lets either file arrive first.
 */
using System.IO;
using Framework;

namespace ResUpdate
{
    /// <summary>
    /// 删除多余的加载包数据
    /// 当安装包中的加载包版本更新高于本地存储的加载包版本时
    /// 原先本地存储的加载包会被打包进入新的安装包覆盖
    /// 这里需要把本地多余的加载包数据清除
    /// </summary>
    public class RemoveUnuseAddonPackageData : Command
    {
        private const string LocalAddonPackagesDataPath = "Res/addon/addonPackageData.bytes";
        private const string AddonDetailDataPath = "Res/addonDetailData.bytes";
        private int _semaphore;
        private string _urlBuildInAddonDetailData;
        private string _urlLocalAddonPackageData;
        private BuildInAddonData _buildInAddonData;
        private AddonPackData _localAddonPackData;

        protected override void StartCommand()
        {
            _semaphore = 2;
            // The local table comes from the share storage folder and the detail list comes from
            // the app's own files, so the two URLs point at different roots.
            _urlLocalAddonPackageData = FileUtil.GetLocalShareFileUrl(LocalAddonPackagesDataPath);
            _urlBuildInAddonDetailData = FileUtil.GetAppFileUrl(AddonDetailDataPath);
            ResManager.instance.Load(_urlLocalAddonPackageData, ResStorageType.Remote, OnLocalAddonPackageLoaded);
            ResManager.instance.Load(_urlBuildInAddonDetailData, ResStorageType.Remote,OnBuildInAddonDetailDataLoaded);
        }

        private void OnLocalAddonPackageLoaded(YResource resource)
        {
            _urlLocalAddonPackageData = null;
            // A missing or unreadable local table is tolerated: on error the field stays null, and
            // both the entry removal and the final save are skipped.
            if (string.IsNullOrEmpty(resource.error))
            {
                _localAddonPackData = new AddonPackData();
                _localAddonPackData.Decode(resource.GetBytes());
            }

            CheckComplete();
        }

        private void OnBuildInAddonDetailDataLoaded(YResource resource)
        {
            _urlBuildInAddonDetailData = null;
            _buildInAddonData = new BuildInAddonData();
            _buildInAddonData.Decode(resource.GetBytes());
            CheckComplete();
        }

        private void CheckComplete()
        {
            _semaphore--;
            if (_semaphore <= 0)
            {
                // Each pair maps a pack key to the resource paths it owns. Every path is deleted
                // under both the addon program folder and the resource folder, even when there is
                // no local table.
                foreach (var pair in _buildInAddonData.GetAllListResPath())
                {
                    if (_localAddonPackData != null)
                    {
                        _localAddonPackData.RemovePack(pair.Key);
                    }

                    var listRes = pair.Value;
                    for (int i = 0, n = listRes.Count; i < n; i++)
                    {
                        var resPath = listRes[i];
                        FileUtil.DeleteDirectory(FileConfig.LocalShareAddonProgramPath + "/" + resPath);
                        FileUtil.DeleteDirectory(FileConfig.LocalShareResPath + "/" + resPath);
                    }
                }

                if (_localAddonPackData != null)
                {
                    FileUtil.SaveFile(Path.Combine(FileConfig.LocalSharePath, LocalAddonPackagesDataPath), _localAddonPackData.Encode());
                }
                
                OnCompleted(Status.Success);
            }
        }
    }
}
