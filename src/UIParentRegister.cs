/*
 * Runs the registration panel. checkCodeDown validates the phone number and requests an SMS code,
 * and registerDown validates the phone number and password and then sends the registration. While
 * enabled, the panel listens for the user-info reply. That reply stores the entered name and
 * password, then opens the start-info scene for users who have not begun the guide and the main
 * scene for everyone else.
 */
using UnityEngine;

public class UIParentRegister : MonoBehaviour {

	public UIInput iptUserName;
	public UIInput iptUserPwd;
	public UIInput iptUserCheckCode;

	private string userNameInput;
	private string userPwdInput;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable () {
		Debug.Log("regist OnEnable");
		ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
	}
	void OnDisable () {
		Debug.Log("regist OnDisable");
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
	}
	
	public void registerDown() {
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
		
		// Sends the same trimmed name and unmodified password that were validated above.
		NetTest.userRegist(iptUserName.value.Trim(), iptUserPwd.value, string.Empty);
	}
	
	public void returnDown() {
		UIParentLoginManager.getInstance().gotoLoginPanel();
	}
	
	public void checkCodeDown() {
		userNameInput = iptUserName.value.Trim();
		if(!CommonUtil.IsTelephone(userNameInput)) {
			UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
			return;
		}
		
		NetTest.userSmsSend(userNameInput);
	}
	
	void userInfoReturn(string strEvent, string args) {
		// The stored values come from the last registerDown; a later checkCodeDown can overwrite
		// the name.
		ParentUser.getInstance().Name = userNameInput;
		ParentUser.getInstance().Pwd = userPwdInput;
		if(ParentUser.getInstance().guide == (int)GuideStatus.NotStart){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
		}else{
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Main);
		}
	}
}
