/*
 * Covers the first-run flow: the StartInfo screen that asks sex, age band and sub-age, the paged
 * questionnaire in StartTest, and the problem list with its intro. Each scene is assembled by hand
 * from Host nodes and widgets, wired into the screen's public fields, then shown so its scripts
 * start. Results are read from panel active flags and sprite names. The profile is checked by
 * fetching it back with NetTest.userInfoGet, so the asserts cover what reached the server rather
 * than only local state.
 */
using UnityEngine;
using Xunit;

public class FirstRunTests
{
    /// <summary>
    /// Creates a panel node with children named prefix1 up to prefixcount, e.g. Age with ButtonAge1
    /// to ButtonAge3; tests click these children by name.
    /// </summary>
    static GameObject Buttons(string panel, GameObject parent, string prefix, int count)
    {
        GameObject go = Host.Node(panel, parent);
        for (int i = 1; i <= count; i++) Host.Node(prefix + i, go);
        return go;
    }

    /// <summary>
    /// The static settings pageMode, oriScene and panelName must be set before this call, because
    /// Show runs the script's first frame. The sub-age panels hold 4, 6 and 3 buttons under Sub1,
    /// Sub2 and Sub3.
    /// </summary>
    static UIParentStartInfo StartInfo()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_StartInfo);
        UIParentStartInfo s = Host.W<UIParentStartInfo>("StartInfo", root);
        s.PanelChildSex = Host.Node("Sex", s.gameObject);
        Host.Node("ButtonSexBoy", s.PanelChildSex);
        Host.Node("ButtonSexGirl", s.PanelChildSex);
        s.PanelChildAge = Buttons("Age", s.gameObject, "ButtonAge", 3);
        s.PanelChildAgeSub1 = Buttons("Sub1", s.gameObject, "ButtonAge", 4);
        s.PanelChildAgeSub2 = Buttons("Sub2", s.gameObject, "ButtonAge", 6);
        s.PanelChildAgeSub3 = Buttons("Sub3", s.gameObject, "ButtonAge", 3);
        Host.Show(root);
        return s;
    }

    /// <summary>
    /// Order is sex, age, then sub-ages 1 to 3, matching the expected arrays in the tests.
    /// </summary>
    static bool[] Shown(UIParentStartInfo s)
    {
        return new[] { s.PanelChildSex.activeSelf, s.PanelChildAge.activeSelf, s.PanelChildAgeSub1.activeSelf, s.PanelChildAgeSub2.activeSelf, s.PanelChildAgeSub3.activeSelf };
    }

    // The user's profile as the server returns it now.
    static int[] ServerProfile()
    {
        // Sex is set to 9 as a marker; the wait ends only when the reply writes a Sex other than
        // 9.
        ParentUser.getInstance().Sex = 9;
        NetTest.userInfoGet();
        Host.Until(() => ParentUser.getInstance().Sex != 9);
        return new[] { ParentUser.getInstance().Sex, ParentUser.getInstance().age1, ParentUser.getInstance().age2 };
    }


    [Fact]
    public void FirstRunAsksSexAgeAndSubAgeThenOpensTheQuestionnaire()
    {
        // Boy gives Sex 1. ButtonAge2 opens Sub2 and gives age1 1, and Sub2's ButtonAge3 gives
        // age2 2. Each stored value is the button number minus one, giving {1, 1, 2}.
        Host.SignedUp("13700000001");
        UIParentStartInfo s = StartInfo();
        Assert.Equal(new[] { true, false, false, false, false }, Shown(s));
        Host.Click(s.PanelChildSex.transform.Find("ButtonSexBoy"));
        Assert.Equal(new[] { false, true, false, false, false }, Shown(s));
        Host.Click(s.PanelChildAge.transform.Find("ButtonAge2"));
        Assert.Equal(new[] { false, false, false, true, false }, Shown(s));
        Host.Click(s.PanelChildAgeSub2.transform.Find("ButtonAge3"));
        Host.UntilScene(ParentScenesManager.Scene_StartTest);
        Assert.Equal(new[] { 1, 1, 2 }, ServerProfile());
    }

    [Fact]
    public void EditModeSendsOnlyThatPartAndReturns()
    {
        Host.SignedUp("13700000002");
        // Edit mode with panelName ChildAge starts on the age panel alone and returns to oriScene
        // when done.
        UIParentStartInfo.pageMode = UIParentStartInfo.PageMode.ModifyInfo;
        UIParentStartInfo.oriScene = ParentScenesManager.Scene_UserInfo;
        UIParentStartInfo.panelName = UIParentStartInfo.PanelName.ChildAge;
        UIParentStartInfo s = StartInfo();
        Assert.Equal(new[] { false, true, false, false, false }, Shown(s));
        Host.Click(s.PanelChildAge.transform.Find("ButtonAge1"));
        Host.Click(s.PanelChildAgeSub1.transform.Find("ButtonAge4"));
        Host.UntilScene(ParentScenesManager.Scene_UserInfo);
        // ButtonAge1 then Sub1's ButtonAge4 store age1 0 and age2 3; Sex is 0 because it was never
        // chosen for this account.
        Assert.Equal(new[] { 0, 0, 3 }, ServerProfile());

        UIParentStartInfo.panelName = UIParentStartInfo.PanelName.ChildSex;
        s = StartInfo();
        Assert.Equal(new[] { true, false, false, false, false }, Shown(s));
        // age2 is cleared locally before the sex edit. The server still reports 3 afterwards,
        // which shows that only the sex was sent.
        ParentUser.getInstance().age2 = 0;
        Host.Click(s.PanelChildSex.transform.Find("ButtonSexBoy"));
        Host.UntilScene(ParentScenesManager.Scene_UserInfo);
        Assert.Equal(new[] { 1, 0, 3 }, ServerProfile());
    }

    /// <summary>
    /// The current page's questions, in child order.
    /// </summary>
    static UIStartTestItem[] Items(UIParentStartTest t)
    {
        return t.pageGo.transform.Find("QuestionContainer").GetComponentsInChildren<UIStartTestItem>();
    }

    static UIStartTestItem Item(UIParentStartTest t, int id)
    {
        return System.Array.Find(Items(t), i => i.ItemID == id);
    }

    /// <summary>
    /// For example "middle 2/3": which navigation button objects are active, followed by the page
    /// label.
    /// </summary>
    static string Buttons(UIParentStartTest t)
    {
        return (t.firstGo.activeSelf ? "first" : "") + (t.commonGo.activeSelf ? "middle" : "") + (t.lastGo.activeSelf ? "last" : "") + " " + t.lblPage.text;
    }

    [Fact]
    public void QuestionnairePagesRememberChoicesAndSubmitTheCategoryMostChosen()
    {
        Host.SignedUp("13700000003");
        GameObject root = Host.Load(ParentScenesManager.Scene_StartTest);
        UIParentStartTest t = Host.W<UIParentStartTest>("StartTest", root);
        t.pageGo = Host.Node("Page", t.gameObject);
        Host.Node("QuestionContainer", t.pageGo);
        t.TestItemPrefab = Host.Prefab("Item");
        t.TestItemPrefab.AddComponent<UISprite>();
        t.TestItemPrefab.AddComponent<UIStartTestItem>().spriteContent = Host.W<UISprite>("Content", t.TestItemPrefab);
        t.firstGo = Host.Node("First", t.gameObject);
        t.commonGo = Host.Node("Common", t.gameObject);
        t.lastGo = Host.Node("Last", t.gameObject);
        t.lblPage = Host.W<UILabel>("Page", t.gameObject);
        Host.Show(root);
        // Waits until ParentHallData's ProblemList holds five entries from the server before
        // checking the first page.
        Host.Until(() => ParentHallData.getInstance().ProblemList.Length() == 5);

        Assert.Equal("first 1/3", Buttons(t));
        // Five questions per page: 1 to 5, then 6 to 10, and the last page holds only 11 and 12.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, System.Array.ConvertAll(Items(t), i => i.ItemID));
        Host.Click(Item(t, 1));
        Assert.Equal("问题按钮-选中", Item(t, 1).GetComponent<UISprite>().spriteName);
        Assert.Equal("问题-1", Item(t, 1).spriteContent.spriteName);
        t.NextPageDown();
        Assert.Equal("middle 2/3", Buttons(t));
        // Item 9 is clicked twice, so it ends unselected, as the page-two array below shows.
        Host.Click(Item(t, 7));
        Host.Click(Item(t, 8));
        Host.Click(Item(t, 9));
        Host.Click(Item(t, 9));
        t.NextPageDown();
        Assert.Equal("last 3/3", Buttons(t));
        Assert.Equal(2, Items(t).Length);
        Host.Click(Item(t, 11));
        // One frame is stepped before the rebuilt page two is read.
        t.PrePageDown();
        Player.Step();
        // Items 6 to 10: 7 and 8 kept their selection across the page change, and 9 stays off.
        Assert.Equal(new[] { false, true, true, false, false }, System.Array.ConvertAll(Items(t), i => i.BSelected));
        t.SubmitDown();
        // Choices 1, 7, 8 and 11 give testResult 4, set synchronously by SubmitDown; guide becomes
        // 1 once Problems opens.
        Assert.Equal(4, ParentAppStartTest.getInstance().testResult);
        Host.UntilScene(ParentScenesManager.Scene_Problems);
        Assert.Equal(1, ParentUser.getInstance().guide);
    }

    /// <summary>
    /// testResult is set before the scene loads, and the intro shown depends on it (4 and 2 give
    /// different layouts below). Event "1" marks the classify-list reply, and the extra step lets
    /// the five items be created.
    /// </summary>
    static UIProblemList ProblemList(int testResult)
    {
        ParentAppStartTest.getInstance().testResult = testResult;
        GameObject root = Host.Load(ParentScenesManager.Scene_Problems);
        UIProblemList p = Host.W<UIProblemList>("Problems", root);
        p.DragPanel = Host.W<UIScrollView>("DragPanel", root).gameObject;
        p.ProblemItemPrefab = Host.Prefab("Problem");
        UIProblemItem item = p.ProblemItemPrefab.AddComponent<UIProblemItem>();
        item.uiSprite = p.ProblemItemPrefab.AddComponent<UISprite>();
        item.uiButton = p.ProblemItemPrefab.AddComponent<UIButton>();
        p.flowText = Host.W<UIFlowText>("Flow", root);
        p.flowText.label = Host.W<UILabel>("Label", p.flowText.gameObject);
        p.flowText.twPos = p.flowText.label.gameObject.AddComponent<TweenPosition>();
        p.IntroPanel = Host.Node("Intro", root);
        p.spriteIntroPanelBg = Host.W<UISprite>("Bg", p.IntroPanel);
        p.IntroConfirmDown = Host.Node("Down", p.IntroPanel);
        p.IntroConfirmUp = Host.Node("Up", p.IntroPanel);
        Host.W<UISprite>("SpriteProblem", Host.Node("SpriteDes", p.IntroConfirmDown));
        Host.W<UISprite>("SpriteProblem", Host.Node("SpriteDes", p.IntroConfirmUp));
        bool listed = false;
        ParentEventManager.Instance.AddEvent("1", (e, a) => listed = true);
        Host.Show(root);
        Host.Until(() => listed);
        Player.Step();
        Assert.Equal(5, p.DragPanel.GetComponentsInChildren<UIProblemItem>().Length);
        return p;
    }

    [Fact]
    public void ProblemListShowsTheIntroThenOpensTheChosenCategory()
    {
        Host.Reset();
        UIProblemList p = ProblemList(4);
        UIProblemItem[] items = p.DragPanel.GetComponentsInChildren<UIProblemItem>();
        Assert.Equal("社交能力培养", items[4].uiSprite.spriteName);
        // Items run down from y 650 in steps of 113: index 2 sits at 650 - 226 = 424.
        Assert.Equal(650f - 113 * 2, items[2].transform.localPosition.y);
        // Result 4 shows mask 蒙版-4 and the lower confirm at y 38. Its sprite takes the name of
        // ProblemList entry 4, which is not the sprite of items[4].
        Assert.True(p.IntroPanel.activeSelf);
        Assert.Equal("蒙版-4", p.spriteIntroPanelBg.spriteName);
        Assert.True(p.IntroConfirmDown.activeSelf && !p.IntroConfirmUp.activeSelf);
        Assert.Equal(38f, p.IntroConfirmDown.transform.localPosition.y);
        Assert.Equal("亲子沟通问题", p.IntroConfirmDown.transform.Find("SpriteDes/SpriteProblem").GetComponent<UISprite>().spriteName);

        Assert.Equal(ParentHallData.FamousWords[0], p.flowText.label.text);
        // Finishing a flow moves to the next famous word and puts the label back at x 700.
        p.flowText.onLabelFlowFinish();
        Assert.Equal(ParentHallData.FamousWords[1], p.flowText.label.text);
        Assert.Equal(700f, p.flowText.label.transform.localPosition.x);

        // Closing the intro clears testResult to 0.
        p.OnIntroNext();
        Assert.False(p.IntroPanel.activeSelf);
        Assert.Equal(0, ParentAppStartTest.getInstance().testResult);
        // Clicking items[2] sets problemID 3 (index plus one) and opens TestIntro after one frame.
        Host.Click(items[2]);
        Player.Step();
        Assert.Equal(3, ParentTestManager.getInstance().problemID);
        Assert.Equal(ParentScenesManager.Scene_TestIntro, Application.loadedLevelName);

        // Result 2 uses the upper confirm instead, at y 250 - 317 = -67.
        p = ProblemList(2);
        Assert.True(p.IntroConfirmUp.activeSelf && !p.IntroConfirmDown.activeSelf);
        Assert.Equal(250f - 317, p.IntroConfirmUp.transform.localPosition.y);
        Assert.Equal("蒙版-2", p.spriteIntroPanelBg.spriteName);
    }
}
