using UnityEngine;

public class UIParentBottomTab : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void button0Down() {
	}
	
	public void button1Down() {
		// Skips reloading the main scene when it is already showing.
		if(Application.loadedLevelName != ParentScenesManager.Scene_Main) {
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Main);
		}
	}
	
	public void button2Down() {
	}
	
}
