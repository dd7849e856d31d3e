/*
 * Drives the login scene's panels against the local server that Host starts: login, trial login,
 * registration with a check code, password recovery and panel switching. Each test begins from
 * LoginScreen, which resets statics and the server, optionally registers a phone, then loads and
 * builds the login scene. Tests set input values and call the panels' button handlers directly.
 * They then read results from ParentUser, the recorded analytics calls, the loaded level name, and
 * the tip dialog's text through Host.Tip.
 */
using UnityEngine;
using Xunit;

public class AccountTests
{
    // A user signed up first, when one is given, then the login scene.
    public static void LoginScreen(string tel = null, string pwd = "abc123")
    {
        if (tel != null) Host.SignedUp(tel, pwd); else Host.Reset();
        Application.LoadLevel(ParentScenesManager.Scene_Login);
        Player.Step();
        LoginScene.Build();
        Player.Step();
    }

    /// <summary>
    /// Only fills the two inputs; nothing is sent until loginDown is called.
    /// </summary>
    static void Type(UIParentLogin panel, string tel, string pwd)
    {
        panel.iptUserName.value = tel;
        panel.iptUserPwd.value = pwd;
    }

    [Fact]
    public void LoginOpensLessonTwoAndStoresTheAccount()
    {
        // userID is captured right after sign-up so the later assert can show that login keeps the
        // same account.
        LoginScreen("13800000001", "secret1");
        string id = ParentUser.getInstance().userID;
        // The phone is typed with spaces around it, yet login succeeds and Name is later stored
        // without them.
        Type(LoginScene.login, " 13800000001 ", "secret1");
        LoginScene.login.loginDown();
        Host.UntilScene(ParentScenesManager.Scene_TrainingInfo);
        Assert.Equal(id, ParentUser.getInstance().userID);
        Assert.Equal(ParentUser.LoginType.Login, ParentUser.getInstance().loginStatus);
        // Training "2", the GameDay_2 event and a ProfileSignIn carrying the captured userID all
        // come from this one login.
        Assert.Equal("2", ParentTrainingManager.getInstance().CurrentTraining.trainingID);
        Assert.Contains("ProfileSignIn:" + id, Umeng.Analytics.calls);
        Assert.Contains("Event:GameDay_2", Umeng.Analytics.calls);
        Assert.Equal("13800000001", ParentUser.getInstance().Name);
        Assert.Equal("secret1", ParentUser.getInstance().Pwd);
        // PlayerPrefs.GetString returns an empty string for a missing key, so this passes whether
        // USER_PWD is absent or empty, and fails if the password was written there.
        Assert.Equal(string.Empty, PlayerPrefs.GetString("USER_PWD"));
    }

    [Fact]
    public void LoginChecksNetworkThenPhoneThenPasswordAndSendsNothing()
    {
        // No phone is registered here. The same "123" / "1" input is submitted twice: the
        // unreachable network gives the first tip, then the phone check gives the second. Tips are
        // not closed between calls because each call replaces the label text that Host.Tip reads.
        LoginScreen();
        Application.internetReachability = NetworkReachability.NotReachable;
        Type(LoginScene.login, "123", "1");
        LoginScene.login.loginDown();
        Assert.Equal(Host.Text("手机没有联网，请设置."), Host.Tip);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        LoginScene.login.loginDown();
        Assert.Equal(Host.Text("请输入正确的手机号码"), Host.Tip);
        // A valid phone with a five-character password reaches the length check.
        Type(LoginScene.login, "13800000002", "12345");
        LoginScene.login.loginDown();
        Assert.Equal(Host.Text("密码长度需要大于6位，且小于20位"), Host.Tip);
        // A hidden loading indicator, and Login still loaded five frames later, show that none of
        // the three attempts sent a request.
        Assert.False(UIParentLoading.instance.loadingGo.activeSelf);
        Host.Frames(5);
        Assert.Equal(ParentScenesManager.Scene_Login, Application.loadedLevelName);
    }

    [Fact]
    public void WrongPasswordShowsTheServersTip()
    {
        LoginScreen("13800000003", "secret1");
        // Right phone, wrong password; Until waits for the server's reply tip and also fails if
        // Player.errors is non-empty.
        Type(LoginScene.login, "13800000003", "secret2");
        LoginScene.login.loginDown();
        Host.Until(() => Host.Tip != null);
        Assert.Equal(Host.Text("账号或者密码错误"), Host.Tip);
        // 13900000003 was never registered.
        Type(LoginScene.login, "13900000003", "secret1");
        // Closing the tip makes Host.Tip null, so the next Until waits for the new reply instead
        // of passing on the old tip.
        Host.Click(LoginScene.comfirm.tipsGo);
        LoginScene.login.loginDown();
        Host.Until(() => Host.Tip != null);
        Assert.Equal(Host.Text("用户不存在"), Host.Tip);
    }

    [Fact]
    public void TrialLoginOpensLessonTwoWithoutSigningIn()
    {
        LoginScreen();
        string server = ParentAppConfig.serverUrl;
        // Points the trial request at loopback port 1 instead of Host's server, so it fails with
        // the generic tip and the loading indicator is hidden again; the saved URL is restored
        // afterwards.
        ParentAppConfig.serverUrl = "http://127.0.0.1:1/";
        LoginScene.login.vistorDown();
        Host.Until(() => Host.Tip != null);
        Assert.Equal(Host.Text("系统异常"), Host.Tip);
        Assert.False(UIParentLoading.instance.loadingGo.activeSelf);
        ParentAppConfig.serverUrl = server;
        LoginScene.login.vistorDown();
        Host.UntilScene(ParentScenesManager.Scene_TrainingInfo);
        // A trial login ends as AutoLogin with a userID from the server, and no ProfileSignIn is
        // recorded.
        Assert.Equal(ParentUser.LoginType.AutoLogin, ParentUser.getInstance().loginStatus);
        Assert.NotEqual(string.Empty, ParentUser.getInstance().userID);
        Assert.DoesNotContain(Umeng.Analytics.calls, c => c.StartsWith("ProfileSignIn"));
    }

    [Fact]
    public void RegisterStoresTheAccountAndOpensTheSceneTheGuidePicks()
    {
        LoginScreen();
        LoginScene.login.registerDown();
        Assert.True(LoginScene.register.gameObject.activeSelf);
        // Event "6" is hooked only to learn when the check-code request has been answered; no code
        // is typed before registerDown.
        bool codeSent = false;
        ParentEventManager.Instance.AddEvent("6", (e, a) => codeSent = true);
        LoginScene.register.iptUserName.value = "13800000004";
        LoginScene.register.checkCodeDown();
        Host.Until(() => codeSent);
        LoginScene.register.iptUserPwd.value = "secret4";
        LoginScene.register.registerDown();
        // A new registration lands in StartInfo, with the phone and password stored and
        // loginStatus set to Login.
        Host.UntilScene(ParentScenesManager.Scene_StartInfo);
        Assert.Equal("13800000004", ParentUser.getInstance().Name);
        Assert.Equal("secret4", ParentUser.getInstance().Pwd);
        Assert.Equal(ParentUser.LoginType.Login, ParentUser.getInstance().loginStatus);
    }

    [Fact]
    public void RegisterChecksItsFieldsAndRefusesAPhoneTwice()
    {
        // Signing up 13800000005 first is what makes the later registration of the same phone fail
        // with the server's tip.
        LoginScreen("13800000005");
        LoginScene.login.registerDown();
        // A number starting with 2 is refused by checkCodeDown before any request goes out.
        LoginScene.register.iptUserName.value = "23800000005";
        LoginScene.register.checkCodeDown();
        Assert.Equal(Host.Text("请输入正确的手机号码"), Host.Tip);
        LoginScene.register.iptUserName.value = "13800000005";
        // 21 characters is over the limit, so registerDown shows the length tip instead.
        LoginScene.register.iptUserPwd.value = "123456789012345678901";
        LoginScene.register.registerDown();
        Assert.Equal(Host.Text("密码长度需要大于6位，且小于20位"), Host.Tip);
        // Closed so the Until below waits for the server's reply rather than the length tip
        // already showing.
        Host.Click(LoginScene.comfirm.tipsGo);
        LoginScene.register.iptUserPwd.value = "secret5";
        LoginScene.register.registerDown();
        Host.Until(() => Host.Tip != null);
        Assert.Equal(Host.Text("接口调用失败"), Host.Tip);
    }

    [Fact]
    public void FindPasswordTipsThenReturnsToLogin()
    {
        LoginScreen("13800000006");
        LoginScene.login.forgetPwdDown();
        // Seven digits fail the phone check.
        LoginScene.findPwd.iptUserName.value = "1380000";
        LoginScene.findPwd.findDown();
        Assert.Equal(Host.Text("请输入正确的手机号码"), Host.Tip);
        Host.Click(LoginScene.comfirm.tipsGo);
        // The trailing space is accepted, and the request goes out.
        LoginScene.findPwd.iptUserName.value = "13800000006 ";
        LoginScene.findPwd.findDown();
        Host.Until(() => Host.Tip != null);
        Assert.Equal(Host.Text("密码将会短信发送到您的手机，请查收"), Host.Tip);
        // Closing the success tip is what switches back to the login panel.
        Host.Click(LoginScene.comfirm.tipsGo);
        Assert.True(LoginScene.login.gameObject.activeSelf);
        Assert.False(LoginScene.findPwd.gameObject.activeSelf);
    }

    [Fact]
    public void EachPanelShowsAloneAndHandlesEventsOnlyWhileShown()
    {
        LoginScreen();
        // Each gotoXPanel call shows one of the three panel objects and hides the other two; the
        // arrays list login, find-password, register.
        UIParentLoginManager m = LoginScene.manager;
        m.gotoRegisterPanel();
        Assert.Equal(new[] { false, false, true }, new[] { m.goLogin.activeSelf, m.goFindPwd.activeSelf, m.goRegister.activeSelf });
        m.gotoFindPwdPanel();
        Assert.Equal(new[] { false, true, false }, new[] { m.goLogin.activeSelf, m.goFindPwd.activeSelf, m.goRegister.activeSelf });
        // Events are sent with null arguments: "3" and "14" while find-password shows, then "3"
        // and "11" while login shows. "3" and "14" are also the events Host.SignUp waits on. Two
        // frames later, no scene change and no tip may have happened.
        ParentEventManager.Instance.SendEvent("3", null);
        ParentEventManager.Instance.SendEvent("14", null);
        m.gotoLoginPanel();
        Assert.Equal(new[] { true, false, false }, new[] { m.goLogin.activeSelf, m.goFindPwd.activeSelf, m.goRegister.activeSelf });
        ParentEventManager.Instance.SendEvent("3", null);
        ParentEventManager.Instance.SendEvent("11", null);
        Host.Frames(2);
        Assert.Equal(ParentScenesManager.Scene_Login, Application.loadedLevelName);
        Assert.Null(Host.Tip);
    }
}
