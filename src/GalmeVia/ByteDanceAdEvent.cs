/*
 * Holds the names of banner and rewarded-video ad events, each equal to its own field name. The
 * fields are static but not readonly, so any code can reassign them at runtime.
 */
namespace GalmeVia
{
    public class ByteDanceAdEvent
    {
        public static string OnBannerAdShow = "OnBannerAdShow"; //广告展示 
        public static string OnBannerAdClick = "OnBannerAdClick"; //广告点击   
        public static string OnBannerAdClose = "OnBannerAdClose"; //广告关闭
        public static string OnRewardAdShow = "OnRewardAdShow"; //激励视频广告展示
        public static string OnRewardAdVideoBarClick = "OnRewardAdVideoBarClick"; //激励视频广告点击
        public static string OnRewardAdClose = "OnRewardAdClose"; //激励视频广告关闭 
        public static string OnRewardVideoComplete = "OnRewardVideoComplete"; //激励视频播放完成
        public static string OnRewardAdVerify = "OnRewardAdVerify"; //激励视频播放完成验证
        public static string OnRewardAdError = "OnRewardAdError"; //激励视频广告加载失败
    }
}
