/*
 * Covers the training lessons: the lesson list, how server progress turns game results into
 * per-game states, the lesson info rows built from those states, the scene each game id opens, and
 * the rules of games 1 and 3. Server replies are fed through Host.Await with an event id and a
 * NetTest call. The later Progress call turns the results recorded that way into Over, Start or
 * lock states. ParentTrainingManager.CurrentTraining and its CurrentGame are shared by the info
 * screen, the result detail buttons and startGameByID, so tests set them before loading the scene
 * whose buttons depend on them. The last test follows a day lesson across game 1, a task card and
 * game 2, back to main.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrainingTests
{
    /// <summary>
    /// Shorthand; each read calls getInstance again rather than caching the manager.
    /// </summary>
    static ParentTrainingManager Trainings
    {
        get { return ParentTrainingManager.getInstance(); }
    }


    static void Progress()
    {
        // Fetches training progress under event 14. Tests call it after recording game results, so
        // the states they check reflect those results.
        Host.Await("14", NetTest.getTrainingProgress);
    }

    static string States(string lesson)
    {
        string s = string.Empty;
        // Concatenates id and state for each game in the lesson, space-separated and trimmed, e.g.
        // "1Over 2Start".
        foreach (ParentTrainingGame g in Trainings.trainingList.getValue(lesson).gameList.dictionary.Values) s += g.gameId + g.gameState + " ";
        return s.Trim();
    }

    [Fact]
    public void TrainingListShowsEachLessonAndOpensAnUnlockedOne()
    {
        Host.Reset();
        GameObject root = Host.Load(ParentScenesManager.Scene_Training);
        UIParentTraining list = Host.W<UIParentTraining>("Training", root);
        list.listContentGo = Host.Node("Content", root);
        list.listItemPrefab = Host.Prefab("Row");
        list.listItemPrefab.AddComponent<UISprite>();
        UIParentTrainingItem row = list.listItemPrefab.AddComponent<UIParentTrainingItem>();
        row.ItemBg = Host.W<UISprite>("Bg", list.listItemPrefab);
        row.ItemBtnGo = Host.W<UISprite>("Go", list.listItemPrefab);
        row.ItemBtnGo.gameObject.AddComponent<UIButton>();
        Host.Show(root);
        UIParentTrainingItem[] rows = list.listContentGo.GetComponentsInChildren<UIParentTrainingItem>();
        // Each lesson row has its own background sprite; only the fourth shows the lock icon.
        Assert.Equal(new[] { "课程-1", "课程-2", "课程-3", "课程-4" }, System.Array.ConvertAll(rows, r => r.ItemBg.spriteName));
        Assert.Equal(new[] { "开始课程图标", "开始课程图标", "开始课程图标", "课程锁定图标" }, System.Array.ConvertAll(rows, r => r.ItemBtnGo.GetComponent<UIButton>().normalSprite));
        // The expected y is 718 less two steps of 115, i.e. 488 for the third row.
        Assert.Equal(718f - 115 * 2, rows[2].transform.localPosition.y);
        // The locked fourth row leaves the list scene in place; the first row opens its info and
        // logs GameDay_1.
        rows[3].gotoTrain();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Training, Application.loadedLevelName);
        rows[0].gotoTrain();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TrainingInfo, Application.loadedLevelName);
        Assert.Equal("1", Trainings.CurrentTraining.trainingID);
        Assert.Contains("Event:GameDay_1", Umeng.Analytics.calls);
    }

    [Fact]
    public void ProgressMarksPlayedGamesDoneAndOpensTheFirstUnplayed()
    {
        Host.SignedUp("13500000001");
        // Results for games 1 and 3 are recorded before progress is read.
        Host.Await("101", () => NetTest.game1Result("1:1|2:2"));
        Host.Await("103", () => NetTest.game3Result("1:1@2|2:3@18"));
        Progress();
        // In lessons 1 and 2, the game with a result reads Over and the other reads Start. Lessons
        // 3 and 4 hold one game each, both at Start.
        Assert.Equal("1Over 2Start", States("1"));
        Assert.Equal("3Over 4Start", States("2"));
        Assert.Equal("5Start", States("3"));
        Assert.Equal("6Start", States("4"));
        Assert.Equal(1, Trainings.trainingList.getValue("4").trainingState);
    }

    /// <summary>
    /// Points CurrentTraining at the lesson before loading its info scene. It then builds four
    /// picture textures, the games panel, and a game row prefab with six buttons, a background and
    /// a finished mark.
    /// </summary>
    static UIParentTrainingInfo LessonInfo(string lesson)
    {
        Trainings.CurrentTraining = Trainings.trainingList.getValue(lesson);
        GameObject root = Host.Load(ParentScenesManager.Scene_TrainingInfo);
        UIParentTrainingInfo info = Host.W<UIParentTrainingInfo>("Info", root);
        info.spriteTrainingText = Host.W<UISprite>("Text", root);
        info.goInfo = Host.Node("InfoPics", root);
        for (int i = 1; i <= 4; i++) Host.W<UITexture>("Pic" + i, info.goInfo);
        info.infoPicBg = Host.W<UITexture>("PicBg", root);
        info.panelGames = Host.W<UIPanel>("Games", root);
        info.gameItemPrefab = Host.Prefab("Game");
        info.gameItemPrefab.AddComponent<UISprite>();
        UIParentGameItem item = info.gameItemPrefab.AddComponent<UIParentGameItem>();
        item.lblIndex = Host.W<UILabel>("Index", info.gameItemPrefab);
        item.lblName = Host.W<UILabel>("Name", info.gameItemPrefab);
        item.lblDes = Host.W<UILabel>("Des", info.gameItemPrefab);
        item.btnLock = Host.W<UIButton>("Lock", info.gameItemPrefab);
        item.btnStart = Host.W<UIButton>("Start", info.gameItemPrefab);
        item.btnRedo = Host.W<UIButton>("Redo", info.gameItemPrefab);
        item.btnReview = Host.W<UIButton>("Review", info.gameItemPrefab);
        item.btnGoOn = Host.W<UIButton>("GoOn", info.gameItemPrefab);
        item.btnMore = Host.W<UIButton>("More", info.gameItemPrefab);
        item.sptBg = Host.W<UISprite>("Bg", info.gameItemPrefab);
        item.sptIsFinished = Host.W<UISprite>("Finished", info.gameItemPrefab);
        Host.Show(root);
        return info;
    }

    static UIParentGameItem[] Rows(UIParentTrainingInfo info)
    {
        return info.panelGames.GetComponentsInChildren<UIParentGameItem>();
    }

    // The buttons a row shows, and its background.
    static string Row(UIParentGameItem r)
    {
        // Index and name, then the names of active buttons in list order, the finished mark if
        // shown, then the background, e.g. "2问题评估 Start 课时底板".
        string s = r.lblIndex.text + r.lblName.text;
        foreach (UIButton b in new[] { r.btnLock, r.btnStart, r.btnRedo, r.btnReview, r.btnGoOn, r.btnMore })
            if (b.gameObject.activeSelf) s += " " + b.name;
        return s + (r.sptIsFinished.gameObject.activeSelf ? " Finished " : " ") + r.sptBg.spriteName;
    }

    [Fact]
    public void LessonInfoShowsGamesByStateStartsThemAndReviewsResults()
    {
        Host.SignedUp("13500000002");
        Host.Await("101", () => NetTest.game1Result("1:1|2:2"));
        Host.Await("104", () => NetTest.game4Result("1:1|2:1|3:2", "1"));
        // The talk result is recorded as well; lesson 4's row is later expected to offer Review.
        Host.Await("9", () => NetTest.talkResult(1, 20));
        Progress();
        UIParentTrainingInfo info = LessonInfo("1");
        // In lesson 1 the played game offers Redo and Review and is marked finished; the next game
        // offers Start.
        Assert.Equal(new[] { "1父母类型 Redo Review Finished 课时底板", "2问题评估 Start 课时底板" }, System.Array.ConvertAll(Rows(info), Row));
        Assert.Equal("课程文字-1", info.spriteTrainingText.spriteName);
        // startDown on game 2 opens its intro scene.
        Rows(info)[1].startDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsIntro, Application.loadedLevelName);

        // GoOn is forced directly on game 5 so that button appears on its row.
        Trainings.trainingList.getValue("3").gameList.getValue("5").gameState = GameState.GoOn;
        info = LessonInfo("3");
        Assert.Equal("1理解背后的需求 GoOn 课时底板", Row(Rows(info)[0]));

        info = LessonInfo("2");
        // Passing true includes inactive textures; lesson 2 shows only its second picture.
        Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(info.goInfo.GetComponentsInChildren<UITexture>(true), t => t.gameObject.activeSelf));
        // Game 3 has no result and offers Start; game 4, with its result, offers More and is
        // marked finished.
        Assert.Equal(new[] { "1喜怒哀乐知多少 Start 课时底板", "2理解孩子的语言 More Finished 课时底板" }, System.Array.ConvertAll(Rows(info), Row));
        // The go button picks game 3, the row still at Start, and opens its scene with an
        // analytics begin.
        info.btnGoDown();
        Assert.Equal("3", Trainings.CurrentTraining.CurrentGame.gameId);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameXnal, Application.loadedLevelName);
        Assert.Contains("EventBegin:Game_3", Umeng.Analytics.calls);

        info = LessonInfo("2");
        // Reviewing game 4 switches CurrentGame to it and fills the Txy manager's result text,
        // while game 3's list entry keeps its own id.
        Rows(info)[1].reveiewDown();
        Host.UntilScene(ParentScenesManager.Scene_GameTxyResult);
        Assert.Equal("您能听懂孩子话里的意思。", ParentGameTxyManager.getInstance().resultStr);
        Assert.Equal("4", Trainings.CurrentTraining.CurrentGame.gameId);
        Assert.Equal("3", Trainings.CurrentTraining.gameList.getValue("3").gameId);

        info = LessonInfo("1");
        // Reviewing game 1 restores its stored progress string into the Fmlx manager.
        Rows(info)[0].reveiewDown();
        Host.UntilScene(ParentScenesManager.Scene_GameFmlxResult);
        Assert.Equal("1:1|2:2", ParentGameFmlxManager.getInstance().progressStr);

        info = LessonInfo("4");
        Assert.Contains("Review", Row(Rows(info)[0]));
        // The review in lesson 4 is awaited on event 100; the loading overlay is hidden again
        // afterwards.
        Host.Await("100", () => Rows(info)[0].reveiewDown());
        Assert.False(UIParentLoading.instance.loadingGo.activeSelf);
    }

    [Fact]
    public void EachGameIdOpensItsSceneAndBeginsAnalyticsForMost()
    {
        Host.Reset();
        Host.Show(Host.Load(ParentScenesManager.Scene_Main));
        Trainings.initTrainingList();
        // Each row is the game id, its lesson, the scene it opens, and whether EventBegin is
        // logged; games 4 and 6 log none.
        string[][] cases =
        {
            new[] { "1", "1", "GameFmlx", "yes" }, new[] { "2", "1", "GameWtpgsIntro", "yes" }, new[] { "3", "2", "GameXnal", "yes" },
            new[] { "4", "2", "GameTxyList", "no" }, new[] { "5", "3", "GameRnl", "yes" }, new[] { "6", "4", "TalkList", "no" },
        };
        foreach (string[] c in cases)
        {
            // Cleared per case so Contains sees only the calls from this start.
            Umeng.Analytics.calls.Clear();
            Trainings.CurrentTraining = Trainings.trainingList.getValue(c[1]);
            ParentGameManager.getInstance().startGameByID(c[0]);
            Player.Step();
            Assert.Equal(c[2], Application.loadedLevelName);
            Assert.Equal(c[3] == "yes", Umeng.Analytics.calls.Contains("EventBegin:Game_" + c[0]));
        }
        Trainings.CurrentTraining = Trainings.trainingList.getValue("2");
        // With game 4 set to Start, starting it goes straight to the Txy game with talk 1, instead
        // of the list it opened in the loop.
        Trainings.CurrentTraining.gameList.getValue("4").gameState = GameState.Start;
        ParentGameManager.getInstance().startGameByID("4");
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameTxy, Application.loadedLevelName);
        Assert.Equal("1", ParentGameTxyManager.getInstance().talkID);
    }

    static UIParentFmlx Game1Screen()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_GameFmlx);
        UIParentFmlx g = Host.W<UIParentFmlx>("Game", root);
        g.lblIndex = Host.W<UILabel>("Index", root);
        g.lblContent = Host.W<UILabel>("Content", root);
        g.goTips = Host.Node("Tips", root);
        g.goYesTips = Host.Node("Yes", g.goTips);
        g.goNoTips = Host.Node("No", g.goTips);
        g.lblTipsYes = Host.W<UILabel>("YesText", g.goYesTips);
        g.lblTipsNo = Host.W<UILabel>("NoText", g.goNoTips);
        g.progressIndex = Host.W<UIProgressIndex>("Steps", root);
        // Nine dots, one per item.
        for (int i = 0; i < 9; i++) Host.W<UISprite>("Dot" + i, g.progressIndex.gameObject);
        g.btnPre = Host.W<UIButton>("Pre", root);
        g.btnNext = Host.W<UIButton>("Next", root);
        Host.Show(root);
        return g;
    }

    static UIParentFmlxResult Game1Result()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_GameFmlxResult);
        UIParentFmlxResult r = Host.W<UIParentFmlxResult>("Result", root);
        r.sptType = Host.W<UISprite>("Type", root);
        r.degreeGo = Host.Node("Stars", root);
        // Five stars; game 1's result leaves four of them active.
        for (int i = 0; i < 5; i++) Host.W<UISprite>("Star" + i, r.degreeGo);
        r.lblContent = Host.W<UILabel>("Content", root);
        r.goDetail = Host.Node("Detail", root);
        Host.Show(root);
        return r;
    }

    static UIParentResultDetailBtnGroup DetailButtons()
    {
        GameObject root = Host.Load(ParentScenesManager.Scene_GameFmlxResultDetail);
        GameObject group = Host.Node("Buttons", root);
        // Three named children; Shown finds them by these names.
        foreach (string name in new[] { "gameStateStart", "gameStateOver", "gameTrainingLast" }) Host.Node(name, group);
        UIParentResultDetailBtnGroup buttons = group.AddComponent<UIParentResultDetailBtnGroup>();
        Host.Show(root);
        return buttons;
    }

    static string Shown(UIParentResultDetailBtnGroup g)
    {
        string s = string.Empty;
        foreach (string name in new[] { "gameStateStart", "gameStateOver", "gameTrainingLast" })
            if (g.transform.Find(name).gameObject.activeSelf) s += name;
        return s;
    }

    [Fact]
    public void Game1AnswersNineItemsAndShowsTheServersResult()
    {
        Host.SignedUp("13500000003");
        Progress();
        // First-time flags are initialised, so the detail screen later offers gameStateStart.
        Trainings.initGameIsFirstTimeEnter();
        Trainings.CurrentTraining = Trainings.trainingList.getValue("1");
        ParentGameManager.getInstance().startGameByID("1");
        Player.Step();
        UIParentFmlx g = Game1Screen();
        Assert.Equal("1 孩子摔倒了我会马上扶起来", g.lblIndex.text + " " + g.lblContent.text);
        // Neither navigation button appears on the first item.
        Assert.False(g.btnPre.gameObject.activeSelf || g.btnNext.gameObject.activeSelf);
        // Yes answers item 1 and no answers item 2, moving on to item 3.
        g.yesBtnDown();
        g.noBtnDown();
        Assert.Equal("3", g.lblIndex.text);
        // Without the inactive flag only active dots count: three after reaching item 3.
        Assert.Equal(3, g.progressIndex.GetComponentsInChildren<UISprite>().Length);
        g.preBtnDown();
        Assert.Equal("2 孩子的事我喜欢替他决定", g.lblIndex.text + " " + g.lblContent.text);
        // Back on item 2, both navigation buttons show.
        Assert.True(g.btnPre.gameObject.activeSelf && g.btnNext.gameObject.activeSelf);
        g.nextBtnDown();
        Assert.Equal("3", g.lblIndex.text);
        // On the newest unanswered item there is no next button.
        Assert.False(g.btnNext.gameObject.activeSelf);
        g.preBtnDown();
        g.yesBtnDown();
        // Re-answering item 2 with yes moves straight back to item 3.
        Assert.Equal("3", g.lblIndex.text);
        // Seven no answers cover items 3 to 9; the last one ends the game.
        for (int i = 0; i < 7; i++) g.noBtnDown();
        Assert.Equal("9", g.lblIndex.text);
        Host.UntilScene(ParentScenesManager.Scene_GameFmlxResult);
        // Each pair is item:choice, with yes as 1 and no as 2; item 2 holds 1 from its second
        // answer.
        Assert.Equal("1:1|2:1|3:2|4:2|5:2|6:2|7:2|8:2|9:2", ParentGameFmlxManager.getInstance().progressStr);
        Assert.Contains("EventEnd:Game_1", Umeng.Analytics.calls);

        UIParentFmlxResult r = Game1Result();
        Assert.Equal("类型-放手型", r.sptType.spriteName);
        Assert.Equal("您愿意让孩子自己做决定，请继续保持。", r.lblContent.text);
        Assert.Equal(4, r.degreeGo.GetComponentsInChildren<UISprite>().Length);
        Assert.False(r.goDetail.activeSelf);
        // The detail scene loads on the next step; the first time through game 1 it shows only the
        // start button.
        r.btnDetailDown();
        Player.Step();
        Assert.Equal("gameStateStart", Shown(DetailButtons()));
        r = Game1Result();
        // Next goes on to game 2's intro.
        r.btnNextDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsIntro, Application.loadedLevelName);
    }

    [Fact]
    public void DetailButtonsFollowFirstTimeAndLastGame()
    {
        Host.Reset();
        Trainings.initTrainingList();
        Trainings.CurrentTraining = Trainings.trainingList.getValue("1");
        // Each case is game id, first-time flag and expected button. Game 2 shows Over even on a
        // first visit, and game 1 shows Over once it isn't first.
        string[][] cases = { new[] { "1", "True", "gameStateStart" }, new[] { "2", "True", "gameStateOver" }, new[] { "1", "False", "gameStateOver" } };
        foreach (string[] c in cases)
        {
            Trainings.CurrentTraining.CurrentGameID = c[0];
            Trainings.CurrentTraining.CurrentGame.isFirstTime = c[1] == "True";
            Assert.Equal(c[2], Shown(DetailButtons()));
        }
        UIParentResultDetailBtnGroup buttons = DetailButtons();
        // Next from game 1 opens game 2; from game 2, the last game of lesson 1, it returns to the
        // lesson info.
        buttons.NextDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsIntro, Application.loadedLevelName);
        Trainings.CurrentTraining.CurrentGameID = "2";
        buttons = DetailButtons();
        buttons.NextDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TrainingInfo, Application.loadedLevelName);
        buttons = DetailButtons();
        // Redo reopens game 2's intro, and Return goes back to the lesson info.
        buttons.RedoDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsIntro, Application.loadedLevelName);
        buttons = DetailButtons();
        buttons.ReturnDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TrainingInfo, Application.loadedLevelName);
        Trainings.CurrentTraining = Trainings.trainingList.getValue("2");
        Trainings.CurrentTraining.CurrentGameID = "4";
        // Redo for game 4 opens the Txy list, not the game.
        DetailButtons().RedoDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameTxyList, Application.loadedLevelName);
    }

    /// <summary>
    /// Reads the game-3 table into a map from item id to numbers: the third column followed by the
    /// underscore-separated fourth. For example, a row "7,x,3,12_15" gives 7 → {3, 12, 15}. Both
    /// columns must be numeric and non-empty, or int.Parse throws.
    /// </summary>
    static Dictionary<int, int[]> RightAnswers()
    {
        Dictionary<int, int[]> right = new Dictionary<int, int[]>();
        foreach (string row in CsvFileUtil.getDataFromCsv("游戏_喜怒哀乐知多少"))
        {
            string[] f = row.Split(',');
            right[int.Parse(f[0])] = System.Array.ConvertAll((f[2] + "_" + f[3]).Split('_'), int.Parse);
        }
        return right;
    }

    static void Answer(ParentGameXnalManager m, bool right)
    {
        int[] a = RightAnswers()[m.currentItem.itemId];
        // A right answer uses the table's first number plus the rest as the word list; a wrong one
        // uses 1 with the single word 1. The words are passed in reverse table order.
        List<int> words = right ? new List<int>(a[1..]) : new List<int> { 1 };
        words.Reverse();
        m.setClick(right ? a[0] : 1, words);
    }

    [Fact]
    public void Game3DrawsFiveOfEachDifficultyAndEndsOnThreeRightInARow()
    {
        Host.Reset();
        ParentGameXnalManager m = ParentGameXnalManager.getInstance();
        m.init();
        // Ten items are shown, five of difficulty 1 before five of difficulty 2, all with distinct
        // ids.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 2 }, m.itemList_show.ConvertAll(i => i.difficulty));
        Assert.Equal(10, new HashSet<int>(m.itemList_show.ConvertAll(i => i.itemId)).Count);
        Answer(m, true);
        m.next();
        // One wrong answer resets the right streak to zero without ending the game.
        Answer(m, false);
        Assert.Equal(0, m.continueRightNum);
        Assert.False(m.isOver());
        // Three right answers in a row then end the game and its first step.
        for (int i = 0; i < 3; i++)
        {
            m.next();
            Answer(m, true);
        }
        Assert.True(m.isOver());
        Assert.True(m.isFirstStepOver());
    }

    [Fact]
    public void Game3ProgressIsWrittenAndReadBackIntoTheSameChoices()
    {
        Host.Reset();
        ParentGameXnalManager m = ParentGameXnalManager.getInstance();
        m.init();
        // The first item is answered with 1 and no words, before three right answers.
        m.setClick(1, new List<int>());
        for (int i = 0; i < 3; i++)
        {
            m.next();
            Answer(m, true);
        }
        Assert.True(m.isOver());
        string progress = m.getProgressContent();
        // Ten entries: the first as id:1@ with no words, then three answered with one digit and
        // one or more words. Five unanswered follow as id:0@, and a last unanswered one has no
        // trailing bar.
        Assert.Matches(@"^\d+:1@\|(\d+:\d@\d+(_\d+)*\|){3}(\d+:0@\|){5}\d+:0@$", progress);
        List<ParentGameXnalItem> shown = m.itemList_show;
        // Each shown item as id, chosen value and words, captured before init runs again.
        List<string> chosen = shown.ConvertAll(i => i.itemId + i.emotionTypeSelected + string.Join(",", i.emotionWordsSelected));
        m.init();
        m.progressStr = progress;
        // After re-init, restoring from the progress string must rebuild the same items, choices
        // and right flags.
        m.initShowItemFromProgress();
        Assert.Equal(chosen, m.itemList_show.ConvertAll(i => i.itemId + i.emotionTypeSelected + string.Join(",", i.emotionWordsSelected)));
        Assert.Equal(shown.ConvertAll(i => i.isSelectedRight), m.itemList_show.ConvertAll(i => i.isSelectedRight));
    }

    [Fact]
    public void Games2To5ResultsAndReviewsLandInTheirManagers()
    {
        Host.SignedUp("13500000004");
        Host.Await("102", () => NetTest.game2Result("1:2|2:1"));
        // Each game's result lands in its own manager as progress strings, scores and result text.
        Assert.Equal("1:2|2:1", ParentGameWtpgsManager.getInstance().progressStr);
        Host.Await("103", () => NetTest.game3Result("1:1@2|2:3@18|3:0@"));
        Assert.Equal(20, ParentGameXnalManager.getInstance().resultScore);
        Assert.Equal("1:1@2|2:3@18|3:0@", ParentGameXnalManager.getInstance().progressStr);
        Host.Await("104", () => NetTest.game4Result("1:1|2:0", "1"));
        Assert.Equal("1", ParentGameTxyManager.getInstance().resultScore);
        Assert.Equal("试着听听孩子没说出来的话。", ParentGameTxyManager.getInstance().resultStr);
        Host.Await("105", () => NetTest.game5Result("1:1|2:1|3:1"));
        Assert.Equal(60, ParentGameRnlManager.getInstance().resultScore);
        // One EventEnd per result, in the order they were awaited.
        Assert.Equal(new[] { "EventEnd:Game_2", "EventEnd:Game_3", "EventEnd:Game_4", "EventEnd:Game_5" },
            Umeng.Analytics.calls.FindAll(c => c.StartsWith("EventEnd")));

        Progress();
        Trainings.CurrentTraining = Trainings.trainingList.getValue("3");
        // The score is zeroed so the 60 read after the review can only come from the reply.
        ParentGameRnlManager.getInstance().resultScore = 0;
        string reviewed = null;
        // Captures the argument of event 100, which the review raises with game id 5.
        ParentEventManager.Instance.AddEvent("100", (e, a) => reviewed = a);
        Host.Await("105", () => NetTest.getLastGameResults("5"));
        Assert.Equal("5", reviewed);
        Assert.Equal(60, ParentGameRnlManager.getInstance().resultScore);
        Host.Await("106", () => NetTest.getTxySceneList());
        // Txy scenes as id, name and background.
        Assert.Equal(new[] { "1孩子在商场想要玩具商场", "2孩子不肯写作业书房" },
            ParentGameTxyManager.getInstance().talkInfoList.ConvertAll(i => i.talkID + i.talkName + i.talkBg));
    }

    [Fact]
    public void DayLessonWalksGame1TheTaskCardAndGame2ThenEndsOnMain()
    {
        Host.SignedUp("13500000005");
        GameObject root = Host.Load(ParentScenesManager.Scene_Main);
        UIParentMain main = Host.W<UIParentMain>("Main", root);
        Host.Show(root);
        // The day lesson starts with game 1 and sets the day-progress flag.
        main.dayLessionDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameFmlx, Application.loadedLevelName);
        Assert.True(ParentDayProgressManager.getInstance().isInDayProgress);
        Host.Show(LoginScene.BuildShell());
        Host.Await("101", () => NetTest.game1Result("1:1|2:2"));
        Game1Result().btnDetailDown();
        Player.Step();
        UIParentResultDetailBtnGroup buttons = DetailButtons();
        // Inside the day lesson, game 1's detail shows only the over button.
        Assert.Equal("gameStateOver", Shown(buttons));
        buttons.NextDown();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_TaskCard, Application.loadedLevelName);
        // Next leads to the task card in showMode 2 instead of to game 2.
        Assert.Equal(2, UIParentTaskCard.showMode);
        UIParentTaskCard card = UserTests.TaskCardScreen();
        Assert.Equal("认真听孩子说话", card.lblTitle.text);
        // Finishing the card continues to game 2's intro.
        Host.Click(card.btnFinish);
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsIntro, Application.loadedLevelName);
        // Moving past game 2 ends on main, and once main is shown the flag is cleared.
        ParentDayProgressManager.getInstance().nextProgress();
        Player.Step();
        Assert.Equal(ParentScenesManager.Scene_Main, Application.loadedLevelName);
        root = LoginScene.BuildShell();
        Host.W<UIParentMain>("Main", root);
        Host.Show(root);
        Assert.False(ParentDayProgressManager.getInstance().isInDayProgress);
    }
}
