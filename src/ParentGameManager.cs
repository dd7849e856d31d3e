/*
 * Starts games inside the current training. It records the game ID on the training, pops the scene
 * stack back to the training info scene, logs a start event for most games, and enters that game's
 * scene. startNextGameInTraining moves the training to its next game, or returns to training info
 * after the last one.
 */
using UnityEngine;

public class ParentGameManager {
	static ParentGameManager instance;
	public DictionaryList<int, int[]> GameTreeInfo;
	
	public static ParentGameManager getInstance(){
		if(instance == null){
			instance = new ParentGameManager();
		}
		return instance;
	}

	public void startNextGameInTraining(){		
		if(ParentTrainingManager.getInstance().CurrentTraining.isLastGame()){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
		}else{
			ParentTrainingManager.getInstance().CurrentTraining.nextGame();
			// nextGame must run before CurrentGame is read, so that the ID passed on belongs to
			// the game just moved to.
			startGameByID(ParentTrainingManager.getInstance().CurrentTraining.CurrentGame.gameId);
		}
		
	}
	
	//开游戏
	public void startGameByID(string gameID){
		ParentTrainingManager.getInstance().CurrentTraining.CurrentGameID = gameID;
		// Each branch below enters its game scene starting from the training info scene.
		ParentScenesManager.getInstance().popSceneUntil(ParentScenesManager.Scene_TrainingInfo);
		// Games "4" and "6" log no Umeng start event; an ID outside "1" to "6" leaves the app on
		// the training info scene.
		if(gameID == "1"){
			//友盟统计
			UmengAnalysis.instance.GameBegin(gameID);
			
			startGameFmlx();
		}
		else if(gameID == "2"){
			//友盟统计
			UmengAnalysis.instance.GameBegin(gameID);
			
			startGameWtpgs();
		}
		else if(gameID == "3"){
			//友盟统计
			UmengAnalysis.instance.GameBegin(gameID);
			
			startGameXnal();
		}
		else if(gameID == "4"){
			startGameTxy();
		}
		else if(gameID == "5"){
			//友盟统计
			UmengAnalysis.instance.GameBegin(gameID);
			
			startGameRnl();
		}else if(gameID == "6"){
			startGameTalkList();			
		}

		
	}
	
	public void startGameFmlx(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlx);
	}
	public void startGameWtpgs(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWtpgsIntro);
	}
	public void startGameXnal(){
		// Each start resets this game to difficulty 1.
		ParentGameXnalManager.getInstance().difficulty = 1;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnal);
	}
	public void startGameTxy(){
		
		// On the first play (state Start) the game opens talk "1" directly; otherwise it shows the
		// list of talks.
		if(ParentTrainingManager.getInstance().CurrentTraining.CurrentGame.gameState == GameState.Start){
			ParentGameTxyManager.getInstance().talkID = "1";
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameTxy);
		}
		else
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameTxyList);
		
	}
	public void startGameRnl(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameRnl);
	}
	
	public void startGameTalkList(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkList);
	}
	
}
