/*
 * Shows a yes/no game result. Awake makes the manager build its result from the recorded progress,
 * and Start draws the type sprite, the text and the star count.
 */
using UnityEngine;

public class UIParentFmlxResult : MonoBehaviour {
	//类型选择
	public UISprite sptType;

	//进度
	public GameObject degreeGo;

	//内容
	public UILabel lblContent;

	//遮罩，是否显示结果详情详情
	public GameObject goDetail;

	void Awake(){
		ParentGameFmlxManager.getInstance ().initShowItemFromProgress();
	}

	void Start () {
		refreshUI ();
	}

	void Update () {
		
	}

	private void refreshUI(){
		sptType.spriteName = ParentGameFmlxManager.getInstance ().resultType;
		sptType.MakePixelPerfect ();
		lblContent.text = ParentGameFmlxManager.getInstance ().resultContent;
		goDetail.SetActive (false);
		setDegree (ParentGameFmlxManager.getInstance ().resultStar);
	}

	//查看详情按钮
	public void btnDetailDown(){
        //进入结果详情页面
        ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameFmlxResultDetail);
	}

	//继续训练按钮
	public void btnNextDown(){
		//如果在进行日常习惯挑战的话
		if (ParentDayProgressManager.getInstance ().isInDayProgress) {
			// During a daily challenge the next step comes from that challenge; otherwise the
			// training's next game starts.
			ParentDayProgressManager.getInstance ().nextProgress ();
		} else {
			ParentGameManager.getInstance ().startNextGameInTraining ();
		}
	}

	public void btnDetailReturn(){
	}

	public void setDegree(int degree){
		UISprite[] sptList = degreeGo.GetComponentsInChildren<UISprite>();
		for(int t=0;t<sptList.Length;t++){
			UISprite spt = sptList[t];
			// Shows the first degree sprites, so a degree of 3 over 5 sprites shows three.
			// GetComponentsInChildren without arguments skips inactive objects.
			if(t<degree){
				spt.gameObject.SetActive(true);
			}else{
				spt.gameObject.SetActive(false);
			}
		}
	}
}
