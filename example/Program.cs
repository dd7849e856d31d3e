// The start: loads the login scene through the engine stand-in, types the command line's phone and
// password into a panel, presses its button, and steps frames until the scene changes or a tip
// shows.
using System;
using System.Diagnostics;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // at is the index of the command word: 0 normally, 2 when "--server URL" comes first.
        int at = 0;
        if (args.Length > 1 && args[0] == "--server")
        {
            ParentAppConfig.serverUrl = args[1];
            at = 2;
        }
        else if (Environment.GetEnvironmentVariable("PARENT_SERVER_URL") != null)
        {
            // The environment variable is read only when --server isn't given; with neither,
            // serverUrl keeps its default.
            ParentAppConfig.serverUrl = Environment.GetEnvironmentVariable("PARENT_SERVER_URL");
        }
        string command = args.Length > at ? args[at] : string.Empty;
        // visitor passes with any trailing arguments, but login and register need exactly a phone
        // and a password after the command; e.g. "--server U login P W" has length 5, which is 2 +
        // 3.
        if (!(command == "visitor" || (args.Length == at + 3 && (command == "login" || command == "register"))))
        {
            Console.WriteLine("usage: [--server URL] login <phone> <password> | register <phone> <password> | visitor");
            return 2;
        }

        // The login level is loaded before LoginScene builds its objects, so the wait loop below
        // starts while the loaded level is Scene_Login.
        Application.LoadLevel(ParentScenesManager.Scene_Login);
        Player.Step();
        LoginScene.Build();
        Player.Step();

        if (command == "login")
        {
            LoginScene.login.iptUserName.value = args[at + 1];
            LoginScene.login.iptUserPwd.value = args[at + 2];
            LoginScene.login.loginDown();
        }
        else if (command == "register")
        {
            // Registering first presses the login panel's register button, then fills and submits
            // the register panel's own fields.
            LoginScene.login.registerDown();
            LoginScene.register.iptUserName.value = args[at + 1];
            LoginScene.register.iptUserPwd.value = args[at + 2];
            LoginScene.register.registerDown();
        }
        else
        {
            LoginScene.login.vistorDown();
        }

        // Waits at most 10 seconds of real time, stepping 0.05-second frames, until the scene
        // changes or the tips dialog becomes active.
        Stopwatch clock = Stopwatch.StartNew();
        while (Application.loadedLevelName == ParentScenesManager.Scene_Login && !LoginScene.comfirm.tipsGo.activeSelf && clock.Elapsed.TotalSeconds < 10)
        {
            Player.Step(0.05f);
            System.Threading.Thread.Sleep(5);
        }

        Console.WriteLine("scene: " + Application.loadedLevelName);
        if (LoginScene.comfirm.tipsGo.activeSelf)
        {
            // The tip's text is the lblContent label that LoginScene.Dialog placed under the Tips
            // dialog.
            Console.WriteLine("tip: " + LoginScene.comfirm.tipsGo.transform.Find("lblContent").GetComponent<UILabel>().text);
        }
        Console.WriteLine("user: " + ParentUser.getInstance().userID + " " + ParentUser.getInstance().loginStatus);
        // A timeout or a shown tip still returns 0; only a usage error returns 2.
        return 0;
    }
}
