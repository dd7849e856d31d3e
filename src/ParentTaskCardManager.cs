/*
 * Keeps a single shared set of parent task cards. On first use it reads the task card CSV into a
 * catalog of card definitions keyed by ID, and it builds every live card from that catalog.
 * initTaskCardList rebuilds the card list from a JSON array and sorts the IDs into today's to-do
 * and finished lists. addNewCardList adds cards by ID and also collects them in newReceiveList.
 * Every card creation looks its ID up in the catalog, so IDs from JSON must exist in the CSV data.
 */
using System.Collections.Generic;
using LitJson;
using System;
using System.Text.RegularExpressions;//正则表达式库
//家长任务卡
public class ParentTaskCardManager
{
	private static ParentTaskCardManager instance;

	/// <summary>
	/// The instance is created lazily on the first call, and construction loads the CSV, so that
	/// first call carries the loading cost.
	/// </summary>
	public static ParentTaskCardManager getInstance(){
		if (instance == null) {
			instance = new ParentTaskCardManager ();
		}
		return instance;
	}

	//所有的任务卡信息
	private DictionaryList<int,ParentTaskCardData> taskCardAllData;

	//任务卡列表
	public DictionaryList<int,ParentTaskCard> taskCardList;
	//今日要做的任务卡列表
	public List<int> taskCardIDList_todo;
	//今日已经做完的任务卡列表
	public List<int> taskCardIDList_finish;
	public ParentTaskCard currentTaskCard;

	//当前返回的新的任务卡列表
	public DictionaryList<int,ParentTaskCard> newReceiveList;
	//今天曾经处理过卡片
	public bool bTodayEverHandleCard;

	public static string[] TASKCARD_DATA;

	//任务卡根据天数的推送
	public Dictionary<int,List<int>> taskCardDayPushData;

	public ParentTaskCardManager(){
		initData ();
	}
		
	//创建一个新的任务卡
	public ParentTaskCard newTaskCard(int cardID){
		ParentTaskCardData cardData = taskCardAllData.dictionary [cardID];
		ParentTaskCard card = new ParentTaskCard();
		card.initWithData (cardData);
		return card;
	}

	/// <summary>
	/// Builds the card from the catalog, then overlays today's progress from JSON: a doTask of "0"
	/// means not done and any other value means done, while totalDay and continueDay are parsed as
	/// integers.
	/// </summary>
	private ParentTaskCard newTaskCard(JsonData taskData){
		int cardID = int.Parse (taskData["id"].ToString ());
		ParentTaskCardData cardData = taskCardAllData.dictionary [cardID];
		ParentTaskCard card = new ParentTaskCard();
		card.initWithData (cardData);
		card.isCompleteToday = taskData["doTask"].ToString()=="0"?false:true;
		card.completeDays = int.Parse (taskData["totalDay"].ToString ());
		card.insistDays = int.Parse (taskData["continueDay"].ToString ());
		return card;
	}

	//初始任务卡列表
	public void initTaskCardList(JsonData listJson){
		taskCardList = new DictionaryList<int, ParentTaskCard> ();
		taskCardIDList_todo.Clear ();
		taskCardIDList_finish.Clear ();
		// A repeated ID keeps only its first entry, since addCard skips IDs that are already
		// listed.
		for (int i = 0; i < listJson.Count; i++) {
			JsonData item = listJson [i];
			addCard (item);
		}
	}



	//添加一张新的卡片
	private void addCard(JsonData taskJson){
		int cardID = int.Parse (taskJson ["id"].ToString ());
		if (!taskCardList.keyList.Contains(cardID)) {
			ParentTaskCard card = newTaskCard (taskJson);
			taskCardList.Add (card.ID, card);
			if (card.isCompleteToday) {
				taskCardIDList_finish.Add (card.ID);
			} else { 
				taskCardIDList_todo.Add (card.ID);
			}
		}
	}

	/// <summary>
	/// Unlike the JSON overload, this one leaves the to-do and finished lists untouched.
	/// </summary>
	private void addCard(int cardID){
		if (!taskCardList.keyList.Contains(cardID)) {
			ParentTaskCard card = newTaskCard (cardID);
			taskCardList.Add (card.ID, card);
		}
	}

	//添加一堆新的任务卡
	public void addNewCardList(List<int> idList){
		newReceiveList = new DictionaryList<int, ParentTaskCard> ();
		foreach (int cardID in idList) {
			addCard (cardID);
			// newReceiveList gets a second, separate card object built from the catalog, not the
			// one stored in taskCardList.
			newReceiveList.Add (cardID,newTaskCard(cardID));
		}
	}


	//移除一张卡片
	private void removeCard(int cardID){
		taskCardList.Remove (cardID);
	}

	//初始数据
	private void initData(){
	
		TASKCARD_DATA = CsvFileUtil.getDataFromCsv("任务卡列表");
		initTaskCardAllDataFrom (TASKCARD_DATA);
		taskCardList = new DictionaryList<int, ParentTaskCard> ();
		taskCardIDList_todo = new List<int> ();
		taskCardIDList_finish = new List<int> ();
	}

	private void generateTodayTask(){
		DateTime date = DateTime.Now;
	}

	//推送时间数据
	private void initAllTaskPushData(){
		// Groups card IDs by push day; for example, cards 3 and 5 that both have pushDay 2 end up
		// together in taskCardDayPushData[2].
		taskCardDayPushData = new Dictionary<int, List<int>> ();
		//遍历所有任务，每一天推送的任务ID
		List<int> cardIDList = taskCardAllData.keyList;
		foreach (int id in cardIDList){
			ParentTaskCardData taskData = taskCardAllData.getValue (id);
			if(!taskCardDayPushData.ContainsKey(taskData.pushDay)){
				taskCardDayPushData[taskData.pushDay] = new List<int>();
			}
			taskCardDayPushData [taskData.pushDay].Add (taskData.ID);
		}
	}

	private void initTaskCardAllDataFrom(string[] data){
		taskCardAllData = new DictionaryList<int, ParentTaskCardData> ();
		foreach (string s in data) {
			ParentTaskCardData taskCardData = new ParentTaskCardData ();
			taskCardData.initWithStr (s);
			taskCardAllData.Add (taskCardData.ID, taskCardData);
		}
	}

}
