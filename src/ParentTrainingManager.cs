/*
 * Owns the shared training data. initTrainingList loads the game catalog from CSV and builds each
 * training from TrainData, once per instance. Progress from the server comes as a JSON list of
 * lesson and game pairs and is applied by freshProgress or freshProgress1. Both first lock
 * everything, then mark the listed games Over and unlock the games that follow.
 * initGameIsFirstTimeEnter then flags the games that are unlocked but not yet finished.
 */
using LitJson;

public class ParentTrainingManager{
	private static ParentTrainingManager instance;

	public static ParentTrainingManager getInstance(){
		if (instance == null) {
			instance = new ParentTrainingManager ();
		}
		return instance;
	}

	public DictionaryList<string,ParentTraining> trainingList;

	public DictionaryList<string,ParentTrainingGameInfo> gameInfoAllList;

	public bool isInited;

	/// <summary>
	/// Trainings are split on '#' and fields on ':' as ID, name, state, then game IDs joined by
	/// '_'; the last record is training 4, unlit, with only game 6.
	/// </summary>
	public static string TrainData = "1:偷懒大师:1:1_2#2:叫醒耳朵:1:3_4#3:说话之道:1:5#4:谈判专家:0:6";
		
	public ParentTrainingManager(){
		UnityEngine.Debug.Log ("ParentTrainingManager..............init");
	}

	public void initTrainingList(){
		// The flag makes later calls do nothing, so the lists are not rebuilt or filled twice.
		if (!isInited) {
			isInited = true;
			//初始化游戏列表
			gameInfoAllList = new DictionaryList<string, ParentTrainingGameInfo> ();
			string[] gamesStrs = CsvFileUtil.getDataFromCsv ("游戏_列表");
			foreach(string gameStr in gamesStrs){
				ParentTrainingGameInfo gameInfo = new ParentTrainingGameInfo ();
				// Each game row is comma fields: ID, name and description.
				string[] infoList = gameStr.Split (new char[]{ ',' });
				gameInfo.gameId = infoList[0];
				gameInfo.gameName = infoList [1];
				gameInfo.gameDes = infoList [2];
				gameInfoAllList.Add(gameInfo.gameId,gameInfo);
			}

			//初始课训练列表
			trainingList = new DictionaryList<string, ParentTraining> ();

			string[] trainingStrs = TrainData.Split (new char[]{ '#' });

			foreach (string s in trainingStrs) {
				ParentTraining training = new ParentTraining ();
				string[] infos = s.Split (new char[]{ ':' });
				training.trainingID = infos [0];
				training.trainingName = infos [1];
				training.trainingState = int.Parse (infos [2]);
				training.initGameList (infos [3]);
				trainingList.Add (training.trainingID, training);
			}
		}
	}

	public void initGameIsFirstTimeEnter(){
		//遍历遍历
		foreach (string trainingID in trainingList.keyList) {
			ParentTraining training = trainingList.getValue (trainingID);

			foreach (string gameID in training.gameList.keyList) {
				ParentTrainingGame game = training.gameList.getValue (gameID);
				// Only Start games, meaning unlocked but not finished, count as first time; Over
				// and Lock games do not.
				if (game.gameState == GameState.Start) {
					game.isFirstTime = true;
				} else {
					game.isFirstTime = false;
				}
			}
		}
	}

	//清空上进度
	public void clearTrainingProgress(){
		for (int t = 0; t < trainingList.Length (); t++) {
			ParentTraining training = trainingList.getValueByIndex (t);
			training.trainingState = 0;

			for (int j = 0; j < training.gameList.Length (); j++) {
				ParentTrainingGame game = training.gameList.getValueByIndex (j);
				game.gameState = GameState.Lock;
			}
		}
	}

	//刷新训练进度1
	public void freshProgress1(JsonData args){
		clearTrainingProgress ();

		//默认值
		lastTrainingID = "1";
		lastGameID = trainingList.getValue (lastTrainingID).gameList.getValueByIndex (0).gameId;
		lastTrainingIndex = -1;
		lastGameIndex = 0;
		// A last game index of -1 means nothing was played, so the step after the loop sets game 0
		// of training "1" to Start and lights that training.
		lastGameIndex = -1;

		// Entries are applied in order, and the last one decides which game is opened next.
		for (int t = 0; t < args.Count; t++) {
			JsonData item = args [t];
			UnityEngine.Debug.Log (item ["lesson"] + ":" + item ["game"]);

			string lessonId = item ["lesson"].ToString ();
			string gameId = item ["game"].ToString ();
			//最后被玩的训练
			lastTrainingID = lessonId;
			lastTrainingIndex = trainingList.keyList.IndexOf (lastTrainingID);
			//最后被玩的游戏
			lastGameID = gameId;
			lastGameIndex = trainingList.getValue(lessonId).gameList.keyList.IndexOf(gameId);

			//字数指定的训练解锁,游戏指定的解锁完成
			trainingList.getValue (lessonId).trainingState = 1;
			trainingList.getValue (lessonId).gameList.getValue (gameId).gameState = GameState.Over;

		}
		//将没有进入过的游戏点亮
		if (lastGameIndex >= trainingList.getValue (lastTrainingID).gameList.Length () - 1) {
			//最后那个游戏是最后一个游戏
			//点亮下一个训练
			if (lastTrainingIndex >= trainingList.Length () - 1) {
				UnityEngine.Debug.Log ("全部训练完毕");
			} else {
				// Example: when the last entry is lesson "1", game "2", that game is at index 1 of
				// 2 and so is the last, so training index 1 is lit and its first game, "3", is set
				// to Start.
				trainingList.getValueByIndex (lastTrainingIndex + 1).trainingState = 1;
				trainingList.getValueByIndex (lastTrainingIndex + 1).gameList.getValueByIndex (0).gameState = GameState.Start;
			}
		} else {
			//点亮本训练的下一个游戏
			trainingList.getValue(lastTrainingID).trainingState = 1;
			// Example: when the last entry is lesson "1", game "1", index 0 is not the last, so
			// game "2" is set to Start.
			trainingList.getValue (lastTrainingID).gameList.getValueByIndex (lastGameIndex + 1).gameState = GameState.Start;
		}

	}

	//刷新训练进度
	public void freshProgress(JsonData args){
		clearTrainingProgress ();

		for (int t = 0; t < args.Count; t++) {
			JsonData item = args [t];
			UnityEngine.Debug.Log (item ["lesson"] + ":" + item ["game"]);

			string lessonId = item ["lesson"].ToString ();
			string gameId = item ["game"].ToString ();

			trainingList.getValue (lessonId).gameList.getValue (gameId).gameState = GameState.Over;
		}
		//将没有进入过的游戏点亮
		for (int t = 0; t < trainingList.Length (); t++) {
			// Every training is lit, and in each one the first still-locked game becomes Start;
			// with game "1" done, training "1" opens game "2" and training "4" opens game "6".
			ParentTraining training = trainingList.getValueByIndex (t);
			training.trainingState = 1;

			for (int j = 0; j < training.gameList.Length (); j++) {
				ParentTrainingGame game = training.gameList.getValueByIndex (j);
				if (game.gameState == GameState.Lock) {
					game.gameState = GameState.Start;
					break;
				}
			}
		}

	}

	public string lastTrainingID;
	public int lastTrainingIndex;

	//最后点击的游戏id
	public string lastGameID;
	//最后点击的游戏索引
	public int lastGameIndex;

	private ParentTraining currentTraining;

	public ParentTraining CurrentTraining {
		get {
			return currentTraining;
		}
		set {
			currentTraining = value;
		}
	}
}
