/*
 * Shows the current training: its title sprite, a background picture loaded from Resources, one
 * matching texture under goInfo, and one row per game. The Go button starts the training's games
 * again, and a game-result review event opens the result scene chosen by the event argument, "1"
 * to "5". The event listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class UIParentTrainingInfo : MonoBehaviour {
	
	public UISprite spriteTrainingText;
	public GameObject goInfo;
	public UIPanel panelGames;
	public GameObject gameItemPrefab;
	
	private UITexture[] infoTextures;
	public UITexture infoPicBg; 

	// Use this for initialization
	void Awake () {
		ParentTrainingManager.getInstance().initTrainingList();
		ParentTrainingManager.getInstance().initGameIsFirstTimeEnter();
		// The textures are collected once, and refreshInfo indexes this array by training id, so
		// their order must follow the ids.
		infoTextures = goInfo.GetComponentsInChildren<UITexture>();
	}
	void Start() {
		ParentScenesManager.getInstance().SceneLoaded();
		refreshUI();

		ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.GAME_RESULT_REVIEW, gameResultReturn);
	}
	void OnDestroy () {
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.GAME_RESULT_REVIEW, gameResultReturn);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void refreshUI() {
		refreshInfo();
		refreshList();
	}
	
	void refreshInfo() {

		spriteTrainingText.spriteName = "课程文字-"+ParentTrainingManager.getInstance().CurrentTraining.trainingID;
		// The picture is loaded from the daypic folder under Resources; if no file is found, the
		// texture is set to null.
		infoPicBg.mainTexture = Resources.Load("daypic/课程图片-" + ParentTrainingManager.getInstance().CurrentTraining.trainingID, typeof(Texture2D)) as Texture2D; 

		foreach(UITexture each in infoTextures) {
			each.gameObject.SetActive(false);
		}
		// Training id "1" enables the first texture; an id that is not numeric or that lies past
		// the end of the array throws.
		infoTextures[int.Parse(ParentTrainingManager.getInstance().CurrentTraining.trainingID)-1].gameObject.SetActive(true);

	}

	void refreshList() {
		
		DictionaryList<string, ParentTrainingGame> gameList = ParentTrainingManager.getInstance().CurrentTraining.gameList;
		for(int i=0; i<gameList.Length(); i++) {
			ParentTrainingGame game = gameList.getValueByIndex(i);
			UIParentGameItem gameItemScript = NGUITools.AddChild(this.panelGames.gameObject, this.gameItemPrefab).GetComponent<UIParentGameItem>();
			gameItemScript.setGame(game);
			Vector3 localPos = gameItemScript.transform.localPosition;
			// Rows sit at x 68 and stack down from y 0, each one its sprite height plus 15 below
			// the last.
			gameItemScript.transform.localPosition = new Vector3(68, 0-(gameItemScript.GetComponent<UISprite>().height+15)*i, localPos.z);
		}
		
	}

	public  void btnGoDown(){
		print("gogogo");
		// The index is reset before startNextGameInTraining so the run does not continue from an
		// earlier position.
		ParentTrainingManager.getInstance ().CurrentTraining.currentGameIndex = -1;
		ParentGameManager.getInstance ().startNextGameInTraining ();
	}

	void gameResultReturn(string strEvent, string args) {
						if (args == "1") {
								ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameFmlxResult);
						} else
		if (args == "2") {
			ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameWtpgsResult);
		} else
		if (args == "3") {
			// Difficulty is set to 2 only before the "3" result scene; an argument outside "1" to
			// "5" does nothing.
			ParentGameXnalManager.getInstance().difficulty = 2;
			ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameXnalResult);
			
		} else
		if (args == "4") {
			ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxyResult);			
		} else
		if (args == "5") {				
			ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameRnlResult);			
		}
	}
}
