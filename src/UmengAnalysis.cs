/*
 * Wraps Umeng analytics calls for the app. Awake publishes the component as instance and starts
 * the SDK once per process through the static IsAppFirstStart flag; Start and OnDestroy bracket a
 * page view named after the loaded scene, and the public helpers prefix ids to form event names
 * such as Game_3.
 */
using UnityEngine;
using Umeng;

public class UmengAnalysis : MonoBehaviour {
    public const string APP_KEY_ANDROID = "YOUR_UMENG_ANDROID_APP_KEY";
    public const string APP_KEY_IPHONE = "YOUR_UMENG_IPHONE_APP_KEY";
	public static UmengAnalysis instance = null;
    static bool IsAppFirstStart = true;
	// Use this for initialization
	void Awake()
	{
		instance = this;
        if (IsAppFirstStart)
        {
            Analytics.StartWithAppKeyAndChannelId(APP_KEY_ANDROID, ParentStaticData.getInstance().APP_CHANEL);
            Analytics.SetLogEnabled(true);
            IsAppFirstStart = false;
        }
        
	}
    void Start()
    {
        print("......start:" + Application.loadedLevelName);
        Analytics.PageBegin(Application.loadedLevelName);
    }
    void Update()
    {
    }

    void OnDestroy()
    {
        print("......end:" + Application.loadedLevelName);
        Analytics.PageEnd(Application.loadedLevelName);
    }

    public void userLogin(string userId)
    {
        // Only accounts whose loginStatus is Login are signed in; NetTest sets AutoLogin for the
        // trial account, so those are skipped.
        if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
        {
            GA.ProfileSignIn(userId);
        }

    }

    public void userLogout()
    {
        GA.ProfileSignOff();
    }

    void OnApplicationQuit()
    {
        userLogout();
    }

    public void BannerDown(string id)
    {
        Analytics.Event("Banner_" + id);
    }

    public void GameDayEnter(string id)
    {
        Analytics.Event("GameDay_" + id);
    }

    public void GameBegin(string id)
    {
        Analytics.EventBegin("Game_" + id);
    }

    public void GameEnd(string id)
    {
        Analytics.EventEnd("Game_" + id);
    }

}
