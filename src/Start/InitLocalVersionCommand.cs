/*
 * Startup command that settles which version the installed content has. It loads the app's
 * version.txt, sets file paths from that version, then loads the local version.txt. When the local
 * file fails to load or its version differs, the install is marked new, the app cache directory is
 * deleted and the app version stands in as local. Both versions then go into the start context and
 * Config before the command reports success.
 */
using Core;
using Framework;

namespace Start
{
    public class InitLocalVersionCommand : Command
    {
        private string _urlLocalVersion;
        private string _urlAppVersion;
        private Version _localVersion;
        private Version _appVersion;

        protected override void StartCommand()
        {
            LoadAppVersion();
        }

        private void LoadAppVersion()
        {
            _urlAppVersion = FileUtil.GetAppFileUrl("version.txt");
            Singleton<ResManager>.instance.Load(_urlAppVersion, ResStorageType.Remote, OnAppVersionLoaded);
        }

        private void OnAppVersionLoaded(YResource resource)
        {
            _appVersion = new Version();
            _appVersion.Decode(resource.GetText());
            FileConfig.SetupPathByVersion(_appVersion.version);
            LoadLocalVersion();
        }

        private void LoadLocalVersion()
        {
            _urlLocalVersion = FileUtil.GetLocalFileUrl("version.txt");
            Singleton<ResManager>.instance.Load(_urlLocalVersion, ResStorageType.Remote, OnLocalVersionLoaded);
        }

        private void OnLocalVersionLoaded(YResource resource)
        {
            if (string.IsNullOrEmpty(resource.error))
            {
                _localVersion = new Version();
                _localVersion.Decode(resource.GetText());
            }

            // A load error leaves _localVersion null, which is handled the same way as a version
            // mismatch.
            if (_localVersion == null || _appVersion.version != _localVersion.version)
            {
                Config.IsInstallNewApp = true;
                FileUtil.DeleteDirectory(FileConfig.AppCache);
                _localVersion = _appVersion;
            }

            var context = (StartContext) _context;
            context.appVersion = _appVersion;
            context.localVersion = _localVersion;
            Config.AppVersion = _appVersion.version;
            Config.LocalVersion = _localVersion.version;
            // The resource version is the last entry of the local resource list, or the local
            // version when that list is empty.
            if (_localVersion.listResVersion.Count > 0)
            {
                Config.ResVersion = _localVersion.listResVersion[_localVersion.listResVersion.Count - 1].version;
            }
            else
            {
                Config.ResVersion = Config.LocalVersion;
            }

            OnCompleted(Command.Status.Success);
        }
    }
}
