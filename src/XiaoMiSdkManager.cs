using UnityEngine;

public class XiaoMiSdkManager : AndroidManager {
    protected override string javaClassName
    {
        get
        {
            return "com.xiao.mi.XiaoMiSDKSupportUtil";
        }
    }

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
