/*
 * Describes one training: its ID, its name, its lit state and an ordered list of games, with
 * currentGameIndex tracking which game is being played.
 */
using UnityEngine;
using LitJson;

public class ParentTraining {

	public string trainingID;

	public string trainingName;

	/// <summary>
	/// 0未点亮，1点亮
	/// </summary>
	public int trainingState;

	//包含的游戏列表
	public DictionaryList<string,ParentTrainingGame> gameList;

	//当前游戏索引
	public int currentGameIndex;

	//当前游戏ID
	private string currentGameID;

	public string CurrentGameID{
		get{
			return currentGameID;
		}
		set{
			currentGameID = value;
			// IndexOf gives -1 for an ID that is not in the list.
			currentGameIndex = gameList.keyList.IndexOf (currentGameID);
		}
	}

	public ParentTrainingGame CurrentGame{
		get{ 
			if (gameList != null) {
				return gameList.getValueByIndex (currentGameIndex);
			}
			return null;
		}
	}

	public void nextGame(){
		if (!isLastGame ()) {
			currentGameIndex ++;	
		}
	}

	public bool isLastGame(){
		if (currentGameIndex >= gameList.Length ()-1) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Game IDs are joined by '_', so "1_2" gives game "1" at index 0 and game "2" at index 1. Each
	/// game's info comes from the manager's catalog, which must already be loaded.
	/// </summary>
	public void initGameList(string data){
		gameList = new DictionaryList<string, ParentTrainingGame> ();

		string[] gameIDList = data.Split (new char[]{ '_' });
		for (int t = 0; t < gameIDList.Length; t++) {
			string gameID = gameIDList [t];
			ParentTrainingGame game = new ParentTrainingGame ();
			game.gameId = gameID;
			game.gameIndex = t;
			game.info = ParentTrainingManager.getInstance ().gameInfoAllList.getValue (game.gameId);
			gameList.Add (game.gameId, game);
		}
	}

}
