/*
 * Shows one entry in the training list. setContent stores the training, sets the background sprite
 * from its id and sets the button sprite from its state. gotoTrain makes the training current and
 * opens the info scene unless the training is locked.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentTrainingItem : MonoBehaviour {

	public UISprite ItemBg;
	public UISprite ItemBtnGo;
	
	private ParentTraining trainingData;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setContent(ParentTraining training) {
		trainingData = training;
		setTrainingID(training.trainingID);
		setTrainingState(training.trainingState);
	}

	void setTrainingID(string id) {
		ItemBg.spriteName = getTrainSpriteBgBy(trainingData.trainingID);
	}
	
	void setTrainingState(int state) {
		// normalSprite is set as well, so the button returns to this sprite after hover or press.
		ItemBtnGo.gameObject.GetComponent<UISprite>().spriteName = getTrainStateSpriteBy(trainingData.trainingState);
		ItemBtnGo.gameObject.GetComponent<UIButton>().normalSprite = getTrainStateSpriteBy(trainingData.trainingState);
	}
	
	string getTrainSpriteBgBy(string id) {
		//"课程-4"
		return "课程-" + id;
	}
	
	string getTrainStateSpriteBy(int state) {
		
		
		// The map is built on every call; a state outside the four listed throws
		// KeyNotFoundException at the lookup below.
		Dictionary<int, string> trainBtnImage = new Dictionary<int, string>();
		trainBtnImage.Add((int)TrainingState.Lock, "课程锁定图标");
		trainBtnImage.Add((int)TrainingState.Start, "开始课程图标");
		trainBtnImage.Add((int)TrainingState.GoOn, "继续课程图标");
		trainBtnImage.Add((int)TrainingState.Redo, "重做课程图标");
		
		return trainBtnImage[state];
	}
	
	public void gotoTrain(){
		print("gotoTrain");
		// A locked training ignores the click entirely, so the current training stays unchanged.
		if(trainingData.trainingState != (int)TrainingState.Lock){
			ParentTrainingManager.getInstance().CurrentTraining = trainingData;

			UmengAnalysis.instance.GameDayEnter(trainingData.trainingID);

			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
		}
	}

}
