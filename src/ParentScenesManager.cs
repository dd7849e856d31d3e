/*
 * Names every scene as a constant and keeps one shared stack of visited scene names, top last, for
 * back navigation. Screens push a scene when it opens, ask popScene for the scene to go back to,
 * and load it through gotoScene. Main and TrainingInfo restart the stack. isInNotBackList tells
 * whether a scene is one of the login and first-use scenes kept out of back navigation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene names, scene changes and the back stack the header keeps.
/// </summary>
public class ParentScenesManager {
	public const string Scene_Login = "Login";
	public const string Scene_StartInfo = "StartInfo";
	public const string Scene_StartTest = "StartTest";
	public const string Scene_Main = "Main";
	public const string Scene_Problems = "Problems";
	public const string Scene_TestIntro = "TestIntro";
	public const string Scene_Test = "Test";
	public const string Scene_TestResult = "TestResult";
	public const string Scene_Talk = "Talk";
	public const string Scene_TalkList = "TalkList";
	public const string Scene_TalkResult = "TalkResult";
	public const string Scene_TaskCard = "TaskCard";
	public const string Scene_UserCenter = "UserCenter";
	public const string Scene_UserInfo = "UserInfo";
	public const string Scene_Training = "Training";
	public const string Scene_TrainingInfo = "TrainingInfo";
	public const string Scene_GameFmlx = "GameFmlx";
	public const string Scene_GameFmlxResult = "GameFmlxResult";
	public const string Scene_GameFmlxResultDetail = "GameFmlxResultDetail";
	public const string Scene_GameWtpgs = "GameWtpgs";
	public const string Scene_GameWtpgsIntro = "GameWtpgsIntro";
	public const string Scene_GameWtpgsResult = "GameWtpgsResult";
	public const string Scene_GameXnal = "GameXnal";
	public const string Scene_GameXnalResult = "GameXnalResult";
	public const string Scene_GameTxy = "GameTxy";
	public const string Scene_GameTxyList = "GameTxyList";
	public const string Scene_GameTxyResult = "GameTxyResult";
	public const string Scene_GameRnl = "GameRnl";
	public const string Scene_GameRnlResult = "GameRnlResult";

	//返回时不再进入的页面：登录和首次使用的页面
	private static string[] notBackArray = {Scene_Login, Scene_StartInfo, Scene_StartTest};

	private static ParentScenesManager instance;

	//页面栈，栈顶为当前页面
	public List<string> sceneStack = new List<string>();

	public static ParentScenesManager getInstance(){
		if(instance == null){
			instance = new ParentScenesManager();
		}
		return instance;
	}

	public void gotoScene(string sceneName){
		Application.LoadLevel(sceneName);
	}

	public void SceneLoaded(){
		Debug.Log("SceneLoaded:" + Application.loadedLevelName);
	}

	//压入页面；首页和训练页为根页面，压入时页面栈从它重新开始；页面已在栈中时，移除它上面的页面
	public void pushScene(string sceneName){
		// The stack is cleared and then the root is added, so pushing Main or TrainingInfo always
		// leaves just that one entry.
		if(sceneName == Scene_Main || sceneName == Scene_TrainingInfo){
			sceneStack.Clear();
		}
		int index = sceneStack.IndexOf(sceneName);
		if(index < 0){
			sceneStack.Add(sceneName);
		}else{
			// Pushing a scene already on the stack cuts everything above it; e.g. [Main, Problems,
			// TestIntro, Test] pushing Problems gives RemoveRange(2, 2) and [Main, Problems].
			sceneStack.RemoveRange(index + 1, sceneStack.Count - index - 1);
		}
	}

	//弹出当前页面，返回上一个页面；当前页面不在栈顶时返回栈顶而不弹出；没有上一个页面时返回null
	public string popScene(){
		// When the loaded level isn't the top, for example because it was loaded without being
		// pushed, the top itself is the way back and nothing is removed.
		if(sceneStack.Count > 0 && sceneStack[sceneStack.Count - 1] != Application.loadedLevelName){
			return sceneStack[sceneStack.Count - 1];
		}
		// With fewer than two entries there is nothing below the current scene; e.g. [Main] gives
		// null, while [Main, Problems] drops Problems and returns Main.
		if(sceneStack.Count < 2){
			return null;
		}
		sceneStack.RemoveAt(sceneStack.Count - 1);
		return sceneStack[sceneStack.Count - 1];
	}

	//弹出页面直到栈顶为该页面
	public void popSceneUntil(string sceneName){
		// If the scene isn't on the stack, this empties it.
		while(sceneStack.Count > 0 && sceneStack[sceneStack.Count - 1] != sceneName){
			sceneStack.RemoveAt(sceneStack.Count - 1);
		}
	}

	//栈顶为该页面时弹出
	public void popTopScene(string sceneName){
		if(sceneStack.Count > 0 && sceneStack[sceneStack.Count - 1] == sceneName){
			sceneStack.RemoveAt(sceneStack.Count - 1);
		}
	}

	public bool isInNotBackList(string sceneName){
		return System.Array.IndexOf(notBackArray, sceneName) >= 0;
	}
}
