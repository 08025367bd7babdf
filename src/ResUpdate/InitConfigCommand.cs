/*
 * Loads config.txt and then channel.txt through the resource manager, decoding each into the
 * global config. The channel file is requested only after the main config is decoded and the log
 * reporter start has been tried.
 */
using Core;
using Framework;

namespace ResUpdate
{
    /// <summary>
    /// 初始化配置数据
    /// 如果已存在沙盒映射到本地的配置 则加载沙盒覆盖替换文件
    /// </summary>
    public class InitConfigCommand : Command
    {
        private string _urlConfig;
        private string _urlChannelConfig;

        protected override void StartCommand()
        {
            _urlConfig = FileUtil.GetFileUrl("config.txt");
            _urlChannelConfig = FileUtil.GetFileUrl("channel.txt");
            ResManager.instance.Load(_urlConfig, ResStorageType.Remote, OnConfigLoaded);
        }

        private void OnConfigLoaded(YResource resource)
        {
            Config.Decode(resource.GetText());
            var starter = MonoSingleton<Starter>.instance;
            starter.TryStartupLogReporter();

            // Starting the second load here keeps channel decoding strictly after the main config
            // decode.
            ResManager.instance.Load(_urlChannelConfig, ResStorageType.Remote, OnChannelConfigLoaded);
        }

        private void OnChannelConfigLoaded(YResource resource)
        {
            Config.DecodeChannel(resource.GetText());
            OnCompleted(Status.Success);
        }
    }
}
