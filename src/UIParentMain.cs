/*
 * Runs the main menu scene. It keeps the screen awake, and on Start it reports the load to the
 * scene manager and clears the day-progress flag. Each button leads to a scene, and the task
 * button goes to login when the user is logged out.
 */
using UnityEngine;

public class UIParentMain : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	void Start () {
		ParentScenesManager.getInstance().SceneLoaded();
		ParentDayProgressManager.getInstance().isInDayProgress = false;
		refreshUI();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void refreshUI() {
	
	}
	
	public void dayLessionDown() {
		print("dayLession...");
		ParentDayProgressManager.getInstance().isInDayProgress = true;
		// The index is reset before nextProgress runs, so a new daily lesson run does not carry
		// over an index from an earlier one.
		ParentDayProgressManager.getInstance().currentIndex = -1;
		ParentDayProgressManager.getInstance().nextProgress();
	}
	public void testDown() {
		print("test...");
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Problems);
	}
	public void trainingDown() {
		print("training...");
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Training);
	}
	public void taskDown() {
		print("task...");
		ParentScenesManager.getInstance().gotoScene(ParentUser.getInstance().loginStatus == ParentUser.LoginType.NotLogin ? ParentScenesManager.Scene_Login : ParentScenesManager.Scene_UserCenter);
	}
	
}
