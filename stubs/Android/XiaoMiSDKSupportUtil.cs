// Stand-in for the ad SDK's Java class com.xiao.mi.XiaoMiSDKSupportUtil, reached through
// AndroidJavaClass. Ad services are not rebuilt: it takes init, and answers a rewarded video
// request at once as a watched ad would, through UnitySendMessage ("failed" before init).
using com.unity3d.player;
using UnityEngine;

namespace com.xiao.mi
{
    public static class XiaoMiSDKSupportUtil
    {
        private static string appId;

        public static void init(string id, string key, string secret)
        {
            appId = id;
            Debug.Log("[ad sdk] init " + id);
        }

        public static void showRewardVideoAd(string gameObjectName, string methodName)
        {
            Debug.Log("[ad sdk] reward video for " + appId);
            UnityPlayer.UnitySendMessage(gameObjectName, methodName, appId == null ? "failed" : "succeed");
        }
    }
}
