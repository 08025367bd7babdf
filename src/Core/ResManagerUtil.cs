/*
 * Static helpers that replace or extend the path, dependency and addon-pack data held by the
 * ResManager singleton. The Reset methods store the passed objects by reference, while the Add
 * methods call Add on the object already stored, so an Add needs an earlier Reset or other
 * assignment to have put a non-null object there. The three-argument overload sets all three
 * fields; the two-argument one leaves addon-pack data as it was.
 */
using Framework;

namespace Core
{
    public class ResManagerUtil
    {
        /// <summary>
        /// 重置梯度、依赖与AddonPack目录数据
        /// </summary>
        /// <param name="resPathData"></param>
        /// <param name="resDependData"></param>
        /// <param name="addonPackData"></param>
        public static void ResetAssetBundleSetting(ResPathData resPathData, ResDependData resDependData, AddonPackData addonPackData)
        {
            // Passed objects are stored as given, nulls included, with no copy made here.
            Singleton<ResManager>.instance.resPathData = resPathData;
            Singleton<ResManager>.instance.resDependData = resDependData;
            Singleton<ResManager>.instance.addonPackData = addonPackData;
        }
        
        /// <summary>
        /// 重置梯度与依赖数据
        /// </summary>
        /// <param name="resPathData"></param>
        /// <param name="resDependData"></param>
        public static void ResetAssetBundleSetting(ResPathData resPathData, ResDependData resDependData)
        {
            Singleton<ResManager>.instance.resPathData = resPathData;
            Singleton<ResManager>.instance.resDependData = resDependData;
        }

        /// <summary>
        /// 重置梯度数据
        /// </summary>
        /// <param name="resPathData"></param>
        public static void ResetResPathData(ResPathData resPathData)
        {
            Singleton<ResManager>.instance.resPathData = resPathData;
        }

        /// <summary>
        /// 重置依赖数据
        /// </summary>
        /// <param name="resDependData"></param>
        public static void ResetResDependData(ResDependData resDependData)
        {
            Singleton<ResManager>.instance.resDependData = resDependData;
        }

        /// <summary>
        /// 重置Addon-Pack依赖数据
        /// </summary>
        /// <param name="addonPackData"></param>
        public static void ResetAddonPackData(AddonPackData addonPackData)
        {
            Singleton<ResManager>.instance.addonPackData = addonPackData;
        }

        /// <summary>
        /// 添加梯度数据
        /// </summary>
        /// <param name="resPathData"></param>
        public static void AddResPathData(ResPathData resPathData)
        {
            // Merges into the stored object through its own Add, so the object handed earlier to
            // ResetResPathData or ResetAssetBundleSetting is changed in place.
            Singleton<ResManager>.instance.resPathData.Add(resPathData);
        }

        /// <summary>
        /// 添加依赖数据
        /// </summary>
        /// <param name="resDependData"></param>
        public static void AddResDependData(ResDependData resDependData)
        {
            // Same in-place merge for dependency data.
            Singleton<ResManager>.instance.resDependData.Add(resDependData);
        }

        /// <summary>
        /// 添加Addon-Pack依赖数据
        /// </summary>
        /// <param name="addonPackData"></param>
        public static void AddAddonPackData(AddonPackData addonPackData)
        {
            Singleton<ResManager>.instance.addonPackData.Add(addonPackData);
        }
    }
}
