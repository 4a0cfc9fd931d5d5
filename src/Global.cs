using UnityEngine;

/// <summary>
/// Process-wide values, reached as Global.Instance or SingletonProvider&lt;Global&gt;.Instance
/// (one object).
/// </summary>
public class Global
{
    public const int ALCHEMY_LEVEL_MAX = 10;

    public GlobalPlayer mPlayer = new GlobalPlayer();
    public bool m_loginNameIsMobageId = false;
    public int m_mobageCallbackNumber = 0;
    public int mSelectRoleId;
    public string mInputName;

    public static Global Instance
    {
        get { return SingletonProvider<Global>.Instance; }
    }

    public DeviceOSType GetDeviceOSType()
    {
        switch (Application.platform) {
            case RuntimePlatform.IPhonePlayer:
                return DeviceOSType.iOS;
            case RuntimePlatform.Android:
                return DeviceOSType.Android;
        }
        return DeviceOSType.None;
    }

    /// <summary>
    /// The signed-in Mobage user; the fields stay null without a Mobage sign-in.
    /// </summary>
    public MobageUserInfo GetMobageUserInfo()
    {
        MobageUserInfo info = new MobageUserInfo();
        if (MobageClient.Instance != null) {
            info.m_userId = MobageClient.Instance.UserId;
            info.m_userName = MobageClient.Instance.UserName;
        }
        return info;
    }
}
