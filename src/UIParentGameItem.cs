/*
 * Renders one game row in a training's game list. setGame stores the data, and refreshUI shows the
 * row's 1-based index, name and description and enables the buttons that match the game's state.
 * Start, redo and continue all start the game by its id, while review requests the last results
 * from the network.
 */
using UnityEngine;

public class UIParentGameItem : MonoBehaviour {

	private ParentTrainingGame gamedata;
	public UILabel lblIndex;
	public UILabel lblName;
	public UILabel lblDes;
	public UIButton btnLock;
	public UIButton btnStart;
	public UIButton btnRedo;
	public UIButton btnReview;
	public UIButton btnGoOn;
	public UIButton btnMore;
	public UISprite sptBg;
	public UISprite sptIsFinished;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void refreshUI(){
		
		// gameIndex is zero-based, so index 0 is shown as "1".
		lblIndex.text = string.Empty + (gamedata.gameIndex+1);
		lblName.text = gamedata.info.gameName;
		lblDes.text = gamedata.info.gameDes;
		
		// Each case sets every button and the finished mark, so an item never keeps visibility
		// from an earlier state. Any other state value changes only the texts above.
		switch(gamedata.gameState){
		case GameState.Lock:
			sptBg.spriteName = "课时底板-灰";
			btnLock.gameObject.SetActive(true);
			btnStart.gameObject.SetActive(false);
			btnRedo.gameObject.SetActive(false);
			btnReview.gameObject.SetActive(false);
			btnGoOn.gameObject.SetActive(false);
			btnMore.gameObject.SetActive(false);
			sptIsFinished.gameObject.SetActive(false);
			break;
		case GameState.Start:
			sptBg.spriteName = "课时底板";
			btnLock.gameObject.SetActive(false);
			btnStart.gameObject.SetActive(true);
			btnRedo.gameObject.SetActive(false);
			btnReview.gameObject.SetActive(false);
			btnGoOn.gameObject.SetActive(false);
			btnMore.gameObject.SetActive(false);
			sptIsFinished.gameObject.SetActive(false);
			break;
		case GameState.GoOn:
			sptBg.spriteName = "课时底板";
			btnLock.gameObject.SetActive(false);
			btnStart.gameObject.SetActive(false);
			btnRedo.gameObject.SetActive(false);
			btnReview.gameObject.SetActive(false);
			btnGoOn.gameObject.SetActive(true);
			btnMore.gameObject.SetActive(false);
			sptIsFinished.gameObject.SetActive(false);
			break;
		case GameState.Over:
			sptBg.spriteName = "课时底板";
			btnLock.gameObject.SetActive(false);
			btnStart.gameObject.SetActive(false);
			// A finished game with id "4" shows only the More button in place of Redo and Review.
			if(gamedata.gameId == "4"){
				btnRedo.gameObject.SetActive(false);
				btnReview.gameObject.SetActive(false);
				btnMore.gameObject.SetActive(true);
			}else{
				btnRedo.gameObject.SetActive(true);
				btnReview.gameObject.SetActive(true);
				btnMore.gameObject.SetActive(false);
			}
			btnGoOn.gameObject.SetActive(false);
			sptIsFinished.gameObject.SetActive(true);
			break;
		}
	}
	
	public void setGame(ParentTrainingGame game){
		gamedata = game;
		refreshUI();
	}

    public void startDown()
    {
        ParentGameManager.getInstance().startGameByID(gamedata.gameId);
    }

    public void redoDown()
    {
        ParentGameManager.getInstance().startGameByID(gamedata.gameId);
    }

    public void reveiewDown()
    {

        // This only sends the request with "0" as the second argument; no scene change happens
        // here.
        NetTest.getLastGameResults(gamedata.gameId, "0");
    }

    public void goOnDown()
    {
        ParentGameManager.getInstance().startGameByID(gamedata.gameId);
    }
	
}
