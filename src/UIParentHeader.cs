/*
 * Shared header bar for scenes. On Start it records the current scene in the scene manager's back
 * stack unless the scene is in the skip list, decides whether the back button shows, and hides
 * itself in the login scene. Back pops that stack and loads the scene it returns. Menu buttons
 * open the menu overlay or jump to fixed scenes, and send logged-out users to login where needed.
 * Escape on the main, login or training-info scene asks before quitting.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentHeader : MonoBehaviour {
	public GameObject menuGo;
	public GameObject btnBack;
	public GameObject btnUser;
	
	//页面跳转栈
	public static List<string> skipSceneList;
	/// <summary>
	/// This header never pushes the game, game-intro and talk scenes listed here, so Back passes
	/// over them.
	/// </summary>
	private string[] skipSceneArray = {ParentScenesManager.Scene_GameFmlx,
			ParentScenesManager.Scene_GameWtpgs,
			ParentScenesManager.Scene_GameWtpgsIntro,
			ParentScenesManager.Scene_GameXnal,
			ParentScenesManager.Scene_GameTxy,
			ParentScenesManager.Scene_GameRnl,
			ParentScenesManager.Scene_Talk};


	// Use this for initialization
	void Start () {
		// skipSceneList is static and is rebuilt from the same array each time a header starts.
		skipSceneList = new List<string>(skipSceneArray);

		menuGo.SetActive(false);
		
		if(!skipSceneList.Contains(Application.loadedLevelName)){
			//返回页面管理：在保护页面前再压入该页面
			ParentScenesManager.getInstance().pushScene(Application.loadedLevelName);
		}
		
		
		// Back is hidden when logged out and on the main and training-info scenes; the user button
		// stays hidden in every case.
		if(ParentUser.getInstance().loginStatus == ParentUser.LoginType.NotLogin || Application.loadedLevelName == ParentScenesManager.Scene_Main || Application.loadedLevelName == ParentScenesManager.Scene_TrainingInfo){
			btnBack.SetActive(false);
			btnUser.SetActive(false);
		}else{
			btnBack.SetActive(true);
			btnUser.SetActive(false);
		}
		
		if(Application.loadedLevelName == ParentScenesManager.Scene_Login){
			gameObject.SetActive(false);
		}

	}

	void OnDestroy () {
		// When the header is destroyed along with its scene, a scene the manager lists as not-back
		// is popped from the stack.
		if(ParentScenesManager.getInstance().isInNotBackList(Application.loadedLevelName)){
			ParentScenesManager.getInstance().popTopScene(Application.loadedLevelName);
		}

	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown fires once per press, so holding the key shows the confirm dialog once.
		if(Input.GetKeyDown(KeyCode.Escape))   
		{   
			if(Application.loadedLevelName == ParentScenesManager.Scene_Main
			   || Application.loadedLevelName == ParentScenesManager.Scene_Login
			   || Application.loadedLevelName == ParentScenesManager.Scene_TrainingInfo
			   )
			{
				// Cancel is null, so declining only closes the dialog.
				UIParentComfirm.instance.ShowComfirm("您想退出?",exitComfirmYes, null);
			}
		}
	}
	//确认是否退出
	private void exitComfirmYes(){
		Application.Quit();
	}

	//进入上一级页面
	public void BackBtnDown(){
		
		//返回页面管理：禁止跳转至弹出的页面
		string scene = ParentScenesManager.getInstance().popScene();
		// A null result means there is nothing to go back to, and the click does nothing.
		if( scene != null){
			ParentScenesManager.getInstance().gotoScene(scene);
		}
	}
	
	//进入菜单页
	public void MenuBtnDown(){
		menuGo.SetActive(true);
	}

	public void UserCenterBtnDown(){
		if(ParentUser.getInstance().loginStatus == ParentUser.LoginType.NotLogin){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
		}else{
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserCenter);
		}
	}

	/// <summary>
	/// This leads to the same two scenes as UserCenterBtnDown, chosen by login status.
	/// </summary>
	public void TaskListDown(){
		if(ParentUser.getInstance().loginStatus == ParentUser.LoginType.NotLogin){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
		}else{
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserCenter);
		}

	}
	
	public void TestListDown(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Problems);
	}
	
	public void SceneListDown(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkList);
	}
	
	public void AboutDown(){
		// The menu is closed before the tip appears.
		MenuBackDown();
		UIParentComfirm.instance.ShowTips("此模块暂未开通");
	}
	
	//返回至前一个页面
	public void MenuBackDown(){
		menuGo.SetActive(false);
	}
	
}
