/*
 * Lists the trainings. Awake initializes the training list, and Start reports the scene as loaded
 * and adds one item per training under listContentGo.
 */
using UnityEngine;

public class UIParentTraining : MonoBehaviour {

	public GameObject listContentGo;
	public GameObject listItemPrefab;

	// Use this for initialization
	void Awake () {
		ParentTrainingManager.getInstance().initTrainingList();
	}
	void Start () {
		ParentScenesManager.getInstance().SceneLoaded();
		refreshList();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void refreshList() {
		for(int i=0; i<ParentTrainingManager.getInstance().trainingList.Length(); i++) {
			ParentTraining training = ParentTrainingManager.getInstance().trainingList.getValueByIndex(i);
			UIParentTrainingItem trainingItemScript = NGUITools.AddChild(this.listContentGo, this.listItemPrefab).GetComponent<UIParentTrainingItem>();
			trainingItemScript.setContent(training);
			Vector3 localPos = trainingItemScript.transform.localPosition;
			// Items stack downward from y 718, each one its sprite height plus 15 below the last;
			// with a height of 100, item 2 sits at 718 - 115*2 = 488.
			trainingItemScript.transform.localPosition = new Vector3(localPos.x, 718-(trainingItemScript.GetComponent<UISprite>().height+15)*i, localPos.z);
		}
	}
	
}
