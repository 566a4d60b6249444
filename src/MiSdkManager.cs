/*
 * The ad SDK's entry point. Instance reaches the XiaoMiSdkManager bridge, made on first use. Init
 * hands the SDK the ConstantManager parameters; SetMessage asks it for a rewarded video ad, whose
 * result the SDK sends to GetObjUse.FromAndroidADResulg on "AllNeedObj".
 */
using UnityEngine;

public class MiSdkManager
{
    private static MiSdkManager instance;
    private XiaoMiSdkManager sdkManager;

    public static MiSdkManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MiSdkManager();
            }
            return instance;
        }
    }

    private XiaoMiSdkManager SdkManager
    {
        get
        {
            if (sdkManager == null)
            {
                sdkManager = new GameObject("XiaoMiSdkManager").AddComponent<XiaoMiSdkManager>();
            }
            return sdkManager;
        }
    }

    /// <summary>
    /// 小米SDK的初始化
    /// </summary>
    public void Init()
    {
        SdkManager.CallStatic("init", ConstantManager.XIAOMISDKID, ConstantManager.XIAOMISDKKEY,
            ConstantManager.XIAOMISDKSecret);
    }

    /// <summary>
    /// 播放激励视频广告，结果返回给AllNeedObj的FromAndroidADResulg
    /// </summary>
    public void SetMessage()
    {
        SdkManager.CallStatic("showRewardVideoAd", "AllNeedObj", "FromAndroidADResulg");
    }
}
