/*
 * Exercises the parent user centre, task card and user info screens through xUnit tests that drive
 * the game's screen components. The builder methods load a scene, create the widgets each screen
 * reads and assign them to its fields before Host.Show runs. Each test then signs up or logs in,
 * triggers server calls, clicks widgets and checks the shown text, lit star counts, active flags
 * and the loaded level. Tests share static state: the ParentUser and ParentTaskCardManager
 * singletons, UIParentTaskCard.showMode and showCardIndex, the event manager and Player.errors.
 */
using UnityEngine;
using Xunit;

public class UserTests
{
    /// <summary>
    /// Gives the star widget five child sprites and sets maxNum from max, which defaults to 5.
    /// </summary>
    internal static UIValueStar Stars(string name, GameObject parent, int max = 5)
    {
        UIValueStar stars = Host.W<UIValueStar>(name, parent);
        stars.maxNum = max;
        // Five children are created even when max is 100, as for satisfaction.
        for (int i = 0; i < 5; i++) Host.W<UISprite>("Star" + i, stars.gameObject);
        return stars;
    }

    internal static int Lit(UIValueStar stars)
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so the count is
        // the sprites the widget left active.
        return stars.GetComponentsInChildren<UISprite>().Length;
    }

    /// <summary>
    /// Every widget field is assigned before Host.Show is called, so the card's fields are already
    /// set when the screen is shown.
    /// </summary>
    public static UIParentTaskCard TaskCardScreen()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_TaskCard);
        UIParentTaskCard c = Host.W<UIParentTaskCard>("Card", root);
        c.lblTitle = Host.W<UILabel>("Title", root);
        c.sptIcon = Host.W<UISprite>("Icon", root);
        c.textureIcon = Host.W<UITexture>("Texture", root);
        c.lblDes = Host.W<UILabel>("Des", root);
        c.starDifficulty = Stars("Difficulty", root);
        c.starIntimacy = Stars("Intimacy", root);
        c.lblLastDays = Host.W<UILabel>("LastDays", root);
        c.lblCompleteDays = Host.W<UILabel>("CompleteDays", root);
        c.sptFinishIcon = Host.W<UISprite>("FinishIcon", root);
        c.btnFinish = Host.W<UIButton>("Finish", root);
        c.btnBack = Host.W<UIButton>("Back", root);
        Host.Show(root);
        return c;
    }

    internal static UIParentUserCenter UserCenter()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_UserCenter);
        UIParentUserCenter u = Host.W<UIParentUserCenter>("UserCenter", root);
        u.lblUserName = Host.W<UILabel>("Name", root);
        u.starSatisfaction = Stars("Satisfaction", root, 100);
        u.lblAllScore = Host.W<UILabel>("Score", root);
        u.lblInsistValue = Host.W<UILabel>("Insist", root);
        u.lblLevel = Host.W<UILabel>("Level", root);
        u.taskItemContainer = Host.Node("Tasks", root);
        u.taskItemPrefab = Host.Prefab("Task");
        u.taskItemPrefab.AddComponent<UISprite>();
        UITaskItem item = u.taskItemPrefab.AddComponent<UITaskItem>();
        item.lblTaskName = Host.W<UILabel>("Name", u.taskItemPrefab);
        item.lblLastDays = Host.W<UILabel>("Days", u.taskItemPrefab);
        item.lblScore = Host.W<UILabel>("Score", u.taskItemPrefab);
        item.starDifficultValue = Stars("Difficulty", u.taskItemPrefab);
        u.taskConfirmPanel = Host.W<UIPanel>("Confirm", root);
        u.userProfilePanelGo = Host.Node("Profiles", root);
        // i runs from 1 to 6, giving six nodes, userProfile1 to userProfile6, which the tests look
        // up by name.
        for (int i = 1; i < 7; i++) Host.Node("userProfile" + i, u.userProfilePanelGo);
        u.userProfileGo = Host.W<UISprite>("Profile", root).gameObject;
        u.userProfileGo.AddComponent<UIButton>();
        u.tabManager = Host.W<TabManager>("Tabs", root);
        Host.Node("Todo", u.tabManager.gameObject);
        Host.Node("Done", u.tabManager.gameObject);
        // The handlers are added before Show, so events "3" and "12" raised from Show onward set
        // the flags. Host.Until waits for both, and one more Player.Step follows.
        bool info = false, tasks = false;
        ParentEventManager.Instance.AddEvent("3", (e, a) => info = true);
        ParentEventManager.Instance.AddEvent("12", (e, a) => tasks = true);
        Host.Show(root);
        Host.Until(() => info && tasks);
        Player.Step();
        return u;
    }

    /// <summary>
    /// Returns one string per UITaskItem, in hierarchy order: name, last days, score and lit stars,
    /// separated by spaces. For example, "0 15.5 3" means last days "0", score "15.5" and three lit
    /// stars.
    /// </summary>
    static string[] Tasks(UIParentUserCenter u)
    {
        return System.Array.ConvertAll(u.taskItemContainer.GetComponentsInChildren<UITaskItem>(),
            t => t.lblTaskName.text + " " + t.lblLastDays.text + " " + t.lblScore.text + " " + Lit(t.starDifficultValue));
    }


    /// <summary>
    /// Calls NetTest.taskFinish for the given card number inside Host.Await on event "13".
    /// </summary>
    static void Finish(int card)
    {
        Host.Await("13", () => NetTest.taskFinish(card));
    }

    [Fact]
    public void UserCentreShowsTheUserAndTodaysCardsByTab()
    {
        Host.SignedUp("13400000001");
        Finish(1);
        Host.Await("9", () => NetTest.talkResult(1, 20));
        Host.Await("9", () => NetTest.talkResult(2, 0));
        UIParentUserCenter u = UserCenter();
        // Joins the user name, total score, insist value and level with spaces.
        Assert.Equal("13400000001 10 1 1", u.lblUserName.text + " " + u.lblAllScore.text + " " + u.lblInsistValue.text + " " + u.lblLevel.text);
        Assert.Equal(1, Lit(u.starSatisfaction));
        Assert.Equal(new[] { "认真听孩子说话 0 15.5 3", "和孩子约定规则 0 20 4" }, Tasks(u));
        // The second item's local y is expected to be 246 minus 117.
        Assert.Equal(246f - 117, u.taskItemContainer.GetComponentsInChildren<UITaskItem>()[1].transform.localPosition.y);
        Host.Click(u.tabManager.transform.GetChild(1));
        Player.Step();
        Assert.Equal(new[] { "每天拥抱孩子 1 10.5 2" }, Tasks(u));
        Host.Click(u.userProfilePanelGo.transform.Find("userProfile3"));
        Assert.Equal("爸爸-3", u.userProfileGo.GetComponent<UISprite>().spriteName);
        Host.Click(u.tabManager.transform.GetChild(0));
        Player.Step();
        ParentTaskCardManager.getInstance().currentTaskCard = u.taskItemContainer.GetComponentsInChildren<UITaskItem>()[1].TaskCard;
        u.OnConfirmComplete();
        Player.Step();
        Assert.Equal(new[] { "认真听孩子说话 0 15.5 3" }, Tasks(u));
        // Clicking the remaining item loads the task card scene with card 2 current and showMode
        // 0.
        Host.Click(u.taskItemContainer.GetComponentsInChildren<UITaskItem>()[0]);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TaskCard, Application.loadedLevelName);
        Assert.Equal(2, ParentTaskCardManager.getInstance().currentTaskCard.ID);
        Assert.Equal(0, UIParentTaskCard.showMode);
        // The scene changed, so the user centre is rebuilt before its profile button is clicked.
        u = UserCenter();
        Host.Click(u.userProfileGo);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_UserInfo, Application.loadedLevelName);
    }

    /// <summary>
    /// The two lit counts are joined with no space, as are the last days and complete days. For
    /// example, "25 00" means two difficulty stars, five intimacy stars, last days 0 and complete
    /// days 0. Suffixes follow for an active finish button, back button and finish icon.
    /// </summary>
    static string Card(UIParentTaskCard c)
    {
        return c.lblTitle.text + " " + Lit(c.starDifficulty) + Lit(c.starIntimacy) + " " + c.lblLastDays.text + c.lblCompleteDays.text
            + (c.btnFinish.gameObject.activeSelf ? " finish" : "") + (c.btnBack.gameObject.activeSelf ? " back" : "") + (c.sptFinishIcon.gameObject.activeSelf ? " done" : "");
    }

    [Fact]
    public void TaskCardFinishedReturnsToTheUserCentreUnderTheFinishedTab()
    {
        Host.SignedUp("13400000002");
        Finish(3);
        UIParentUserCenter u = UserCenter();
        Host.Click(u.taskItemContainer.GetComponentsInChildren<UITaskItem>()[0]);
        Player.Step();
        UIParentTaskCard c = TaskCardScreen();
        Assert.Equal("每天拥抱孩子 25 00 finish", Card(c));
        Assert.Equal("每天给孩子一个拥抱", c.lblDes.text);
        Host.Click(c.btnFinish);
        // Clicking finish returns to the user centre, so the test waits for that scene and
        // rebuilds it.
        Host.UntilScene(ParentScenesManager.Scene_UserCenter);
        u = UserCenter();
        Host.Click(u.tabManager.transform.GetChild(1));
        Player.Step();
        Assert.Equal(new[] { "每天拥抱孩子 1 10.5 2", "和孩子约定规则 1 20 4" }, Tasks(u));
        Host.Click(u.taskItemContainer.GetComponentsInChildren<UITaskItem>()[1]);
        Player.Step();
        c = TaskCardScreen();
        // "43 11 back done" shows 4 and 3 lit stars, days 1 and 1, and the back button and finish
        // icon active, with no finish button.
        Assert.Equal("和孩子约定规则 43 11 back done", Card(c));
        Host.Click(c.btnBack);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_UserCenter, Application.loadedLevelName);
    }

    [Fact]
    public void TaskCardsATalkGaveAreSteppedThroughToTheUserCentre()
    {
        Host.SignedUp("13400000003");
        // Cards 2 and 4 are queued as new cards, and showMode 1 with index 0 is set before the
        // screen is built.
        ParentTaskCardManager.getInstance().addNewCardList(new System.Collections.Generic.List<int> { 2, 4 });
        UIParentTaskCard.showMode = 1;
        UIParentTaskCard.showCardIndex = 0;
        UIParentTaskCard c = TaskCardScreen();
        Assert.Equal("认真听孩子说话 34 00 finish", Card(c));
        Host.Click(c.btnFinish);
        // The same card component now shows the second queued card, with no reload.
        Assert.Equal("陪孩子写作业 23 00 finish", Card(c));
        Host.Click(c.btnFinish);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_UserCenter, Application.loadedLevelName);
        // After the last queued card the user centre loads, the current card is cleared and
        // Player.errors stays empty.
        Assert.Null(ParentTaskCardManager.getInstance().currentTaskCard);
        Assert.Empty(Player.errors);
    }

    /// <summary>
    /// Each edit panel gets SptBg and BtnDown children. The inputs are named so that Type can find
    /// them. BtnExit sits under infoContent, the path the tests look up.
    /// </summary>
    static UIParentUserInfo UserInfo()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_UserInfo);
        UIParentUserInfo u = Host.W<UIParentUserInfo>("UserInfo", root);
        u.goUserProfilePanel = Host.Node("Profiles", u.gameObject);
        Host.Node("SptBg", u.goUserProfilePanel);
        for (int i = 1; i < 7; i++) Host.Node("userProfile" + i, u.goUserProfilePanel);
        u.goNickNamePanel = Host.Node("NickName", u.gameObject);
        u.goPwdPanel = Host.Node("Pwd", u.gameObject);
        foreach (GameObject panel in new[] { u.goNickNamePanel, u.goPwdPanel })
        {
            Host.Node("SptBg", panel);
            Host.Node("BtnDown", panel);
        }
        Host.W<UIInput>("IptNickName", u.goNickNamePanel);
        Host.W<UIInput>("IptPwd", u.goPwdPanel);
        Host.W<UIInput>("IptPwdAgain", u.goPwdPanel);
        u.sptUserProfile = Host.W<UISprite>("Profile", u.gameObject);
        u.lblNickName = Host.W<UILabel>("NickNameText", u.gameObject);
        u.lblAge = Host.W<UILabel>("Age", u.gameObject);
        u.lblSex = Host.W<UILabel>("Sex", u.gameObject);
        u.lblPwd = Host.W<UILabel>("PwdText", u.gameObject);
        Host.Node("BtnExit", Host.Node("infoContent", u.gameObject));
        Host.Show(root);
        return u;
    }

    /// <summary>
    /// transform.Find matches by name, so the input argument must equal a node created in UserInfo.
    /// A wrong name makes Find return null and GetComponent throw.
    /// </summary>
    static void Type(GameObject panel, string input, string text)
    {
        panel.transform.Find(input).GetComponent<UIInput>().value = text;
    }

    [Fact]
    public void UserInfoEditsAreSentAndComeBackUnchanged()
    {
        // Logs in through the login screen and waits for event "3" and for the training info
        // scene.
        AccountTests.LoginScreen("13400000004", "secret4");
        LoginScene.login.iptUserName.value = "13400000004";
        LoginScene.login.iptUserPwd.value = "secret4";
        bool info = false;
        ParentEventManager.Instance.AddEvent("3", (e, a) => info = true);
        LoginScene.login.loginDown();
        Host.Until(() => info && Application.loadedLevelName == ParentScenesManager.Scene_TrainingInfo);

        UIParentUserInfo u = UserInfo();
        Assert.Equal("头像 13400000004 婴幼儿 女", u.sptUserProfile.spriteName + " " + u.lblNickName.text + " " + u.lblAge.text + " " + u.lblSex.text);
        Host.Click(u.sptUserProfile);
        Assert.True(u.goUserProfilePanel.activeSelf);
        // The profile click and the reset of profileID both run inside the action awaited on event
        // "3".
        Host.Await("3", () =>
        {
            Host.Click(u.goUserProfilePanel.transform.Find("userProfile2"));
            ParentUser.getInstance().profileID = 0;
        });
        Assert.False(u.goUserProfilePanel.activeSelf);
        Assert.Equal("爸爸-2", u.sptUserProfile.spriteName);

        Host.Click(u.lblNickName);
        // The typed nickname ends in a space, which the label shows trimmed.
        Type(u.goNickNamePanel, "IptNickName", "小明妈妈 ");
        Host.Await("3", () => Host.Click(u.goNickNamePanel.transform.Find("BtnDown")));
        Assert.Equal("小明妈妈", u.lblNickName.text);

        Host.Click(u.lblPwd);
        // A five-character password gets the length tip and a mismatched pair gets the mismatch
        // tip. A matching pair closes the panel, the success tip is awaited and ParentUser.Pwd
        // takes the new value.
        Type(u.goPwdPanel, "IptPwd", "12345");
        Host.Click(u.goPwdPanel.transform.Find("BtnDown"));
        Assert.Equal(Host.Text("密码长度需要大于6位，且小于20位"), Host.Tip);
        Type(u.goPwdPanel, "IptPwd", "newpass1");
        Type(u.goPwdPanel, "IptPwdAgain", "newpass2");
        Host.Click(u.goPwdPanel.transform.Find("BtnDown"));
        Assert.Equal(Host.Text("两次输入的密码不一样，请确认"), Host.Tip);
        Type(u.goPwdPanel, "IptPwdAgain", "newpass1");
        Host.Click(u.goPwdPanel.transform.Find("BtnDown"));
        Assert.False(u.goPwdPanel.activeSelf);
        Host.Until(() => Host.Tip == Host.Text("密码修改成功"));
        Assert.Equal("newpass1", ParentUser.getInstance().Pwd);

        // Age and sex open the start info scene with page mode, panel name and origin scene set in
        // statics. UserInfo is rebuilt after each scene change.
        Host.Click(u.lblAge);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_StartInfo, Application.loadedLevelName);
        Assert.Equal("ModifyInfo ChildAge UserInfo", UIParentStartInfo.pageMode + " " + UIParentStartInfo.panelName + " " + UIParentStartInfo.oriScene);
        u = UserInfo();
        Host.Click(u.lblSex);
        Player.Step();
        Assert.Equal(UIParentStartInfo.PanelName.ChildSex, UIParentStartInfo.panelName);
        u = UserInfo();
        Host.Click(u.transform.Find("infoContent/BtnExit"));
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Login, Application.loadedLevelName);
        Assert.Equal(ParentUser.LoginType.NotLogin, ParentUser.getInstance().loginStatus);
        // Signing out leaves the login type NotLogin and records "ProfileSignOff" in the Umeng
        // analytics calls.
        Assert.Contains("ProfileSignOff", Umeng.Analytics.calls);
    }

    [Fact]
    public void EachEditAsksAUserNotLoggedInToLogIn()
    {
        // After Host.Reset the status is AutoLogin, and each of the six edits, exit included, must
        // show the not-logged-in tip.
        Host.Reset();
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.AutoLogin;
        UIParentUserInfo u = UserInfo();
        GameObject[] edits = { u.sptUserProfile.gameObject, u.lblNickName.gameObject, u.lblAge.gameObject, u.lblSex.gameObject, u.lblPwd.gameObject, u.transform.Find("infoContent/BtnExit").gameObject };
        GameObject tips = LoginScene.comfirm.tipsWithBtnGo;
        foreach (GameObject edit in edits)
        {
            Host.Click(edit);
            Assert.Equal(Host.Text("您尚未登录，请登录"), tips.transform.Find("lblContent").GetComponent<UILabel>().text);
            Assert.True(tips.activeSelf);
            // Hiding the tip after each click means the next click's activation is checked fresh.
            tips.SetActive(false);
        }
        // None of the edit panels opened while not logged in.
        Assert.False(u.goUserProfilePanel.activeSelf || u.goNickNamePanel.activeSelf || u.goPwdPanel.activeSelf);
        Host.Click(u.lblPwd);
        // Confirming the tip loads the login scene.
        Host.Click(tips.transform.Find("btnOK"));
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Login, Application.loadedLevelName);
    }
}
