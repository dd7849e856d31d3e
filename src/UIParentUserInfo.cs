/*
 * Runs the profile settings screen, showing avatar, nickname, age and sex from ParentUser. Each
 * field tap first checks the login status. If the user is not logged in, a dialog offers
 * gotoLogin. Avatar and nickname edits update ParentUser, redraw and then send
 * NetTest.userInfoUpdate. Age and sex edits move to the start-info scene in modify mode. Password
 * changes are validated and sent, and ParentUser keeps the new password only once USERPWD_UPDATE
 * arrives. Start wires three popup panels and hides them; a tap on a panel's SptBg closes that
 * panel through exitPanel.
 */
using UnityEngine;

public class UIParentUserInfo : MonoBehaviour
{
    public GameObject goUserProfilePanel;
    public GameObject goNickNamePanel;
    public GameObject goPwdPanel;

    public UISprite sptUserProfile;
    public UILabel lblNickName;
    public UILabel lblAge;
    public UILabel lblSex;
    public UILabel lblPwd;

    // Use this for initialization
    void Start()
    {
        refreshUI();
        UIEventListener.Get(sptUserProfile.gameObject).onClick = userProfileDown;

        // exitPanel hides the clicked object's parent, so each SptBg must be a direct child of its
        // panel.
        UIEventListener.Get(goUserProfilePanel.transform.Find("SptBg").gameObject).onClick = exitPanel;

        // As in the user center, only userProfile1..userProfile(N-1) are wired.
        for (int i = 1; i < ParentHallData.ParentProfileName.Length; i++)
        {
            GameObject goProfile = goUserProfilePanel.transform.Find("userProfile" + i).gameObject;
            UIEventListener.Get(goProfile).onClick = userProfileChangeDown;
        }
        goUserProfilePanel.SetActive(false);

        UIEventListener.Get(lblNickName.gameObject).onClick = userNickNameDown;
        UIEventListener.Get(goNickNamePanel.transform.Find("SptBg").gameObject).onClick = exitPanel;
        UIEventListener.Get(goNickNamePanel.transform.Find("BtnDown").gameObject).onClick = userNickNameChangeDown;

        goNickNamePanel.SetActive(false);
        
        UIEventListener.Get(lblAge.gameObject).onClick = userAgeDown;
        UIEventListener.Get(lblSex.gameObject).onClick = userSexDown;
        UIEventListener.Get(lblPwd.gameObject).onClick = userPwdDown;

        UIEventListener.Get(goPwdPanel.transform.Find("SptBg").gameObject).onClick = exitPanel;
        UIEventListener.Get(goPwdPanel.transform.Find("BtnDown").gameObject).onClick = userPwdChangeDown;
        goPwdPanel.SetActive(false);

        // The path is relative to this object's transform.
        UIEventListener.Get(transform.FindChild("infoContent/BtnExit").gameObject).onClick = exitLoginDown;
        // Both handlers are removed again in OnDestroy.
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERPWD_UPDATE, userPwdUpdateReturn);
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERPWD_UPDATE, userPwdUpdateReturn);

    }

    public void refreshUI()
    {
        sptUserProfile.spriteName = ParentUser.getInstance().ProfileStr;
        lblNickName.text = ParentUser.getInstance().nickName;
        lblAge.text = ParentUser.getInstance().Age2Str;
        lblSex.text = ParentUser.getInstance().SexStr;
    }


    public void userProfileDown(GameObject go)
    {
        // The same login check guards the nickname, age, sex, password and logout taps.
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
        }
        else
        {
            goUserProfilePanel.SetActive(true);
        }

    }

    public void userNickNameDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
        }
        else
        {
            goNickNamePanel.SetActive(true);
        }
    }

    public void userAgeDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
        }
        else
        {

            // These statics are set before the scene switch so the start-info scene can read them.
            // oriScene records the current level's name.
            UIParentStartInfo.pageMode = UIParentStartInfo.PageMode.ModifyInfo;
            UIParentStartInfo.panelName = UIParentStartInfo.PanelName.ChildAge;
            UIParentStartInfo.oriScene = Application.loadedLevelName;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
        }

    }

    public void userSexDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
        }
        else
        {

            UIParentStartInfo.pageMode = UIParentStartInfo.PageMode.ModifyInfo;
            UIParentStartInfo.panelName = UIParentStartInfo.PanelName.ChildSex;
            UIParentStartInfo.oriScene = Application.loadedLevelName;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
        }
    }

    public void userPwdDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
        }
        else
        {

            goPwdPanel.SetActive(true);
        }
    }


    public void userProfileChangeDown(GameObject go)
    {
        // The avatar index is the last character of the child's name: "userProfile4" sets
        // profileID to 4 and sends "userpic" = "4".
        int index = int.Parse(go.name.Substring(go.name.Length - 1));
        ParentUser.getInstance().profileID = index;
        // The redraw happens before the request, so the new avatar shows without waiting for a
        // reply.
        refreshUI();
        goUserProfilePanel.SetActive(false);
        DictionaryList<string, string> val = new DictionaryList<string, string>();
        val.Add("userpic", "" + index);
        NetTest.userInfoUpdate(val);
    }

    public void userNickNameChangeDown(GameObject go)
    {
        string newNickName = goNickNamePanel.transform.Find("IptNickName").GetComponent<UIInput>().value;
        // ParentUser keeps the untrimmed text. The server gets the trimmed text passed through
        // get_utf8.
        ParentUser.getInstance().nickName = goNickNamePanel.transform.Find("IptNickName").GetComponent<UIInput>().value;
        goNickNamePanel.SetActive(false);
        refreshUI();
        DictionaryList<string, string> val = new DictionaryList<string, string>();
        val.Add("username", ParentHttpTools.get_utf8(newNickName.Trim()));
        NetTest.userInfoUpdate(val);
    }


    public void userPwdChangeDown(GameObject go)
    {
        string pwd = goPwdPanel.transform.Find("IptPwd").GetComponent<UIInput>().value;
        string newPwdAgain = goPwdPanel.transform.Find("IptPwdAgain").GetComponent<UIInput>().value;

        // The length check (6 to 20 characters) runs first, then the match check. On either
        // failure the panel stays open.
        if (!CommonUtil.IsPwdRight(pwd))
        {
            UIParentComfirm.instance.ShowTips("密码长度需要大于6位，且小于20位", null);
            return;
        }

        if (pwd != newPwdAgain)
        {
            UIParentComfirm.instance.ShowTips("两次输入的密码不一样，请确认", null);
            return;
        }

        goPwdPanel.SetActive(false);

        // In standalone mode nothing is sent. ParentUser.Pwd stays unchanged, because only
        // userPwdUpdateReturn stores the new value.
        if (!ParentAppConfig.bAlone)
        {
            // Sends the stored old password together with the new one.
            NetTest.userPwdUpdate(ParentUser.getInstance().Pwd, pwd);
        }

    }


    public void exitLoginDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
        }
        else
        {
            // The analytics logout is recorded before the login status is cleared.
            UmengAnalysis.instance.userLogout();
            ParentUser.getInstance().loginStatus = ParentUser.LoginType.NotLogin;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
        }
    }


    public void exitPanel(GameObject go)
    {
        // Hides the parent of the clicked SptBg, which is the popup panel itself.
        go.transform.parent.gameObject.SetActive(false);
    }


    private void userInfoReturn(string strEvent, string args)
    {
        refreshUI();
    }


    private void userPwdUpdateReturn(string strEvent, string args)
    {
        // IptPwd is read again when the reply arrives, so its text must still be the value that
        // was sent.
        ParentUser.getInstance().Pwd = goPwdPanel.transform.Find("IptPwd").GetComponent<UIInput>().value;
        UIParentComfirm.instance.ShowTips("密码修改成功", null);
    }


    /// <summary>
    /// Used as the callback of the not-logged-in dialog. It sets the status and opens the login
    /// scene.
    /// </summary>
    public void gotoLogin()
    {
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.NotLogin;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }
}
