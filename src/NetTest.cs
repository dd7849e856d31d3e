/*
 * Sends the parent app's requests to the server and applies the replies. Each request method
 * builds a URL with ParentHttpTools.CalcNormalHeader from an endpoint name, usually fills a
 * DictionaryList of string fields (most often the current ParentUser.userID), posts it with
 * HttpHelper.Post and a private callback, and shows the UIParentLoading overlay. Callbacks compare
 * resultCode with RtnCode.SUCCESS, copy fields from args into a singleton such as ParentUser,
 * ParentTestManager or a game manager, hide the overlay and raise a ParentEventManager event that
 * screens react to. The login, registration and auto-login replies store userID first and then
 * chain into the training-progress and user-info requests that read it.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// All members are static and the class has no instance fields, so the object returned by
/// getInstance carries no data; requests are made as NetTest.userLogin(...) and so on.
/// </summary>
public class NetTest
{
    private static NetTest _instance;

    public static  NetTest getInstance()
    {
        // Created on the first call and returned unchanged after that.
        if (_instance == null)
        {
            _instance = new NetTest();
        }

        return _instance;
    }

    /// <summary>
    /// For a reply that is not a success, hides the overlay and shows the server's tip.
    /// </summary>
    private static bool replyFailed(string resultCode)
    {
        // Success returns false so the caller goes on to store the reply and hides the overlay
        // itself later; any other code returns true and the caller must return at once, since the
        // overlay is already down and the tip is showing.
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            return false;
        }
        UIParentLoading.instance.hide();
        UIParentComfirm.instance.ShowTips(ParentConstData.RtnCode.GetErrorDesByCode(resultCode), null);
        return true;
    }

    /// <summary>
    /// 获取家长课堂列表
    /// </summary>
    public static void getClassifyList()
    {
        Debug.Log("getClassifyList...");
        // Sends no parameters. On success the callback forwards args straight to ParentHallData.
        string url = ParentHttpTools.CalcNormalHeader("classifyList");
        HttpHelper.Post(url, null, null, OnProblemListResponse);
        UIParentLoading.instance.show();
    }

    /// <summary>
    /// Callback for getClassifyList. The list is stored before PROBLEMLIST is raised, so listeners
    /// handling the event already read the new data from ParentHallData.
    /// </summary>
    private static void OnProblemListResponse(DictionaryList<string, string> param, JsonData body, string resultCode,JsonData args)
    {
        if (replyFailed(resultCode)) return;
        ParentHallData.getInstance().initProblemList(args);

        ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.PROBLEMLIST, null);
        UIParentLoading.instance.hide();
    }

    /// <summary>
    /// 试听账号登录
    /// </summary>
    public static void userAutoLogin()
    {
        Debug.Log("userAutoLogin...");
        string url = ParentHttpTools.CalcNormalHeader("userAutoLogin");
        DictionaryList<string, string> p = new DictionaryList<string, string>();
        // uid is the Unity device identifier with a literal "2" appended, e.g. "abc" becomes
        // "abc2", so it differs from the plain identifier that userRegist sends.
        p.Add("uid", SystemInfo.deviceUniqueIdentifier +"2");
        HttpHelper.Post(url, p, null, OnAutoUserLoginResponse);
        UIParentLoading.instance.show();
    }

    /// <summary>
    /// On success the overlay is left up here; getTrainingProgress and userInfoGet each show it
    /// again, and their callbacks are the ones that hide it.
    /// </summary>
    private static void OnAutoUserLoginResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        if (replyFailed(resultCode)) return;
        Debug.Log("uid:"+args["userId"].ToString());
        // userID must be stored before the two chained calls, because both put ParentUser.userID
        // into their userid field.
        ParentUser.getInstance().userID = args["userId"].ToString();
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.AutoLogin;//试听账户登录

        //获取用户课堂进度
        getTrainingProgress();

        //获取用户信息
        userInfoGet();

        // AUTOLOGIN is raised once both follow-up requests have been posted; their own results are
        // announced separately through TRAINING_PROGRESS_GET and USERINFO_GET.
        ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.AUTOLOGIN, null);
    }

    /// <summary>
    /// 获取用户信息
    /// </summary>
    public static void userInfoGet()
    {
        Debug.Log("userInfoGet...");
        string url = ParentHttpTools.CalcNormalHeader("userInfoGet");
        DictionaryList<string, string> p = new DictionaryList<string, string>();
        // Sends ParentUser.userID, so it is meaningful only after a login, registration or
        // auto-login reply has stored it; those three replies call this method right after storing
        // the ID.
        p.Add("userid", ParentUser.getInstance().userID);
        HttpHelper.Post(url, p, null, OnUserInfoGetResponse);
        UIParentLoading.instance.show();

    }


    private static void OnUserInfoGetResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        Debug.Log("OnUserInfoGetResponse...");
        if (replyFailed(resultCode)) return;
        Debug.Log("uid:" + args["userId"].ToString());

        // The profile is rebuilt from the response, so args must carry the fields initData reads.
        ParentUser.getInstance().initData(args);

        // Raised after initData so listeners read the rebuilt profile.
        ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.USERINFO_GET, null);

        UIParentLoading.instance.hide();
    }

    /// <summary>
    /// 更新用户信息
    /// </summary>
    /// <param name="param">
    /// cccid 孩子uid
    /// cname 孩子姓名
    /// csex 孩子性别
    /// cage 孩子年龄
    /// </param>
    public static void userInfoUpdate(DictionaryList<string, string> param)
    {
        string url = ParentHttpTools.CalcNormalHeader("userInfoUpdate");
        param.Add("userid", ParentUser.getInstance().userID);
        HttpHelper.Post(url, param, null, OnUserInfoUpdateResponse);
        UIParentLoading.instance.show();
    }

    private static void OnUserInfoUpdateResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        Debug.Log("OnUserInfoUpdateResponse...");
        if (replyFailed(resultCode)) return;

        // A successful update triggers a fresh userInfoGet, so the stored profile is rebuilt from
        // the server's reply rather than from the values just sent.
        userInfoGet();

        ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.USERINFO_UPDATE, null);
        UIParentLoading.instance.hide();
    
    }
    
    /// <summary>
    /// 用户登录
    /// </summary>
    public static void userLogin(string tel,string pwd)
    {

        // Unlike userRegist, tel is sent without trimming.
        string url = ParentHttpTools.CalcNormalHeader("login");
        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("tel", tel);
        p.Add("password", pwd);
        HttpHelper.Post(url, p, null, OnUserLoginResponse);
        UIParentLoading.instance.show();
    }

    private static void OnUserLoginResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        // Hidden before branching, so both outcomes close the overlay; on success the chained
        // requests then show it again.
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            Debug.Log("uid:" + args["userId"].ToString());
            ParentUser.getInstance().userID = args["userId"].ToString();
            ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;

            //获取用户课堂进度
            getTrainingProgress();

            //获取用户信息
            userInfoGet();

            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.USERLOGIN, null);

            // UmengAnalysis.userLogin signs the profile in only when loginStatus is Login, which
            // the assignment above has just set.
            UmengAnalysis.instance.userLogin(ParentUser.getInstance().userID);
        }
        else
        {

            Debug.Log("登录异常！" + resultCode);
            // Shows the same server description of the code that replyFailed would; the overlay
            // was already hidden above.
            UIParentComfirm.instance.ShowTips(ParentConstData.RtnCode.GetErrorDesByCode(resultCode), null);
        }

    }

    /// <summary>
    /// 用户注册
    /// </summary>
    public static void userRegist(string tel, string pwd, string checkcode)
    {

        string url = ParentHttpTools.CalcNormalHeader("regist");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("tel", tel.Trim());
        p.Add("password", pwd);
        // Sends the raw device identifier, without the "2" suffix that userAutoLogin appends.
        p.Add("uid",SystemInfo.deviceUniqueIdentifier);

        HttpHelper.Post(url, p, null, OnUserRegistResponse);
        UIParentLoading.instance.show();
    }

    private static void OnUserRegistResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        // A successful registration is handled exactly like a login: same stored fields, same
        // chained requests, the same USERLOGIN event and the same analytics sign-in.
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            Debug.Log("uid:" + args["userId"].ToString());
            ParentUser.getInstance().userID = args["userId"].ToString();
            ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;

            getTrainingProgress();
            userInfoGet();

            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.USERLOGIN, null);
            UmengAnalysis.instance.userLogin(ParentUser.getInstance().userID);
        }
        else
        {
            Debug.Log("注册异常！");
            UIParentComfirm.instance.ShowTips(ParentConstData.RtnCode.GetErrorDesByCode(resultCode), null);
        }

    }

    /// <summary>
    /// 用户发送验证码
    /// </summary>
    public static void userSmsSend(string tel)
    {

        string url = ParentHttpTools.CalcNormalHeader("smsSend");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("tel", tel);
        

        HttpHelper.Post(url, p, null, OnUserSmsSendResponse);
        UIParentLoading.instance.show();
    }

    private static void OnUserSmsSendResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // A successful reply carries nothing that is read; only USERSMSSEND is raised.
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.USERSMSSEND, null);

        }
        else
        {

            Debug.Log("发送验证码异常！");
            // Shows a fixed message rather than the server's description of resultCode.
            UIParentComfirm.instance.ShowTips("发送验证码异常！", null);
        }

    }

    /// <summary>
    /// 获取测试列表
    /// </summary>
    public static void testList(int problemID)
    {
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("questionList");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        // The int becomes a string by concatenation, e.g. problemID 7 is sent as "7".
        p.Add("classifyid", ""+problemID);

        HttpHelper.Post(url, p, null, OnTestListResponse);

    }

    private static void OnTestListResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // args goes whole to initTestFromJson before TESTLIST is raised; on failure only a log
            // line is written, with no event and no tip.
            ParentTestManager.getInstance().initTestFromJson(args);

            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.TESTLIST, null);

        }
        else
        {

            Debug.Log("获取测试列表异常！");
        }

    }

    /// <summary>
    /// 提交测试结果
    /// </summary>
    public static void testResult(int problemID, int score)
    {
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("questionResult");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("classifyid", "" + problemID);
        p.Add("score", ""+score);


        HttpHelper.Post(url, p, null, OnTestResultResponse);

    } 
    
    private static void OnTestResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // title, judge, content and advice are read without a presence check, so a successful
            // reply must carry all four, plus sceneId.
            ParentTestManager.getInstance().resultTitle = args["title"].ToString();
            ParentTestManager.getInstance().resultJudge = args["judge"].ToString();
            ParentTestManager.getInstance().resultContent = args["content"].ToString();
            ParentTestManager.getInstance().resultAdvice = args["advice"].ToString();
            // int.Parse throws FormatException when sceneId is not integer text; the parsed value
            // becomes ParentTalkManager's talkID.
            ParentTalkManager.getInstance().talkID = int.Parse(args["sceneId"].ToString());
                
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.TESTRESULT, null);

        }
        else
        {

            Debug.Log("获取测试结果异常！");
        }

    }


    /// <summary>
    /// 急中生智场景聊天结果
    /// </summary>
    public static void talkResult(int talkId, int score)
    {

        UIParentLoading.instance.show();

        // Ends the "Game_6" analytics event before the request is built; game1Result to
        // game5Result end "Game_1" to "Game_5" the same way.
        UmengAnalysis.instance.GameEnd("6");

        string url = ParentHttpTools.CalcNormalHeader("sceneTestResult");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("sceneid", ""+talkId);
        p.Add("score", ""+score);

        HttpHelper.Post(url, p, null, OnTalkResultResponse);

    }

    private static void OnTalkResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // Only TALKRESULT is raised; nothing from args is stored.
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.TALKRESULT, null);

        }
        else
        {

            Debug.Log("提交场景聊天结果异常！");
        }

    }
    
    /// <summary>
    /// 修改密码
    /// </summary>
    public static void userPwdUpdate(string oriPwd,string newPwd)
    {
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("pwdUpdate");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("oldpwd", oriPwd);
        p.Add("newpwd", newPwd);

        HttpHelper.Post(url, p, null, OnPwdUpdateResponse);

    }

    private static void OnPwdUpdateResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.USERPWD_UPDATE, null);

        }
        else
        {

            // Failure here is only logged; no tip reaches the user and no event is raised.
            Debug.Log("提交修改密码异常！");
        }

    } 
    
    /// <summary>
    /// 找回密码
    /// </summary>
    public static void userPwdFind(string tel)
    {
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("pwdFindBack");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("tel", tel);


        HttpHelper.Post(url, p, null, OnPwdFindResponse);

    }

    private static void OnPwdFindResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.USERPWD_FIND, null);

        }
        else
        {

            Debug.Log("提交找回密码异常！");
        }

    }
    
    /// <summary>
    /// 获取任务卡
    /// </summary>
    public static void taskGet()
    {
        Debug.Log("taskGet...");
        string url = ParentHttpTools.CalcNormalHeader("todayTask");
        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        HttpHelper.Post(url, p, null, OnTaskGetResponse);
        UIParentLoading.instance.show();

    }

    private static void OnTaskGetResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        Debug.Log("OnTaskGetResponse...");
        if (replyFailed(resultCode)) return;
        // The card list comes from args as a whole and is stored before TASK_GET is raised.
        ParentTaskCardManager.getInstance().initTaskCardList(args);

        ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.TASK_GET, null);

        UIParentLoading.instance.hide();
    }


    /// <summary>
    /// 完成任务卡
    /// </summary>
    public static void taskFinish(int taskID)
    {

        Debug.Log("taskFinish...");

        string url = ParentHttpTools.CalcNormalHeader("taskFinish");
        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("taskid", ""+taskID);
        HttpHelper.Post(url, p, null, OnTaskFinishResponse);
        UIParentLoading.instance.show();

    }

    private static void OnTaskFinishResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        Debug.Log("OnTaskFinishResponse...");
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.TASK_FINISH, null);

        }
        else
        {

            Debug.Log("完成任务异常！");
            UIParentComfirm.instance.ShowTips("完成任务异常！", null);
        }

    }

    /// <summary>
    /// 提交训练1结果
    /// </summary>
    public static void game1Result(string processContent)
    {

        UIParentLoading.instance.show();
        // Closes the "Game_1" analytics event through EventEnd before the result is posted.
        UmengAnalysis.instance.GameEnd("1");
        string url = ParentHttpTools.CalcNormalHeader("game1Result");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        // The "" + prefix turns a null processContent into an empty string, so choices is added as
        // text in every case.
        p.Add("choices", ""+processContent);

        HttpHelper.Post(url, p, null, OnGame1ResultResponse);

    }

    /// <summary>
    /// Handles both the game1Result reply and, through OnLastGameResultsResponse, the
    /// lastGameResult reply for gameid "1", so both replies must share this shape.
    /// </summary>
    private static void OnGame1ResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            ParentGameFmlxManager.getInstance().resultContent = args["content"].ToString();
            // content, star and type are read unconditionally; star goes through int.Parse, which
            // throws on non-integer text.
            ParentGameFmlxManager.getInstance().resultStar = int.Parse(args["star"].ToString());
            ParentGameFmlxManager.getInstance().resultType = args["type"].ToString();

            // lastChoice is optional: when the key is absent, progressStr keeps whatever it held
            // before.
            if (args.Keys.Contains("lastChoice"))
            {
                ParentGameFmlxManager.getInstance().progressStr = args["lastChoice"].ToString();
            }

            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.GAME1_RESULT, null);

        }
        else
        {

            Debug.Log("获取游戏1结果异常！");
        }

    }

    /// <summary>
    /// 提交训练2结果
    /// </summary>
    public static void game2Result(string processContent)
    {

        UIParentLoading.instance.show();
        UmengAnalysis.instance.GameEnd("2");
        string url = ParentHttpTools.CalcNormalHeader("game2Result");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("choices", "" + processContent);

        HttpHelper.Post(url, p, null, OnGame2ResultResponse);

    }

    private static void OnGame2ResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // A game 2 reply only updates progressStr from lastChoice; no result fields are read.
            if (args.Keys.Contains("lastChoice"))
            {
                ParentGameWtpgsManager.getInstance().progressStr = args["lastChoice"].ToString();
            }

            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.GAME2_RESULT, null);

        }
        else
        {

            Debug.Log("获取游戏1结果异常！");
        }

    }

    /// <summary>
    /// 提交训练3结果
    /// </summary>
    public static void game3Result(string processContent)
    {

        UIParentLoading.instance.show();
        UmengAnalysis.instance.GameEnd("3");
        string url = ParentHttpTools.CalcNormalHeader("game3Result");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("choices", "" + processContent);

        HttpHelper.Post(url, p, null, OnGame3ResultResponse);

    }

    private static void OnGame3ResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // score is parsed to an int with int.Parse, while content is stored as text.
            ParentGameXnalManager.getInstance().resultScore = int.Parse(args["score"].ToString());
            ParentGameXnalManager.getInstance().resultContent = args["content"].ToString();


            if (args.Keys.Contains("lastChoice"))
            {
                ParentGameXnalManager.getInstance().progressStr = args["lastChoice"].ToString();
            }
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.GAME3_RESULT, null);

        }
        else
        {

            Debug.Log("获取游戏1结果异常！");
        }

    }

    /// <summary>
    /// 提交训练4结果
    /// </summary>
    public static void game4Result(string processContent,string isfirst)
    {

        UIParentLoading.instance.show();
        UmengAnalysis.instance.GameEnd("4");
        string url = ParentHttpTools.CalcNormalHeader("game4Result");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("choices", "" + processContent);
        // Only game 4 sends isfirst, passed through as the caller's string.
        p.Add("isfirst", isfirst);

        HttpHelper.Post(url, p, null, OnGame4ResultResponse);

    }


    private static void OnGame4ResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            ParentGameTxyManager.getInstance().resultStr = args["content"].ToString();
            // level is stored as text in resultScore, unlike games 3 and 5, which parse score into
            // an int.
            ParentGameTxyManager.getInstance().resultScore = args["level"].ToString();

            if (args.Keys.Contains("lastChoice"))
            {
                ParentGameTxyManager.getInstance().progressStr = args["lastChoice"].ToString();
            }

            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.GAME4_RESULT, null);

        }
        else
        {

            Debug.Log("获取游戏1结果异常！");
        }

    }

    /// <summary>
    /// 提交训练5结果
    /// </summary>
    public static void game5Result(string processContent)
    {

        UIParentLoading.instance.show();
        UmengAnalysis.instance.GameEnd("5");
        string url = ParentHttpTools.CalcNormalHeader("game5Result");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("choices", "" + processContent);

        HttpHelper.Post(url, p, null, OnGame5ResultResponse);

    }

    private static void OnGame5ResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // Game 5 reads no lastChoice; only content and the parsed score are stored.
            ParentGameRnlManager.getInstance().resultContent = args["content"].ToString();
            ParentGameRnlManager.getInstance().resultScore = int.Parse(args["score"].ToString());


            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.GAME5_RESULT, null);

        }
        else
        {

            Debug.Log("获取游戏1结果异常！");
        }

    }


    /// <summary>
    /// 获取训练进度
    /// </summary>
    public static void getTrainingProgress()
    {

        // Called from the login, registration and auto-login replies once userID is set.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("userDoGames");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);

        Debug.Log("..........0");

        HttpHelper.Post(url, p, null, OnTrainingProgressResponse);

        Debug.Log("..........1");
    }


    private static void OnTrainingProgressResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // games must be present in a successful reply; initTrainingList runs first, then
            // freshProgress applies the games array.
            JsonData gameList = args["games"];
            ParentTrainingManager.getInstance().initTrainingList();
            ParentTrainingManager.getInstance().freshProgress(gameList);
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.TRAINING_PROGRESS_GET, null);
        }
        else
        {

            Debug.Log("获取游戏1结果异常！");
        }

    }

    /// <summary>
    /// The game id of the most recent getLastGameResults call. The shared callback routes each
    /// response by the game id its own request sent.
    /// </summary>
    public static string lastGameId;

    /// <summary>
    /// Requests the last result of one game for review; the reply is parsed by the same per-game
    /// handler as a fresh submission of that game.
    /// </summary>
    public static void getLastGameResults(string gameId, string sceneID="0")
    {
        lastGameId = gameId;
        
        // Makes the reviewed game current. Assumes a current training is already selected;
        // otherwise this dereference throws before any request is sent.
        ParentTrainingManager.getInstance().CurrentTraining.CurrentGameID = gameId;

        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("lastGameResult");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        p.Add("gameid", gameId);

        // sceneID defaults to "0", meaning no sceneid is sent: getLastGameResults("4", "12") adds
        // sceneid=12, while getLastGameResults("2") sends only userid and gameid.
        if (sceneID != "0")
        {
            p.Add("sceneid", sceneID);
        }

        HttpHelper.Post(url, p, null, OnLastGameResultsResponse);
    }

    private static void OnLastGameResultsResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        string gameId = param.getValue("gameid");
        // Ids "1" to "5" reuse the submit handlers, so each also hides the overlay, stores its
        // fields and raises its own GAMEn_RESULT event first; any other id skips parsing and never
        // checks resultCode.
        if (gameId == "1")
        {
            OnGame1ResultResponse(param, body, resultCode, args);
        }
        else if(gameId == "2")
        {
            OnGame2ResultResponse(param, body, resultCode, args);
        }
        else if(gameId == "3")
        {
            OnGame3ResultResponse(param, body, resultCode, args);
        }
        else if(gameId == "4")
        {
            OnGame4ResultResponse(param, body, resultCode, args);
        }
        else if(gameId == "5")
        {
            OnGame5ResultResponse(param, body, resultCode, args);
        }

        // Runs for every id and every resultCode, passing the id string as the event argument.
        UIParentLoading.instance.hide();
        ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.GAME_RESULT_REVIEW,gameId);
    }

    public static void getTxySceneList()
    {

        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("sceneList");

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        p.Add("userid", ParentUser.getInstance().userID);
        // The callback fills ParentGameTxyManager, the same manager that game4Result's reply
        // writes to.
        HttpHelper.Post(url, p, null, OnTxySceneListResponse);

    }

    private static void OnTxySceneListResponse(DictionaryList<string, string> param, JsonData body, string resultCode, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == ParentConstData.RtnCode.SUCCESS)
        {
            // args goes whole to initTalkInfoList before GAME4_SCENELIST is raised.
            ParentGameTxyManager.getInstance().initTalkInfoList(args);
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.GAME4_SCENELIST, null);
        }
        else
        {
            Debug.Log("获取游戏4列表结果异常！");
        }

    }






}
