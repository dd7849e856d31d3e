/*
 * Drives the parent questionnaire and the talk flow end to end through their scenes. Each screen
 * helper loads a scene, builds its widget tree by hand, wires the component's fields and then
 * calls Host.Show. Tests click answers or call button handlers, move between scenes with
 * Player.Step or Host.UntilScene, and check labels, manager singletons and recorded analytics
 * calls. Every test begins with Host.SignedUp or Host.Reset, and the tests rely on manager state
 * carrying over: values set in one scene are read in the next.
 */
using UnityEngine;
using Xunit;

public class TestAndTalkTests
{

    /// <summary>
    /// Named UILabel under parent; every screen builder here uses it for its text fields.
    /// </summary>
    static UILabel Label(string name, GameObject parent)
    {
        return Host.W<UILabel>(name, parent);
    }

    /// <summary>
    /// Leaves the intro for the question scene: it loads and shows the intro, calls its StartDown
    /// handler and then calls Host.UntilScene for Scene_Test, so TestScreen is called only after
    /// this returns.
    /// </summary>
    static void StartTest()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_TestIntro);
        UIParentTestIntro intro = Host.W<UIParentTestIntro>("Intro", root);
        Host.Show(root);
        intro.StartDown();
        Host.UntilScene(ParentScenesManager.Scene_Test);
    }

    /// <summary>
    /// Builds the question screen with one answer prefab whose item owns its own label, plus
    /// progress labels, slider, question text and the two crowd-feedback labels, each given a
    /// TweenAlpha. All fields are set before Host.Show so the assertions can read them straight
    /// after.
    /// </summary>
    static UIParentTest TestScreen()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_Test);
        UIParentTest t = Host.W<UIParentTest>("Test", root);
        t.AnswerContainer = Host.Node("Answers", t.gameObject);
        t.AnswerItemPrefab = Host.Prefab("Answer");
        t.AnswerItemPrefab.AddComponent<UIParentTestAnswerItem>().lblAnswer = Label("Label", t.AnswerItemPrefab);
        t.lblProcess = Label("Process", t.gameObject);
        t.lblProcessAll = Label("ProcessAll", t.gameObject);
        t.siliderProcess = Host.W<UISlider>("Slider", t.gameObject);
        t.lblContent = Label("Content", t.gameObject);
        t.lblSameNum = Label("SameNum", t.gameObject);
        t.lblSameNum.gameObject.AddComponent<TweenAlpha>();
        t.lblSameWho = Label("SameWho", t.gameObject);
        t.lblSameWho.gameObject.AddComponent<TweenAlpha>();
        Host.Show(root);
        return t;
    }

    /// <summary>
    /// Returns answer items under the container in hierarchy order. Tests call it again after each
    /// click instead of keeping an older array.
    /// </summary>
    static UIParentTestAnswerItem[] Answers(UIParentTest t)
    {
        return t.AnswerContainer.GetComponentsInChildren<UIParentTestAnswerItem>();
    }

    /// <summary>
    /// Builds the result screen, including the intro panel that nextDown reveals.
    /// </summary>
    static UIParentTestResult ResultScreen()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_TestResult);
        UIParentTestResult r = Host.W<UIParentTestResult>("Result", root);
        r.uilabel = Label("Label", r.gameObject);
        r.panelIntro = Host.Node("Intro", r.gameObject);
        r.sptResultContent = Host.W<UISprite>("Sprite", r.gameObject);
        r.lblUserName = Label("User", r.gameObject);
        r.lblResultTitle = Label("Title", r.gameObject);
        r.lblResultContent = Label("Content", r.gameObject);
        Host.Show(root);
        return r;
    }

    [Fact]
    public void ScoredTestSendsTheTotalAndTheResultOpensTheServersTalk()
    {
        Host.SignedUp("13600000001");
        // Problem 4 gives a three-question test, as the 1/3 counter below confirms.
        ParentTestManager.getInstance().setProblemID(4);
        StartTest();
        UIParentTest t = TestScreen();
        Assert.Equal("问题-1", t.lblProcess.text);
        Assert.Equal("1/3", t.lblProcessAll.text);
        Assert.Equal("孩子不愿意说心里话时你会怎么做", t.lblContent.text);
        Assert.Equal(string.Empty, t.lblSameNum.text);
        UIParentTestAnswerItem[] answers = Answers(t);
        // The four answers are laid out 142 apart and symmetric about zero: 213, 71, -71, -213.
        Assert.Equal(new[] { 213f, 71f, -71f, -213f }, System.Array.ConvertAll(answers, a => a.transform.localPosition.y));
        Assert.Equal("讲道理", answers[1].lblAnswer.text);
        Host.Click(answers[1]);
        Assert.Equal("2/3", t.lblProcessAll.text);
        // Precision 3 compares after rounding to three decimals, so one of three questions
        // answered gives 0.333.
        Assert.Equal(1f / 3, t.siliderProcess.value, 3);
        // Only the range of the share is fixed: the two-digit pattern accepts anything from 30% up
        // to 89%.
        Assert.Matches("^全球[3-8][0-9]%的人选择和你一样$", t.lblSameNum.text);
        Assert.EndsWith("选择和你一样", t.lblSameWho.text);
        Assert.Equal(4, Answers(t).Length);
        Host.Click(Answers(t)[2]);
        Host.Click(Answers(t)[3]);
        // Total of the three chosen answers, checked before the result scene is awaited.
        Assert.Equal(9, ParentTestManager.getInstance().ResultScore);
        Host.UntilScene(ParentScenesManager.Scene_TestResult);

        UIParentTestResult r = ResultScreen();
        Assert.Equal("需要帮助的家长", r.lblResultTitle.text);
        Assert.Equal("13600000001", r.lblUserName.text);
        Assert.Equal("您和孩子的沟通常常不顺利。\r\n·常常批评孩子\r\n·很少倾听孩子\r\n·容易发脾气\r\n从每天认真听孩子说五分钟开始。", r.lblResultContent.text);
        // nextDown only reveals the intro panel; IntroStartDown then leaves for the talk scene on
        // the next Player.Step.
        r.nextDown();
        Assert.True(r.panelIntro.activeSelf);
        r.IntroStartDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Talk, Application.loadedLevelName);
        // The result opens talk 1, which has the same title the talk list shows in its first row.
        Assert.Equal(1, ParentTalkManager.getInstance().talkID);
        Assert.Equal("孩子在商场想要玩具", ParentTalkManager.getInstance().talkDes);
    }

    [Fact]
    public void StandaloneTestTakesTheTableAndOpensTheResultWithoutTheServer()
    {
        Host.Reset();
        // With bAlone set, the test has six questions, and the result scene comes after a single
        // Player.Step rather than Host.UntilScene.
        ParentAppConfig.bAlone = true;
        StartTest();
        UIParentTest t = TestScreen();
        Assert.Equal("1/6", t.lblProcessAll.text);
        // Always picks the first answer; this run lands in band 0 for both title and text.
        for (int i = 0; i < 6; i++) Host.Click(Answers(t)[0]);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TestResult, Application.loadedLevelName);
        UIParentTestResult r = ResultScreen();
        Assert.Equal("沟通大师", r.lblResultTitle.text);
        // In standalone mode the content is the band text as one bullet between CRLF pairs.
        Assert.Equal("\r\n·" + ParentTestManager.TestResult[0] + "\r\n", r.lblResultContent.text);
        r.IntroStartDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Talk, Application.loadedLevelName);
        Assert.Equal("孩子在商场想要玩具", ParentTalkManager.getInstance().talkDes);
    }

    [Fact]
    public void StandaloneTotalsReachEveryBand()
    {
        Host.Reset();
        // Each pair is a per-answer score and the band index it must reach. Six questions at score
        // 2 total 12 for band 0; at score 5 they total 30 for band 3.
        int[][] cases = { new[] { 2, 0 }, new[] { 3, 1 }, new[] { 4, 2 }, new[] { 5, 3 } };
        foreach (int[] c in cases)
        {
            ParentTestManager m = ParentTestManager.getInstance();
            m.initTest();
            // Every question must offer an answer with score c[0]; otherwise Find returns null and
            // reading score throws.
            foreach (ParentTestQuestion q in m.questionList) q.resultScore = q.answerlist.Find(a => a.score == c[0]).score;
            Assert.Equal(6 * c[0], m.ResultScore);
            Assert.Equal(ParentTestManager.TestResult[c[1]], m.testResultStr);
            Assert.Equal(ParentTestManager.TestResultTitle[c[1]], m.testResultTitle);
        }
    }

    /// <summary>
    /// Talk line prefab carrying an expression sprite and a content label, which Said reads back.
    /// </summary>
    static GameObject TalkItemPrefab(string name)
    {
        GameObject prefab = Host.Prefab(name);
        UITalkItem item = prefab.AddComponent<UITalkItem>();
        item.sptExpression = Host.W<UISprite>("Expression", prefab);
        item.lblContent = Label("Content", prefab);
        return prefab;
    }

    /// <summary>
    /// Builds the talk screen with separate child and parent line prefabs and three answer buttons,
    /// each with a BoxCollider and a child label. It also adds the confirm box, the star bar, and
    /// the background and result nodes.
    /// </summary>
    static UIParentTalk TalkScreen()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_Talk);
        UIParentTalk t = Host.W<UIParentTalk>("Talk", root);
        t.svTalk = Host.W<UIScrollView>("Scroll", t.gameObject);
        t.svTalk.gameObject.AddComponent<UIPanel>();
        t.childTalkItemPrefab = TalkItemPrefab("Child");
        t.parentTalkItemPrefab = TalkItemPrefab("Parent");
        t.answerListGo = Host.Node("Answers", t.gameObject);
        // There are exactly three slots; a question with fewer answers leaves the spare slot
        // disabled, which Offered shows as "-".
        t.answerTalkBtnList = new UIButton[3];
        t.answerTalkLblList = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            t.answerTalkBtnList[i] = Host.W<UIButton>("Answer" + i, t.answerListGo);
            t.answerTalkBtnList[i].gameObject.AddComponent<BoxCollider>();
            t.answerTalkLblList[i] = Label("Label", t.answerTalkBtnList[i].gameObject);
        }
        t.confirmObj = Host.Node("Confirm", t.gameObject);
        Host.W<UIButton>("Ok", t.confirmObj);
        t.lblConfirm = Label("ConfirmText", t.confirmObj);
        t.satisfactionValue = UserTests.Stars("Stars", t.gameObject, 100);
        t.lblTalkTitle = Label("Title", t.gameObject);
        t.bgBig = Host.Node("BgBig", t.gameObject);
        t.bgSmall = Host.Node("BgSmall", t.gameObject);
        t.btnResult = Host.Node("Result", t.gameObject);
        t.waitAni = Host.Node("Wait", t.gameObject);
        t.txtSceneBg = Host.W<UITexture>("Bg", t.gameObject);
        Host.Show(root);
        return t;
    }

    static string[] Said(UIParentTalk t)
    {
        // Each line is the sprite name and the text joined by a colon, in hierarchy order.
        return System.Array.ConvertAll(t.svTalk.GetComponentsInChildren<UITalkItem>(), i => i.sptExpression.spriteName + ":" + i.lblContent.text);
    }

    static string[] Offered(UIParentTalk t)
    {
        // Gives the label text when the nearest BoxCollider at or above the label, the one on its
        // button, is enabled, and "-" otherwise. This lets disabled slots show up in one array.
        return System.Array.ConvertAll(t.answerTalkLblList, l => l.GetComponentInParent<BoxCollider>().enabled ? l.text : "-");
    }

    [Fact]
    public void TalkPlaysLinesMovesOnAnswersAndSendsItsResult()
    {
        Host.SignedUp("13600000002");
        // talkID is set before initTalkManager, and the screen is built only after both.
        ParentTalkManager.getInstance().talkID = 1;
        ParentTalkManager.getInstance().initTalkManager();
        UIParentTalk t = TalkScreen();
        Assert.Equal("孩子在商场想要玩具", t.lblTalkTitle.text);
        // At first only the opening line is shown and the answer panel is hidden.
        Assert.Equal(new[] { "girl-大哭:妈妈我要这个玩具" }, Said(t));
        Assert.False(t.answerListGo.activeSelf);
        Host.Frames(16, 0.1f);
        Assert.Equal(2, Said(t).Length);
        Assert.Equal("mother-默认:这个玩具家里已经有了", Said(t)[1]);
        // Waits for the answer panel; by then the third line, the question, has been added.
        Host.Until(() => t.answerListGo.activeSelf, 0.1f);
        Assert.Equal("girl-默认:孩子开始哭闹，你会怎么做？", Said(t)[2]);
        Assert.Equal(new[] { "大声训斥", "先接纳情绪", "转移注意" }, Offered(t));
        Assert.Equal(20, ParentTalkManager.getInstance().IntimacyValue);

        // The first answer disables every slot at once and drops intimacy from 20 to 10.
        Host.Click(t.answerTalkBtnList[0]);
        Assert.Equal(new[] { "-", "-", "-" }, Offered(t));
        Assert.Equal(10, ParentTalkManager.getInstance().IntimacyValue);
        Host.Until(() => t.answerListGo.activeSelf, 0.1f);
        Assert.Equal("girl-哭:呜呜", Said(t)[4]);
        // The second question offers two answers, so the third slot reads "-".
        Assert.Equal(new[] { "回家再说", "约定愿望单", "-" }, Offered(t));

        Host.Click(t.answerTalkBtnList[1]);
        // The middle answer lifts intimacy from 10 to 30, which lights two stars.
        Assert.Equal(30, ParentTalkManager.getInstance().IntimacyValue);
        Assert.Equal(2, UserTests.Lit(t.satisfactionValue));
        Host.Until(() => t.btnResult.activeSelf, 0.1f);
        Assert.False(t.answerListGo.activeSelf);
        // resultDown moves to the talk result scene, and the new task cards received are 1, 2 and
        // 3.
        t.resultDown();
        Host.UntilScene(ParentScenesManager.Scene_TalkResult);
        Assert.Equal(new[] { 1, 2, 3 }, ParentTaskCardManager.getInstance().newReceiveList.keyList);

        GameObject root = Host.Load(ParentScenesManager.Scene_TalkResult);
        UIParentTalkResult r = Host.W<UIParentTalkResult>("Result", root);
        r.lblContent = Label("Content", r.gameObject);
        r.panelIntro = Host.Node("Intro", r.gameObject);
        Host.Show(root);
        // The result text keeps its bullets, CRLF breaks and three trailing newlines exactly.
        Assert.Equal("‧训斥会让孩子更加委屈\r\n‧和孩子一起约定规则是好办法\r\n\n\n\n", r.lblContent.text);
        r.IntroStartDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TaskCard, Application.loadedLevelName);
        // Coming from the talk result, the task card opens with showMode 1.
        Assert.Equal(1, UIParentTaskCard.showMode);
    }

    [Fact]
    public void TalkListShowsOneRowPerTitleAndOpensItsTalk()
    {
        Host.Reset();
        GameObject root = Host.Load(ParentScenesManager.Scene_TalkList);
        UIParentTalkList list = Host.W<UIParentTalkList>("List", root);
        list.listContentGo = Host.Node("Content", root);
        list.listItemPrefab = Host.Prefab("Row");
        list.listItemPrefab.AddComponent<UISprite>();
        list.listItemPrefab.AddComponent<UIButton>();
        UIParentTalkListItem row = list.listItemPrefab.AddComponent<UIParentTalkListItem>();
        row.lblName = Label("Name", list.listItemPrefab);
        row.lblIndex = Label("Index", list.listItemPrefab);
        list.listItemBtnGroupGo = Host.Node("Buttons", root);
        Host.Show(root);
        UIParentTalkListItem[] rows = list.listContentGo.GetComponentsInChildren<UIParentTalkListItem>();
        // One row per title, index before name.
        Assert.Equal(new[] { "1 孩子在商场想要玩具", "2 孩子不肯写作业" }, System.Array.ConvertAll(rows, i => i.lblIndex.text + " " + i.lblName.text));
        Assert.Equal(674f, rows[1].transform.localPosition.y);
        Assert.Equal(552f, list.listItemBtnGroupGo.transform.localPosition.y);
        // Opening row 2 sets talkID 2, loads a tree whose current node has two children, and
        // begins analytics event Game_6.
        rows[1].gotoTalk();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Talk, Application.loadedLevelName);
        Assert.Equal(2, ParentTalkManager.getInstance().talkID);
        Assert.Equal(2, ParentTalkManager.getInstance().talkTree.currentNodeChildList.Count);
        Assert.Contains("EventBegin:Game_6", Umeng.Analytics.calls);
    }
}
