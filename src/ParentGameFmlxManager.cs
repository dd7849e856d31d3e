/*
 * Holds game 1's items read from a CSV table keyed by id, the items shown so far in order, the
 * chosen answer for each item id, and a cursor over the shown items. init must run first.
 * initShowItemFromProgress calls it if needed. newItem appends the next table row only when the
 * cursor is on the newest item, and preItem and nextItem move the cursor. getProgressContent
 * writes the answers into progressStr, which initShowItemFromProgress parses back to rebuild the
 * shown list.
 */
using System.Collections.Generic;

/// <summary>
/// Singleton for game 1: nine items answered yes (1) or no (2) in table order, the ones reached
/// browsable back and forth, and the result the server gives for the choices.
/// </summary>
public class ParentGameFmlxManager {
	static ParentGameFmlxManager instance;
	const int ITEM_COUNT = 9;

	DictionaryList<int, string> itemData;
	List<ParentGameFmlxItem> itemList_show;
	Dictionary<int, int> progressList;
	int currentIndex;

	public string progressStr;
	public string resultType;
	public string resultContent;
	public int resultStar;

	public static ParentGameFmlxManager getInstance(){
		if(instance == null){
			instance = new ParentGameFmlxManager();
		}
		return instance;
	}

	public void init(){
		itemData = new DictionaryList<int, string>();
		foreach(string _s in CsvFileUtil.getDataFromCsv("游戏_父母类型")){
			itemData.Add(int.Parse(_s.Split(',')[0]), _s);
		}
		itemList_show = new List<ParentGameFmlxItem>();
		progressList = new Dictionary<int, int>();
		newItem();
	}

	public ParentGameFmlxItem CurrentItem{
		get{
			return itemList_show[currentIndex];
		}
	}

	//下一个新题目；后面已有题目时回到最新的题目
	public void newItem(){
		if(!canNext()){
			// The new item is the table row at the count of shown items, so items appear in table
			// order: with 3 shown, row 3 (the fourth) comes next.
			addShowItem(itemData.getValueByIndex(itemList_show.Count));
		}
		currentIndex = itemList_show.Count - 1;
	}

	void addShowItem(string data){
		ParentGameFmlxItem item = new ParentGameFmlxItem();
		item.initFromStr(data);
		item.index = itemList_show.Count;
		itemList_show.Add(item);
	}

	public bool canPre(){
		return currentIndex > 0;
	}

	public bool canNext(){
		return currentIndex < itemList_show.Count - 1;
	}

	public void preItem(){
		if(canPre()){
			currentIndex--;
		}
	}

	public void nextItem(){
		if(canNext()){
			currentIndex++;
		}
	}

	//choice: 1是，2否
	public void setProgress(int id, int choice){
		progressList[id] = choice;
	}

	public bool isLastItem(){
		// index counts from 0, so the ninth shown item, index 8, is the last.
		return CurrentItem.index >= ITEM_COUNT - 1;
	}

	//格式 id:choice|id:choice
	public string getProgressContent(){
		string _strRtn = string.Empty;
		foreach(ParentGameFmlxItem _item in itemList_show){
			// Items shown but not answered are written with choice 0; e.g. id 3 answered yes and
			// id 5 unanswered give "3:1|5:0" once the trailing '|' is cut below.
			int choice = progressList.ContainsKey(_item.id) ? progressList[_item.id] : 0;
			_strRtn += _item.id + ":" + choice + "|";
		}
		if(_strRtn.Length >= 1){
			_strRtn = _strRtn.Substring(0, _strRtn.Length - 1);
		}
		progressStr = _strRtn;
		return _strRtn;
	}

	//根据进度初始化题目列表
	public void initShowItemFromProgress(){
		if(itemData == null){
			init();
		}
		itemList_show = new List<ParentGameFmlxItem>();
		progressList = new Dictionary<int, int>();
		foreach(string _item in progressStr.Split('|')){
			string[] _result = _item.Split(':');
			int id = int.Parse(_result[0]);
			addShowItem(itemData.getValue(id));
			setProgress(id, int.Parse(_result[1]));
		}
		// After a rebuild the cursor starts on the first restored item, not the newest.
		currentIndex = 0;
	}
}
