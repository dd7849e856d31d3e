/*
 * Exercises the parts that scenes share: the confirm dialogs, the header's back stack and menu,
 * the Escape quit prompt, the main screen and bottom tab buttons, the banner carousel, analytics
 * calls and a label collider. Scenes are opened through Host, which loads the level and builds the
 * common shell; the header is found beside the dialog under the same parent. Most tests call
 * button handlers directly, then step one frame so a requested level load takes effect before
 * Application.loadedLevelName is read.
 */
using UnityEngine;
using Xunit;

public class ShellTests
{
    /// <summary>
    /// Each call builds a new shell, so a scene reached through a handler must be opened again
    /// before its header is used.
    /// </summary>
    static void Open(string scene)
    {
        Host.Show(Host.Load(scene));
    }

    /// <summary>
    /// Looked up on every use because opening a scene builds a new header.
    /// </summary>
    static UIParentHeader Header
    {
        get { return LoginScene.comfirm.transform.parent.Find("Header").GetComponent<UIParentHeader>(); }
    }

    static string Label(GameObject dialog)
    {
        return dialog.transform.Find("lblContent").GetComponent<UILabel>().text;
    }

    [Fact]
    public void DialogsShowBoldTextCloseAndCallTheirOwnCallback()
    {
        Host.Reset();
        Open(ParentScenesManager.Scene_Main);
        UIParentComfirm c = UIParentComfirm.instance;
        Assert.False(c.tipsGo.activeSelf || c.tipsWithBtnGo.activeSelf || c.comfirmGo.activeSelf);
        string called = string.Empty;
        c.ShowTips("你好", () => called += "tips;");
        Assert.Equal("[b]你好[/b]", Label(c.tipsGo));
        // Clicking a plain tip closes it and runs its callback.
        Host.Click(c.tipsGo);
        Assert.False(c.tipsGo.activeSelf);
        c.ShowTipsBtn("好的", () => called += "btn;");
        // A tip with a button ignores clicks on its body; only btnOK closes it.
        Host.Click(c.tipsWithBtnGo);
        Assert.True(c.tipsWithBtnGo.activeSelf);
        Host.Click(c.tipsWithBtnGo.transform.Find("btnOK"));
        Assert.False(c.tipsWithBtnGo.activeSelf);
        c.ShowComfirm("确定吗", () => called += "ok;", () => called += "cancel;");
        Assert.Equal("[b]确定吗[/b]", Label(c.comfirmGo));
        Host.Click(c.comfirmGo.transform.Find("btnCancel"));
        Assert.False(c.comfirmGo.activeSelf);
        c.ShowComfirm("确定吗", () => called += "ok;", () => called += "cancel;");
        Host.Click(c.comfirmGo.transform.Find("btnOK"));
        // Each callback ran once, in the order its button was pressed, and Cancel ran only the
        // cancel callback.
        Assert.Equal("tips;btn;cancel;ok;", called);
    }

    [Fact]
    public void HeaderKeepsTheBackStackWithoutGamesOrLogin()
    {
        Host.Reset();
        Open(ParentScenesManager.Scene_Main);
        // Main has no back button.
        Assert.False(Header.btnBack.activeSelf);
        // With loginStatus Login, Problems shows the back button but not the user button.
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;
        Open(ParentScenesManager.Scene_Problems);
        Assert.True(Header.btnBack.activeSelf);
        Assert.False(Header.btnUser.activeSelf);
        // GameFmlx and Login are left out of the stack, and the header is hidden on Login.
        Open(ParentScenesManager.Scene_GameFmlx);
        Open(ParentScenesManager.Scene_Login);
        Assert.False(Header.gameObject.activeSelf);
        Open(ParentScenesManager.Scene_TestIntro);
        Assert.Equal(new[] { "Main", "Problems", "TestIntro" }, ParentScenesManager.getInstance().sceneStack);
        // Back loads the previous scene, which the test then opens itself so that a new header
        // exists. Back on Main leaves Main loaded.
        Header.BackBtnDown();
        Open(ParentScenesManager.Scene_Problems);
        Header.BackBtnDown();
        Open(ParentScenesManager.Scene_Main);
        Assert.False(Header.btnBack.activeSelf);
        Header.BackBtnDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Main, Application.loadedLevelName);
        // TrainingInfo shows no back button either.
        Open(ParentScenesManager.Scene_TrainingInfo);
        Assert.False(Header.btnBack.activeSelf);
    }

    [Fact]
    public void BackInATalkReturnsToTheSceneThatOpenedIt()
    {
        Host.Reset();
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;
        Open(ParentScenesManager.Scene_Main);
        Open(ParentScenesManager.Scene_Problems);
        Open(ParentScenesManager.Scene_TalkList);
        Open(ParentScenesManager.Scene_Talk);
        // From Talk, back returns to TalkList, the scene opened just before it.
        Header.BackBtnDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TalkList, Application.loadedLevelName);
    }

    [Fact]
    public void BackAfterFinishingACardGoesWhereTheUserCentresBackWent()
    {
        Host.SignedUp("13400000009");
        // The first task card is opened from the user centre and finished. Back from the rebuilt
        // user centre then goes to Main rather than to the card.
        Host.Click(UserTests.UserCenter().taskItemContainer.GetComponentsInChildren<UITaskItem>()[0]);
        Player.Step();
        Host.Click(UserTests.TaskCardScreen().btnFinish);
        Host.UntilScene(ParentScenesManager.Scene_UserCenter);
        UserTests.UserCenter();
        Header.BackBtnDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Main, Application.loadedLevelName);
    }

    [Fact]
    public void MainStartsTheBackStackAgainAfterTheFirstRun()
    {
        Host.Reset();
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;
        // Login, StartInfo, StartTest and Problems come before Main. From the scene TestListDown
        // opens, one back press lands on Main, so none of the earlier scenes is reached.
        foreach (string scene in new[] { "Login", "StartInfo", "StartTest", "Problems", "Main" }) Open(scene);
        Header.TestListDown();
        Player.Step();
        // The shell is built directly rather than through Open, because TestListDown already
        // loaded the level.
        Host.Show(LoginScene.BuildShell());
        Assert.True(Header.btnBack.activeSelf);
        Header.BackBtnDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Main, Application.loadedLevelName);
    }

    [Fact]
    public void HeaderMenuEntriesFollowTheLoginState()
    {
        Host.Reset();
        Open(ParentScenesManager.Scene_Problems);
        Header.MenuBtnDown();
        Assert.True(Header.menuGo.activeSelf);
        Header.AboutDown();
        Assert.False(Header.menuGo.activeSelf);
        // About is not enabled: the menu closes and a tip shows.
        Assert.Equal(Host.Text("此模块暂未开通"), Host.Tip);
        // With NotLogin, the user centre and task list entries go to Login; with AutoLogin they go
        // to UserCenter (login 1, i 0 gives "UserCenter"). The test list and scene list entries
        // ignore the state.
        string[] expected = { "Login", "Login", "Problems", "TalkList" };
        for (int login = 0; login < 2; login++)
        {
            ParentUser.getInstance().loginStatus = login == 0 ? ParentUser.LoginType.NotLogin : ParentUser.LoginType.AutoLogin;
            System.Action<UIParentHeader>[] entries = { h => h.UserCenterBtnDown(), h => h.TaskListDown(), h => h.TestListDown(), h => h.SceneListDown() };
            for (int i = 0; i < entries.Length; i++)
            {
                // Reopened each time because every entry leaves Problems.
                Open(ParentScenesManager.Scene_Problems);
                entries[i](Header);
                Player.Step();
                Assert.Equal(login == 1 && i < 2 ? "UserCenter" : expected[i], Application.loadedLevelName);
            }
        }
    }

    [Fact]
    public void EscapeOnARootSceneAsksToQuit()
    {
        Host.Reset();
        Open(ParentScenesManager.Scene_Problems);
        Player.SetKey(KeyCode.Escape, true);
        // Escape on Problems shows no quit dialog.
        Player.Step();
        Assert.False(LoginScene.comfirm.comfirmGo.activeSelf);
        Player.SetKey(KeyCode.Escape, false);
        // The key is released before Main opens, so Main's frames begin with it up and then see it
        // pressed.
        Open(ParentScenesManager.Scene_Main);
        Player.SetKey(KeyCode.Escape, true);
        Player.Step();
        Assert.Equal("[b]您想退出?[/b]", Label(LoginScene.comfirm.comfirmGo));
        // OK requests quit and records ProfileSignOff.
        Host.Click(LoginScene.comfirm.comfirmGo.transform.Find("btnOK"));
        Assert.True(Player.quitRequested);
        Assert.Contains("ProfileSignOff", Umeng.Analytics.calls);
    }

    [Fact]
    public void MainScreenButtonsOpenTheirScenes()
    {
        Host.Reset();
        GameObject root = Host.Load(ParentScenesManager.Scene_Main);
        UIParentMain main = Host.W<UIParentMain>("Main", root);
        Host.Show(root);
        // Showing Main sets the screen never to sleep.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        main.testDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Problems, Application.loadedLevelName);
        // The task button goes to Login until loginStatus is Login, then to UserCenter.
        main.taskDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Login, Application.loadedLevelName);
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;
        main.taskDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_UserCenter, Application.loadedLevelName);
        main.trainingDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Training, Application.loadedLevelName);
    }

    [Fact]
    public void BottomTabHomeOpensMainUnlessShowing()
    {
        Host.Reset();
        GameObject root = Host.Load(ParentScenesManager.Scene_Main);
        UIParentBottomTab tab = Host.W<UIParentBottomTab>("Tab", root);
        Host.Show(root);
        tab.button1Down();
        Player.Step();
        // UnityEngine.Object's bool conversion is false once the object is destroyed; it stays
        // true here, so button 1 on Main loads nothing.
        Assert.True(tab);
        // Problems is loaded directly and its shell and tab are rebuilt, and this time button 1
        // loads Main.
        Application.LoadLevel(ParentScenesManager.Scene_Problems);
        Player.Step();
        root = LoginScene.BuildShell();
        tab = Host.W<UIParentBottomTab>("Tab", root);
        Host.Show(root);
        tab.button1Down();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Main, Application.loadedLevelName);
    }

    [Fact]
    public void BannerScrollsBackAndForthAndFollowsSwipes()
    {
        Host.Reset();
        GameObject root = Host.Load(ParentScenesManager.Scene_Main);
        UIParentBanner banner = Host.W<UIParentBanner>("Banner", root);
        banner.ponitContainer = Host.Node("Points", root).transform;
        banner.itemPrefab = Host.Prefab("Item");
        banner.itemPrefab.AddComponent<UITexture>();
        banner.itemPrefab.AddComponent<UIParentBannerItem>();
        banner.dotHuiPrefab = Host.Prefab("Grey");
        banner.dotHuiPrefab.AddComponent<UISprite>();
        banner.dotBaiPrefab = Host.Prefab("White");
        banner.dotBaiPrefab.AddComponent<UISprite>();
        Host.Show(root);
        // Five dot sprites: four at depth 5 and the last at 6.
        UISprite[] dots = banner.ponitContainer.GetComponentsInChildren<UISprite>();
        Assert.Equal(new[] { 5, 5, 5, 5, 6 }, System.Array.ConvertAll(dots, d => d.depth));
        UIParentBannerItem[] pages = banner.GetComponentsInChildren<UIParentBannerItem>();
        Assert.Equal(4, pages.Length);

        string seen = string.Empty;
        // Seven readings taken four one-second frames apart give 1232101: the index climbs to 3,
        // walks back to 0, then turns forward again.
        for (int i = 0; i < 7; i++)
        {
            Host.Frames(4, 1f);
            seen += UIParentBanner.list_currentIndex;
        }
        Assert.Equal("1232101", seen);
        Player.Step();
        // After one more step, with index 1, the last dot sits at -60 + 40 = -20.
        Assert.Equal(-60 + 40, dots[4].transform.localPosition.x);

        // Between two OnPress messages the index holds at 1 through eight one-second frames.
        pages[0].SendMessage("OnPress");
        Host.Frames(8, 1f);
        Assert.Equal(1, UIParentBanner.list_currentIndex);
        // A leftward drag of -3 followed by OnPress moves forward to index 2.
        pages[0].SendMessage("OnDrag", new Vector2(-3, 0));
        pages[0].SendMessage("OnPress");
        Assert.Equal(2, UIParentBanner.list_currentIndex);
        Host.Frames(60, 0.05f);
        // Three seconds of 0.05 s frames settle the banner at x -2160, to whole units.
        Assert.Equal(-2160f, banner.transform.localPosition.x, 0);
        pages[1].SendMessage("OnPress");
        // A rightward drag goes back one page. The two further drags from 1 reach 0 and stop
        // there, so the index neither wraps nor drops below 0.
        pages[1].SendMessage("OnDrag", new Vector2(3, 0));
        pages[1].SendMessage("OnPress");
        Assert.Equal(1, UIParentBanner.list_currentIndex);
        for (int i = 0; i < 2; i++)
        {
            pages[1].SendMessage("OnPress");
            pages[1].SendMessage("OnDrag", new Vector2(3, 0));
            pages[1].SendMessage("OnPress");
        }
        Assert.Equal(0, UIParentBanner.list_currentIndex);
        pages[2].SendMessage("OnPress");
        pages[2].SendMessage("OnDrag", new Vector2(-3, 0));
        pages[2].SendMessage("OnPress");
        // The click records the page's own number, Banner_2, while the index is 1; four more
        // seconds move the index to 2.
        Host.Click(pages[2]);
        Assert.Contains("Event:Banner_2", Umeng.Analytics.calls);
        Host.Frames(4, 1f);
        Assert.Equal(2, UIParentBanner.list_currentIndex);
    }

    [Fact]
    public void AnalyticsStartsOnceAndTracksEachScene()
    {
        Host.Reset();
        Open(ParentScenesManager.Scene_Main);
        Open(ParentScenesManager.Scene_Problems);
        UmengAnalysis.instance.GameBegin("3");
        UmengAnalysis.instance.GameEnd("3");
        UmengAnalysis.instance.GameDayEnter("1");
        UmengAnalysis.instance.userLogout();
        // Start and SetLogEnabled are recorded once, although two scenes opened. Main's page ends
        // before Problems begins, and Problems has no PageEnd because it is still open. GameBegin
        // and GameEnd("3") become Game_3, and GameDayEnter("1") becomes GameDay_1.
        Assert.Equal(new[] { "Start:YOUR_UMENG_ANDROID_APP_KEY:official", "SetLogEnabled:True", "PageBegin:Main", "PageEnd:Main",
            "PageBegin:Problems", "EventBegin:Game_3", "EventEnd:Game_3", "Event:GameDay_1", "ProfileSignOff" }, Umeng.Analytics.calls);
    }

    [Fact]
    public void LabelColliderFollowsTheLabelAndTestShowsItsSample()
    {
        Host.Reset();
        GameObject root = Host.Load(ParentScenesManager.Scene_Main);
        UILabel label = Host.W<UILabel>("Label", root);
        BoxCollider box = label.gameObject.AddComponent<BoxCollider>();
        UILablelCollider follower = label.gameObject.AddComponent<UILablelCollider>();
        Test sample = Host.W<Test>("Sample", root);
        sample.label = Host.W<UILabel>("SampleLabel", root);
        Host.Show(root);
        label.width = 320;
        label.height = 48;
        // Setting labelText copies it to the label and sizes the BoxCollider to the label's 320 x
        // 48 at once, with no frame stepped.
        follower.labelText = "长按复制";
        Assert.Equal("长按复制", label.text);
        Assert.Equal(new Vector3(320, 48, 0), box.size);
        // The sample's label was filled when the scene was shown.
        Assert.StartsWith("在与孩子的矛盾中", sample.label.text);
    }
}
