/*
 * Provides three popups reached through the static instance set in Awake: a tip closed by clicking
 * it, a tip closed by its OK button, and an OK/Cancel confirm. Each Show method stores its
 * callbacks in fields, fills the child label named lblContent and attaches click handlers. Each
 * handler hides the popup first and then invokes the stored callback if it is not null. Start
 * hides all three popups.
 */
using UnityEngine;

public class UIParentComfirm : MonoBehaviour {
	
	public GameObject tipsGo;
	public GameObject comfirmGo;
	public GameObject tipsWithBtnGo;
	
	public delegate void CallBack();
	
	public static UIParentComfirm instance;

	private CallBack tipsClickCallBack;
	private CallBack tipsBtnCallBack;
	private CallBack comfirmOKCallBack;
	private CallBack comfirmCancelCallBack;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
		tipsGo.SetActive(false);
		comfirmGo.SetActive(false);
		tipsWithBtnGo.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//提示，点击隐藏
	public void ShowTips(string msg, CallBack clickCallBack = null){
		// Only one callback is kept per popup, so calling ShowTips again before the tip is clicked
		// replaces the earlier callback.
		tipsClickCallBack = clickCallBack;
		GameObject go = tipsGo.gameObject;
		go.SetActive(true);
		
		UILabel lbl = go.transform.Find("lblContent").GetComponent<UILabel>();
		lbl.text = UIUtil.LabelTextBold (msg);
		
		// onClick is assigned rather than added, so repeated calls leave a single handler on the
		// tip object.
		UIEventListener.Get(go).onClick = OnTipsClick;
	}
	public void OnTipsClick(GameObject go){
		go.SetActive(false);
		
		if(tipsClickCallBack != null){
			tipsClickCallBack();
		}
	}
	
	//提示，点击按钮前隐藏
	public void ShowTipsBtn(string msg, CallBack okCallBack){
		tipsBtnCallBack = okCallBack;
		GameObject go = tipsWithBtnGo.gameObject;
		go.SetActive(true);
		
		UILabel lbl = go.transform.Find("lblContent").GetComponent<UILabel>();
		lbl.text = UIUtil.LabelTextBold (msg);
		
		// transform.Find without a path looks only at direct children, so btnOK must sit directly
		// under the popup.
		GameObject btn = go.transform.Find("btnOK").gameObject;
		UIEventListener.Get(btn).onClick = OnTipsBtnClick;
	}
	public void OnTipsBtnClick(GameObject go){
		// The button is a direct child of the popup, so hiding its parent closes the whole popup
		// before the callback runs.
		go.transform.parent.gameObject.SetActive(false);
		
		if(tipsBtnCallBack != null){
			tipsBtnCallBack();
		}
	}	
	
	//确认
	public void ShowComfirm(string msg, CallBack okCallBack, CallBack cancelCallBack){
		comfirmOKCallBack = okCallBack;
		comfirmCancelCallBack = cancelCallBack;
		GameObject go = comfirmGo.gameObject;
		go.SetActive(true);
		
		UILabel lbl = go.transform.Find("lblContent").GetComponent<UILabel>();
		lbl.text = UIUtil.LabelTextBold (msg);
		
		GameObject btnOK = go.transform.Find("btnOK").gameObject;
		GameObject btnCancel = go.transform.Find("btnCancel").gameObject;
		// Both handlers are reassigned on every call, so they always use the callbacks from the
		// latest ShowComfirm.
		UIEventListener.Get(btnOK).onClick = OnConfirmOKClick;
		UIEventListener.Get(btnCancel).onClick = OnConfirmCancelClick;
	}
	
	public void OnConfirmOKClick(GameObject go){
		go.transform.parent.gameObject.SetActive(false);
		if(comfirmOKCallBack != null){
			comfirmOKCallBack();
		}
	}
	public void OnConfirmCancelClick(GameObject go){
		go.transform.parent.gameObject.SetActive(false);
		if(comfirmCancelCallBack != null){
			comfirmCancelCallBack();
		}
	}
}
