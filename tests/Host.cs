// Test helpers: a new player, project statics as at start, the server stand-in on a free loopback
// port, scene objects, and frames stepped until a result shows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
    static GameServer server;
    static Dictionary<FieldInfo, object> initial;

    /// <summary>A new player and server, and every static of the project's scripts as at start.</summary>
    public static void Reset()
    {
        Player.Reset();
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(ParentUser).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, field.Value);
        Umeng.Analytics.calls.Clear();
        if (server != null) server.Stop();
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server = GameServer.Start(port);
        ParentAppConfig.serverUrl = "http://127.0.0.1:" + port + "/";
    }

    /// <summary>Loads a scene as the player does; the caller then builds its objects.</summary>
    public static GameObject Load(string scene)
    {
        Application.LoadLevel(scene);
        Player.Step();
        return LoginScene.BuildShell();
    }

    /// <summary>Activates a built scene and runs its first frame.</summary>
    public static void Show(GameObject root)
    {
        root.SetActive(true);
        Player.Step();
    }

    public static GameObject Node(string name, GameObject parent)
    {
        return LoginScene.Node(name, parent);
    }

    public static T W<T>(string name, GameObject parent) where T : Component
    {
        return LoginScene.Widget<T>(name, parent);
    }

    /// <summary>A prefab: active itself, but under an inactive holder, so its scripts never run.</summary>
    public static GameObject Prefab(string name)
    {
        return Node(name, LoginScene.Node("Prefabs"));
    }

    public static void Click(GameObject go)
    {
        go.SendMessage("OnClick");
    }

    public static void Click(Component c)
    {
        Click(c.gameObject);
    }

    /// <summary>Steps frames of the given length until done holds, or fails after ten seconds.</summary>
    public static void Until(Func<bool> done, float deltaTime = 0.05f)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out " + string.Join("\n", Player.errors));
            Player.Step(deltaTime);
            Thread.Sleep(1);
        }
        Assert.Empty(Player.errors);
    }

    public static void Frames(int count, float deltaTime = 0.05f)
    {
        for (int i = 0; i < count; i++) Player.Step(deltaTime);
    }

    public static void UntilScene(string scene)
    {
        Until(() => Application.loadedLevelName == scene);
    }

    /// <summary>Sends a request and steps frames until the event its answer sends.</summary>
    public static void Await(string eventId, Action request)
    {
        string args = "none";
        ParentEventManager.Instance.AddEvent(eventId, (e, a) => args = a);
        request();
        Until(() => args != "none");
    }

    /// <summary>The text of the tip showing, or null.</summary>
    public static string Tip
    {
        get
        {
            GameObject tips = LoginScene.comfirm.tipsGo;
            return tips.activeSelf ? tips.transform.Find("lblContent").GetComponent<UILabel>().text : null;
        }
    }

    public static string Text(string plain)
    {
        return UIUtil.LabelTextBold(plain);
    }

    /// <summary>A new player and server, a scene with what every scene holds, and a user signed up
    /// there.</summary>
    public static void SignedUp(string tel, string pwd = "abc123")
    {
        Reset();
        Show(Load(ParentScenesManager.Scene_Main));
        SignUp(tel, pwd);
    }

    /// <summary>A user registered through NetTest, signed in, with its follow-up replies in.</summary>
    public static string SignUp(string tel, string pwd = "abc123")
    {
        bool info = false, progress = false;
        ParentEventManager.Instance.AddEvent("3", (e, a) => info = true);
        ParentEventManager.Instance.AddEvent("14", (e, a) => progress = true);
        NetTest.userRegist(tel, pwd, string.Empty);
        Until(() => info && progress);
        return ParentUser.getInstance().userID;
    }
}
