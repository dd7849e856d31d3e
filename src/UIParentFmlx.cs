/*
 * Drives the question screen of a yes/no game. It shows the manager's current item and records a
 * choice of 1 for yes or 2 for no. It then moves to a new item until the last one, whose combined
 * progress is sent through NetTest.game1Result. The GAME1_RESULT event then opens the result
 * scene.
 */
using UnityEngine;

public class UIParentFmlx : MonoBehaviour {

	//文本/////
	public UILabel lblIndex;
	public UILabel lblContent;//当前选项的内容
	//提示
	public GameObject goTips;
	public GameObject goYesTips;
	public GameObject goNoTips;
	public UILabel lblTipsYes;
	public UILabel lblTipsNo;

	//进度显示，0-8
	public UIProgressIndex progressIndex;

	//按钮/////
	public UIButton btnPre;
	public UIButton btnNext;

	void Awake(){
		// Runs in Awake so that the manager has a current item before Start calls refreshUI.
		ParentGameFmlxManager.getInstance ().init ();
	}

	void Start () {
		progressIndex.length = 9;
		refreshUI ();
		// Removed again in OnDestroy, so a destroyed screen is not called back.
		ParentEventManager.Instance.AddEvent (ParentConstData.EventNames.GAME1_RESULT, gameResultReturn);
	}

	void OnDestroy(){
		Debug.Log ("destroy");
		ParentEventManager.Instance.RemoveEvent (ParentConstData.EventNames.GAME1_RESULT, gameResultReturn);
	}

	void Update () {
	}

	private void refreshUI(){
		goTips.SetActive (false);
		//顺序号+1
		lblIndex.text = string.Empty + (ParentGameFmlxManager.getInstance ().CurrentItem.index + 1);
		lblContent.text = ParentGameFmlxManager.getInstance ().CurrentItem.content;
		progressIndex.Index = ParentGameFmlxManager.getInstance ().CurrentItem.index;

		btnPre.gameObject.SetActive(ParentGameFmlxManager.getInstance().canPre());
		btnNext.gameObject.SetActive(ParentGameFmlxManager.getInstance().canNext());
	}

	public void preBtnDown(){
		ParentGameFmlxManager.getInstance ().preItem ();
		refreshUI ();
	}

	public void nextBtnDown(){
		ParentGameFmlxManager.getInstance ().nextItem ();
		refreshUI ();
	}

	public void yesBtnDown(){
		ParentGameFmlxManager.getInstance().setProgress(ParentGameFmlxManager.getInstance().CurrentItem.id,1);

		//触发事件
		this.overDown();
	}

	public void noBtnDown(){
		ParentGameFmlxManager.getInstance().setProgress(ParentGameFmlxManager.getInstance().CurrentItem.id,2);

		this.overDown();
	}


	private void showTips(int choiceNum){
		goTips.SetActive(true);
		goYesTips.SetActive(false);
		goNoTips.SetActive(false);
		// Choice 1 shows the positive tip and any other number shows the negative one; the choice
		// is recorded either way.
		if (choiceNum == 1) {
			goYesTips.SetActive(true);
			lblTipsYes.text = "此时你的心里情绪是支持[8dff72]正向[-]的\r\n例如：" + ParentGameFmlxManager.getInstance ().CurrentItem.tipsYes;
		} else {
			goNoTips.SetActive(true);
			lblTipsNo.text = "此时你的心里情绪是支持[b73f1d]负向[-]的\r\n例如：" + ParentGameFmlxManager.getInstance ().CurrentItem.tipsNo;
		}
		ParentGameFmlxManager.getInstance().setProgress(ParentGameFmlxManager.getInstance().CurrentItem.id,choiceNum);
	}

	public void overDown(){
		if (ParentGameFmlxManager.getInstance ().isLastItem ()) {
			string resultContent = ParentGameFmlxManager.getInstance ().getProgressContent ();
			print ("结束了，显示结果页面" + resultContent);
			//进入结果页面
			NetTest.game1Result(resultContent);
		} else {
			ParentGameFmlxManager.getInstance().newItem();
			refreshUI ();
		}
	}

	/// <summary>
	/// Both event arguments are ignored; receiving the event is enough to change scene.
	/// </summary>
	void gameResultReturn(string strEvent,string args){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlxResult);
	}
}
