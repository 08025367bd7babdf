/*
 * Loads three binary tables (asset paths, dependencies and addon packages) in parallel and decodes
 * each in its own callback. Once the last callback arrives, it hands all three to the asset-bundle
 * settings. A countdown field tracks the outstanding loads, so the callbacks may arrive in any
 * order.
 */
using Core;
using Framework;

namespace ResUpdate
{
    /// <summary>
    /// 初始化文件数据
    /// 如果已存在沙盒映射到本地的文件信息则加载沙盒覆盖替换文件
    /// </summary>
    public class InitResManagerCommand : Command
    {
        /// <summary>
        /// Reset to 3 before the loads start, so each of the three callbacks decrements it once.
        /// </summary>
        private int _semaphore;
        private string _urlAssetData;
        private string _urlDependenciesData;
        private string _urlAddonPackageData;
        private ResPathData _resPathData;
        private ResDependData _dependData;
        private AddonPackData _addonPackData;

        protected override void StartCommand()
        {
            _semaphore = 3;

            // Each path is resolved by FileUtil.GetFileUrl, the same helper InitConfigCommand uses
            // for its text files.
            _urlAssetData = FileUtil.GetFileUrl("Res/assetPathData.bytes");
            _urlDependenciesData = FileUtil.GetFileUrl("Res/dependenciesData.bytes");
            _urlAddonPackageData = FileUtil.GetFileUrl("Res/addonPackageData.bytes");

            ResManager.instance.Load(_urlAssetData, ResStorageType.Remote, OnAssetDataLoaded);
            ResManager.instance.Load(_urlDependenciesData, ResStorageType.Remote, OnDependenciesDataLoaded);
            ResManager.instance.Load(_urlAddonPackageData, ResStorageType.Remote, OnAddonPackageDataLoaded);
        }

        private void OnAssetDataLoaded(YResource resource)
        {
            _resPathData = new ResPathData();
            _resPathData.Decode(resource.GetBytes());
            CheckComplete();
        }

        private void OnDependenciesDataLoaded(YResource resource)
        {
            _dependData = new ResDependData();
            _dependData.Decode(resource.GetBytes());
            CheckComplete();
        }

        private void OnAddonPackageDataLoaded(YResource resource)
        {
            _addonPackData = new AddonPackData();
            _addonPackData.Decode(resource.GetBytes());
            CheckComplete();
        }

        private void CheckComplete()
        {
            // After the third decrement the count reaches 0 and every callback has assigned its
            // decoded table, so the reset receives all three objects.
            _semaphore--;
            if (_semaphore <= 0)
            {
                ResManagerUtil.ResetAssetBundleSetting(_resPathData, _dependData, _addonPackData);
                OnCompleted(Status.Success);
            }
        }
    }
}
