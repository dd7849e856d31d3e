/*
 * Steps through a fixed day plan of '|'-separated "type:data" entries, where type 3 starts a game
 * and type 4 opens a task card. After the last entry, the next step goes to the main scene
 * instead. To start a game it first marks that game as current in its training, and to start a
 * task card it creates a new card and makes it current, before it changes scene.
 */
using UnityEngine;

public class ParentDayProgressManager {
	static ParentDayProgressManager instance;

	public bool isInDayProgress = false;

	//3表示游戏，4表示任务卡 。下面依此为day1的3种状态，每种状态的含义对应和3，4||
	public static string dayLession = "3:1|4:2|3:2";
	public string[] dayLessionArray;

	
	/// <summary>
	/// -1 means no step yet, so the first nextProgress call moves to entry 0; reading
	/// CurrentProgress before that call indexes out of range.
	/// </summary>
	public int currentIndex = -1;

	public ParentDayProgressManager(){
		init ();
	}

	public static ParentDayProgressManager getInstance(){
		if(instance == null){
			instance = new ParentDayProgressManager();
		}

		return instance;
	}

	public string CurrentProgress{
		get{
			return dayLessionArray[currentIndex];
		}
	}

	public void nextProgress(){
		// With 3 entries, calls move to indexes 0, 1 and 2; the fourth call finds currentIndex 2 ≥
		// 2 and goes to the main scene without advancing.
		if(!isLastProgress()){
			currentIndex ++;
			int _type = int.Parse(CurrentProgress.Split(':')[0]);
			string _data = CurrentProgress.Split(':')[1];
			// Types 1 and 2, and any other value, only advance the index without changing scene.
			switch(_type)
			{
			case 1://跳转到登陆界面					
				break;
				
			case 2://跳转到练习界面
				break;
				
			case 3://跳转到对应的游戏界面						
				startGame(_data);
				break;
				
			case 4://跳转到对应的任务卡界面
				startTask(_data);
				break;
			}
		}else{
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Main);
		}
	}
	
	//data 表示跳转到的目标界面
	public void startGame(string data){
		// The game becomes current in the lesson that holds it, which its result pages read.
		ParentTrainingManager.getInstance().initTrainingList();
		// The training list is rebuilt first; if several trainings contain the game ID, the last
		// one visited becomes current.
		foreach(ParentTraining training in ParentTrainingManager.getInstance().trainingList.dictionary.Values){
			if(training.gameList.keyList.Contains(data)){
				ParentTrainingManager.getInstance().CurrentTraining = training;
				training.CurrentGameID = data;
			}
		}
		// Only game IDs "1" and "2" change scene; for any other ID the current training is still
		// set, but no scene change happens.
		if(data == "1"){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlx);
		}else if(data == "2"){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWtpgsIntro);
		}
	}
	
	//data 表示任务卡的对应的ID
	public void startTask(string data){
		// Mode 2 tells the task card screen that the card comes from the day plan.
		UIParentTaskCard.showMode = 2; //显示模式===》这是一次审查需要显示的任务卡
		
		ParentTaskCard _taskCard = ParentTaskCardManager.getInstance().newTaskCard(int.Parse(data));
		//在进入任务卡头像的时候只表现今天应该推送的任务卡
		_taskCard.isCompleteToday = false;
		ParentTaskCardManager.getInstance().currentTaskCard = _taskCard;
		
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
	}
	
	
	
	public bool isLastProgress(){
		if (currentIndex >= dayLessionArray.Length - 1)
			return true;
		else
			return false;
	}

	public void init(){
		dayLessionArray = dayLession.Split ('|');
	}


}
