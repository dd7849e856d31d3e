/*
 * Runs the password-recovery panel. findDown checks the trimmed input as a phone number and sends
 * the request. The reply event is subscribed only while the panel is enabled, and it shows a tip
 * whose click returns to the login panel.
 */
using UnityEngine;

public class UIParentFindPwd : MonoBehaviour {

	public UIInput iptUserName;

	// Use this for initialization
	void OnEnable () {
		ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERPWD_FIND, userPwdFindReturn);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnDisable () {
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERPWD_FIND, userPwdFindReturn);
	}

	public void findDown() {
		print (iptUserName.value);
		if(!CommonUtil.IsTelephone(iptUserName.value.Trim())) {
			UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
			return;
		}
		NetTest.userPwdFind (iptUserName.value.Trim());
	}
	
	public void returnDown() {
		UIParentLoginManager.getInstance().gotoLoginPanel();
	}

	void userPwdFindReturn(string strEvent, string args) {
		UIParentComfirm.instance.ShowTips("密码将会短信发送到您的手机，请查收", returnDown);
	}
}
