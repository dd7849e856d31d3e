/*
 * Picks which button set to show under this object after a game, based on the current game's
 * first-time flag and its place in the training. It also routes next, redo and return presses to
 * other scenes.
 */
using UnityEngine;

public class UIParentResultDetailBtnGroup : MonoBehaviour {

	void Start () {
		refreshUI ();
	}

	void Update () {

	}

	private void refreshUI(){
		//隐藏按钮
		if (ParentTrainingManager.getInstance ().CurrentTraining.CurrentGame.isFirstTime) {
			// A first-time play of the last game, or any replay, shows gameStateOver; only a
			// first-time play of an earlier game shows gameStateStart. gameTrainingLast stays
			// hidden in every case.
			if (ParentTrainingManager.getInstance ().CurrentTraining.CurrentGame.gameIndex >= ParentTrainingManager.getInstance ().CurrentTraining.gameList.Length() - 1) {
				//最后一个游戏
				transform.FindChild ("gameStateStart").gameObject.SetActive (false);
				transform.FindChild ("gameStateOver").gameObject.SetActive (true);
				transform.FindChild ("gameTrainingLast").gameObject.SetActive (false);
			} else {
				transform.FindChild ("gameStateStart").gameObject.SetActive (true);
				transform.FindChild ("gameStateOver").gameObject.SetActive (false);
				transform.FindChild ("gameTrainingLast").gameObject.SetActive (false);
			}
		} else {
			transform.FindChild ("gameStateStart").gameObject.SetActive (false);
			transform.FindChild ("gameStateOver").gameObject.SetActive (true);
			transform.FindChild ("gameTrainingLast").gameObject.SetActive (false);
		}
	}
	

	public void NextDown(){
		if (ParentDayProgressManager.getInstance ().isInDayProgress) {
			ParentDayProgressManager.getInstance ().nextProgress ();
		} else {
			ParentGameManager.getInstance ().startNextGameInTraining ();
		}
	}

	public void RedoDown(){
		//如果是说服游戏特殊处理
		if (ParentTrainingManager.getInstance ().CurrentTraining.CurrentGame.gameId == "4") {
			//需要返回游戏选择界面
			ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxyList);
		} else {
			// Any game other than "4" restarts directly by its ID.
			ParentGameManager.getInstance ().startGameByID (ParentTrainingManager.getInstance ().CurrentTraining.CurrentGame.gameId);
		}
	}

	public void ReturnDown(){
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_TrainingInfo);
	}
}
