/*
 * Runs the login panel. loginDown checks network availability, a trimmed phone number and the
 * password rule, and at the first failure shows a tip and stops. It then either opens the user
 * center directly in standalone mode or sends the login request. While enabled, the panel listens
 * for the login reply, which stores the entered name and password on the user. It also listens for
 * the training-progress reply, which selects training "2" and opens its info scene.
 */
using UnityEngine;

public class UIParentLogin : MonoBehaviour {

	public UIInput iptUserName;
	public UIInput iptUserPwd;

	private string userNameInput;
	public string userPwdInput;

	// Use this for initialization
	void OnStart () {
	}

	void OnEnable () {
		// Events "5" and "14" are added here; the "3" removal in OnDisable has nothing to undo in
		// this class.
		ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERLOGIN, userLoginReturn);
		ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.TRAINING_PROGRESS_GET, progressReturn);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDisable () {
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERLOGIN, userLoginReturn);
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.TRAINING_PROGRESS_GET, progressReturn);
	}

	public void loginDown() {

		//检测网络状态是否可用
		if(!CommonUtil.internetEnabled()){
			UIParentComfirm.instance.ShowTips("手机没有联网，请设置.");
			return;
		}


		print (iptUserName.value);
		// Only the name is trimmed; the password is checked and sent exactly as typed.
		userNameInput = iptUserName.value.Trim();
		userPwdInput = iptUserPwd.value;

		if(!CommonUtil.IsTelephone(userNameInput)) {
			UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
			return;
		}

		if(!CommonUtil.IsPwdRight(userPwdInput)) {
			UIParentComfirm.instance.ShowTips("密码长度需要大于6位，且小于20位");
			return;
		}

		// The login scene is popped from the scene manager before either branch leaves it.
		ParentScenesManager.getInstance().popTopScene(ParentScenesManager.Scene_Login);
		// In standalone mode no login request is sent.
		if (ParentAppConfig.bAlone) {
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserCenter);
		} else {
			NetTest.userLogin (userNameInput, userPwdInput);
		}
	}

	public void registerDown() {

		//检测网络状态是否可用
		if(!CommonUtil.internetEnabled()){
			UIParentComfirm.instance.ShowTips("手机没有联网，请设置.");
			return;
		}


		UIParentLoginManager.getInstance().gotoRegisterPanel();
	}

	public void vistorDown() {

		//检测网络状态是否可用
		if(!CommonUtil.internetEnabled()){
			UIParentComfirm.instance.ShowTips("手机没有联网，请设置.");
			return;
		}

		NetTest.userAutoLogin();
	}

	public void forgetPwdDown() {
		UIParentLoginManager.getInstance().gotoFindPwdPanel();
	}

	void userInfoReturn(string strEvent, string args) {

		if(ParentUser.getInstance().guide == (int)GuideStatus.NotStart){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
		}else{
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Main);
		}
	}
	
	void userLoginReturn(string strEvent, string args) {
		// These values come from the fields set by the last loginDown, so that call must have run
		// before the reply arrives.
		ParentUser.getInstance().Name = userNameInput;
		ParentUser.getInstance().Pwd = userPwdInput;
	}

	void progressReturn(string strEvent, string args) {
		// Training "2" is selected by key whatever the reply's arguments are.
		ParentTrainingManager.getInstance().CurrentTraining = ParentTrainingManager.getInstance().trainingList.getValue("2");
		
		UmengAnalysis.instance.GameDayEnter("2");
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
	}
}
