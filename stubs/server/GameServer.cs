// Stand-in for the app's game server: not the project's code. A small HTTP server on loopback that
// answers every action NetTest sends from an in-memory state, computing each answer from the
// request. Answers are {"resultCode": "...", "args": ...} with the codes of ParentConstData.RtnCode.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
    const string SUCCESS = "100000", FAIL = "100001", USER_NOT_EXIST = "100002", TASK_NOT_EXIST = "100003", USER_PWD_ERROR = "100004";

    static readonly string[] Categories = { "儿童行为问题", "儿童性格培养", "儿童学习问题", "亲子沟通问题", "社交能力培养" };

    // Three questions a category; each answer scores 1 to 4.
    static readonly string[][] Questions =
    {
        new[] { "孩子发脾气时你会怎么做", "孩子不听话时你会怎么做", "孩子顶嘴时你会怎么做" },
        new[] { "孩子遇到困难想放弃时你会怎么做", "孩子见到生人躲起来时你会怎么做", "孩子做错事不敢承认时你会怎么做" },
        new[] { "孩子写作业拖拉时你会怎么做", "孩子考试没考好时你会怎么做", "孩子上课走神时你会怎么做" },
        new[] { "孩子不愿意说心里话时你会怎么做", "孩子和你意见不同时你会怎么做", "孩子放学回家不说话时你会怎么做" },
        new[] { "孩子和同学吵架时你会怎么做", "孩子不愿分享玩具时你会怎么做", "孩子交不到朋友时你会怎么做" },
    };

    static readonly string[] Answers = { "耐心询问原因", "讲道理", "批评几句", "大声训斥" };

    // The lesson each game belongs to, as ParentTrainingManager.TrainData lists them.
    static readonly Dictionary<string, string> LessonOfGame = new Dictionary<string, string>
    {
        { "1", "1" }, { "2", "1" }, { "3", "2" }, { "4", "2" }, { "5", "3" }, { "6", "4" },
    };

    static readonly int[] TaskCards = { 1, 2, 3, 4 };
    static readonly int[] FirstTaskCards = { 1, 2, 3 };

    static readonly object[] Scenes =
    {
        new Dictionary<string, object> { { "sceneId", 1 }, { "sceneName", "孩子在商场想要玩具" }, { "sceneBg", "商场" } },
        new Dictionary<string, object> { { "sceneId", 2 }, { "sceneName", "孩子不肯写作业" }, { "sceneBg", "书房" } },
    };

    class TaskState
    {
        public int totalDay, continueDay;
        public DateTime lastDone = DateTime.MinValue;
    }

    class User
    {
        public string id, tel, password, name = string.Empty;
        public int pic, age1, age2, sex, guide;
        public readonly Dictionary<int, TaskState> tasks = new Dictionary<int, TaskState>();
        public readonly List<string> games = new List<string>();
        public readonly Dictionary<string, object> lastResults = new Dictionary<string, object>();
        public readonly Dictionary<string, int> sceneScores = new Dictionary<string, int>();
    }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, User> users = new Dictionary<string, User>();
    readonly Dictionary<string, User> byTel = new Dictionary<string, User>();
    readonly Dictionary<string, User> trialByUid = new Dictionary<string, User>();
    int nextUserId = 10001;

    public int Port { get; private set; }

    public static GameServer Start(int port)
    {
        GameServer server = new GameServer();
        server.Port = port;
        server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.listener.Start();
        new Thread(server.serve) { IsBackground = true }.Start();
        return server;
    }

    public void Stop()
    {
        listener.Close();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        Start(port);
        Console.WriteLine("game server stand-in listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    void serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                string action = context.Request.Url.AbsolutePath.Trim('/').Split('/').Last();
                string answer;
                lock (users)
                {
                    // A form missing a field the action reads is refused.
                    try { answer = handle(action, form); } catch (Exception) { answer = reply(FAIL, null); }
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client or the listener went away mid-request.
            }
        }
    }

    static string reply(string code, object args)
    {
        Dictionary<string, object> body = new Dictionary<string, object> { { "resultCode", code }, { "args", args ?? new Dictionary<string, object>() } };
        return JsonSerializer.Serialize(body, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }

    static Dictionary<string, object> obj(params object[] pairs)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        for (int i = 0; i < pairs.Length; i += 2) d[(string)pairs[i]] = pairs[i + 1];
        return d;
    }

    User newUser(string tel, string password)
    {
        User user = new User { id = "" + nextUserId++, tel = tel, password = password };
        foreach (int card in FirstTaskCards) user.tasks[card] = new TaskState();
        users[user.id] = user;
        return user;
    }

    string handle(string action, NameValueCollection form)
    {
        User user = form["userid"] != null && users.ContainsKey(form["userid"]) ? users[form["userid"]] : null;
        switch (action)
        {
            case "classifyList":
                return reply(SUCCESS, Categories.Select((name, i) => obj("classifyId", i + 1, "classifyName", name)).ToList());
            case "regist":
                if (byTel.ContainsKey(form["tel"])) return reply(FAIL, null);
                user = newUser(form["tel"], form["password"]);
                user.name = form["tel"];
                byTel[user.tel] = user;
                return reply(SUCCESS, obj("userId", user.id));
            case "login":
                if (!byTel.ContainsKey(form["tel"])) return reply(USER_NOT_EXIST, null);
                user = byTel[form["tel"]];
                if (user.password != form["password"]) return reply(USER_PWD_ERROR, null);
                return reply(SUCCESS, obj("userId", user.id));
            case "userAutoLogin":
                if (!trialByUid.ContainsKey(form["uid"])) trialByUid[form["uid"]] = newUser(string.Empty, null);
                return reply(SUCCESS, obj("userId", trialByUid[form["uid"]].id));
            case "smsSend":
                return reply(isPhone(form["tel"]) ? SUCCESS : FAIL, null);
            case "pwdFindBack":
                return reply(form["tel"] != null && byTel.ContainsKey(form["tel"]) ? SUCCESS : USER_NOT_EXIST, null);
        }
        if (user == null) return reply(USER_NOT_EXIST, null);
        switch (action)
        {
            case "userInfoGet":
                return reply(SUCCESS, userInfo(user));
            case "userInfoUpdate":
                user.sex = form["sex"] != null ? int.Parse(form["sex"]) : user.sex;
                user.age1 = form["agetype1"] != null ? int.Parse(form["agetype1"]) : user.age1;
                user.age2 = form["agetype2"] != null ? int.Parse(form["agetype2"]) : user.age2;
                user.guide = form["guide"] != null ? int.Parse(form["guide"]) : user.guide;
                user.pic = form["userpic"] != null ? int.Parse(form["userpic"]) : user.pic;
                user.name = form["username"] ?? user.name;
                return reply(SUCCESS, null);
            case "pwdUpdate":
                if (user.password != form["oldpwd"]) return reply(USER_PWD_ERROR, null);
                user.password = form["newpwd"];
                return reply(SUCCESS, null);
            case "questionList":
                return questionList(form["classifyid"]);
            case "questionResult":
                return reply(SUCCESS, questionResult(int.Parse(form["score"])));
            case "sceneTestResult":
                user.sceneScores[form["sceneid"]] = int.Parse(form["score"]);
                played(user, "6");
                return reply(SUCCESS, null);
            case "todayTask":
                return reply(SUCCESS, user.tasks.Select(t => obj("id", t.Key, "doTask", t.Value.lastDone == DateTime.Today ? 1 : 0,
                    "totalDay", t.Value.totalDay, "continueDay", t.Value.continueDay)).ToList());
            case "taskFinish":
                return taskFinish(user, int.Parse(form["taskid"]));
            case "game1Result":
            case "game2Result":
            case "game3Result":
            case "game4Result":
            case "game5Result":
                string game = action.Substring(4, 1);
                object result = gameResult(game, form["choices"] ?? string.Empty);
                user.lastResults[game] = result;
                played(user, game);
                return reply(SUCCESS, result);
            case "userDoGames":
                return reply(SUCCESS, obj("games", user.games.Select(g => obj("lesson", LessonOfGame[g], "game", g)).ToList()));
            case "lastGameResult":
                return user.lastResults.ContainsKey(form["gameid"]) ? reply(SUCCESS, user.lastResults[form["gameid"]]) : reply(FAIL, null);
            case "sceneList":
                return reply(SUCCESS, Scenes);
        }
        return reply(FAIL, null);
    }

    static bool isPhone(string tel)
    {
        return tel != null && tel.Length == 11 && tel[0] == '1' && tel.All(char.IsDigit);
    }

    static Dictionary<string, object> userInfo(User user)
    {
        int finished = user.tasks.Values.Sum(t => t.totalDay);
        int persist = user.tasks.Values.Select(t => t.continueDay).DefaultIfEmpty(0).Max();
        return obj("userId", user.id, "userName", user.name, "userPic", user.pic, "ageType1", user.age1, "ageType2", user.age2,
            "sex", user.sex, "tel", user.tel, "guide", user.guide, "satisfaction", satisfaction(user), "userScore", finished * 10, "persist", persist,
            "level", 1 + finished / 5);
    }

    // The mean of the user's talk scores, 50 before any talk.
    static int satisfaction(User user)
    {
        return user.sceneScores.Count == 0 ? 50 : (int)Math.Round(user.sceneScores.Values.Average(), MidpointRounding.AwayFromZero);
    }

    static string questionList(string classifyId)
    {
        int category = int.Parse(classifyId);
        if (category < 1 || category > Questions.Length) return reply(FAIL, null);
        return reply(SUCCESS, Questions[category - 1].Select(q => obj("question", q,
            "answerList", Answers.Select((a, i) => obj("answer", a, "score", i + 1)).ToList())).ToList());
    }

    // Three questions scoring 1 to 4: 3 to 5 is good, up to 8 fair, above that poor.
    static Dictionary<string, object> questionResult(int score)
    {
        if (score <= 5)
            return obj("title", "沟通能手", "judge", "您和孩子的沟通很顺畅。", "content", "能倾听孩子|能接纳孩子的情绪",
                "advice", "继续保持，多和孩子一起玩。", "sceneId", 2);
        if (score <= 8)
            return obj("title", "进步中的家长", "judge", "您和孩子的沟通还有提高的空间。", "content", "有时急于讲道理|有时忽略孩子的感受",
                "advice", "先听孩子说完，再说自己的想法。", "sceneId", 1);
        return obj("title", "需要帮助的家长", "judge", "您和孩子的沟通常常不顺利。", "content", "常常批评孩子|很少倾听孩子|容易发脾气",
            "advice", "从每天认真听孩子说五分钟开始。", "sceneId", 1);
    }

    string taskFinish(User user, int card)
    {
        if (!TaskCards.Contains(card)) return reply(TASK_NOT_EXIST, null);
        if (!user.tasks.ContainsKey(card)) user.tasks[card] = new TaskState();
        TaskState task = user.tasks[card];
        if (task.lastDone != DateTime.Today)
        {
            task.continueDay = task.lastDone == DateTime.Today.AddDays(-1) ? task.continueDay + 1 : 1;
            task.totalDay++;
            task.lastDone = DateTime.Today;
        }
        return reply(SUCCESS, null);
    }

    static void played(User user, string game)
    {
        if (!user.games.Contains(game)) user.games.Add(game);
    }

    // Choices are "id:choice|id:choice"; a choice of 0 or nothing is an item left unanswered.
    static object gameResult(string game, string choices)
    {
        string[] values = choices.Split('|', StringSplitOptions.RemoveEmptyEntries).Select(c => c.Substring(c.IndexOf(':') + 1)).ToArray();
        int answered = values.Count(v => v.Length > 0 && !v.StartsWith("0"));
        switch (game)
        {
            case "1":
                int yes = values.Count(v => v == "1"), no = values.Count(v => v == "2");
                bool helper = yes > no;
                return obj("type", helper ? "类型-包办型" : "类型-放手型",
                    "content", helper ? "您常常替孩子做决定，试着多放手。" : "您愿意让孩子自己做决定，请继续保持。",
                    "star", 1 + no * 4 / Math.Max(1, values.Length), "lastChoice", choices);
            case "2":
                return obj("lastChoice", choices);
            case "3":
                return obj("score", answered * 10, "content", answered >= 5 ? "您能读懂孩子的大部分情绪。" : "多观察孩子的表情和动作。", "lastChoice", choices);
            case "4":
                return obj("content", answered >= 3 ? "您能听懂孩子话里的意思。" : "试着听听孩子没说出来的话。", "level", "" + Math.Min(3, answered), "lastChoice", choices);
            default:
                return obj("content", answered >= 3 ? "您能看到孩子行为背后的需求。" : "孩子的行为背后常常有没说出的需求。", "score", Math.Min(100, answered * 20));
        }
    }
}
