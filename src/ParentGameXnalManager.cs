/*
 * Runs an emotion-recognition quiz. init loads every item from a CSV table, splits them by
 * difficulty, and builds itemList_show with randomly picked difficulty-1 items first, then items
 * from the other pool. The UI moves index through that list and passes each answer to setClick,
 * which saves the chosen emotion type and words on the current item and keeps a streak of right
 * answers; the game is over at the last item or after three right answers in a row.
 * getProgressContent turns the answers into progressStr, which initShowItemFromProgress reads
 * back, so getProgressContent must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentGameXnalManager {
	public int difficulty = 1;
	static ParentGameXnalManager instance;
	/// <summary>
	/// Indexes passed to setChoice are 1-based: type 1 maps to EMOTION_TYPE[0] and word 21 to
	/// EMOTION_WORDS[20].
	/// </summary>
	public static string[] EMOTION_TYPE = new string[]{"正性","中性","负性"};
	public static string[] EMOTION_WORDS = new string[]{"自信","高兴","兴奋","骄傲","期待",
														"无聊","思考","平静","同意","怀疑",
														"埋怨","内疚","自责","自卑","气馁",
														"沮丧","孤独","害怕","恐惧","气愤",
														"担忧"};
	public int selectedType = 0;
	public int index = 0;
	public int maxIndex = 9;

	
	DictionaryList<string,ParentGameXnalItem> itemList_all;
	public List<ParentGameXnalItem> itemList_show;
	List<ParentGameXnalItem> itemList_all_1;
	List<ParentGameXnalItem> itemList_all_2;
	DictionaryList<string,string> progressList;
	public string progressStr;
	public int continueRightNum = 0;
	public int resultScore = 0;
	public string resultContent;
	
	
	

	public static ParentGameXnalManager getInstance(){
		if(instance == null){
			instance = new ParentGameXnalManager();
		}
		return instance;
	}

	public ParentGameXnalItem currentItem{
		get{
			return itemList_show[index];
		}
	}
	
	public void init(){
		progressList = new DictionaryList<string, string>();
		index = 0;
		itemList_all = new DictionaryList<string, ParentGameXnalItem>();
		itemList_all_1 = new List<ParentGameXnalItem>();
		itemList_all_2 = new List<ParentGameXnalItem>();
		itemList_show = new List<ParentGameXnalItem>();
		continueRightNum = 0;

		string[] _data = CsvFileUtil.getDataFromCsv("游戏_喜怒哀乐知多少");
		foreach(string _s in _data){
			ParentGameXnalItem _item = new ParentGameXnalItem();
			_item.initFromStr(_s);
			// Items are keyed by their ID as a string, the same form in which IDs come back from
			// progress text.
			itemList_all.Add(""+_item.itemId,_item);
			// Any difficulty other than 1 goes to the second pool.
			if(_item.difficulty == 1){
				itemList_all_1.Add(_item);
			}else{
				itemList_all_2.Add(_item);
			}
		}

		initListShow();
		
	}

	void initListShow(){
		itemList_show = new List<ParentGameXnalItem>();
		List<int> _indexList = null;
		
		// The indexes from CommonUtil.getRandomList choose items from the difficulty-1 pool first
		// and then from the second pool, so all difficulty-1 items come before the others.
		_indexList = CommonUtil.getRandomList(itemList_all_1.Count,5);
		foreach(int _i in _indexList){
			itemList_show.Add(itemList_all_1[_i]);
		}

		_indexList = CommonUtil.getRandomList(itemList_all_2.Count,5);
		foreach(int _i in _indexList){
			itemList_show.Add(itemList_all_2[_i]);
		}
		
	}
	
	public void next(){
		// At the last item next does nothing, so index never passes the end of the list.
		if(!isLast()){
			index ++;
			selectedType =0;
		}
	}
	
	public bool isLast(){
		if(index >= itemList_show.Count - 1){
			return true;
		}
		else
			return false;
	}
	
	//第一阶段是否结束
	public bool isFirstStepOver(){
		// Index 4 is the fifth item shown.
		if(index == 4)
			return true;
		else
			return false;
	}
	
	public void setClick(int emotionType, List<int> emotionWords){		

		// The streak counts right answers in a row and goes back to zero on any wrong one.
		setChoice(currentItem,emotionType,emotionWords);
		
		if(currentItem.isSelectedRight){
			continueRightNum += 1;
		}else{
			continueRightNum = 0;
		}
	}
	
	void setChoice(ParentGameXnalItem item,int emotionType, List<int> emotionWords){	
		item.emotionTypeSelectedIndex = emotionType;
		item.emotionWordsSelectedIndex = emotionWords;
		
		// emotionType must be 1 to 3 and each word 1 to 21, because each is reduced by one to
		// index the arrays: words [2, 5] pick EMOTION_WORDS[1] and [4].
		item.emotionTypeSelected = EMOTION_TYPE[emotionType-1];
		
		string[] _array = new string[emotionWords.Count];
		for(int _i = 0;_i < emotionWords.Count; _i++){
			_array[_i] = EMOTION_WORDS[emotionWords[_i] - 1];
		}

		item.emotionWordsSelected = _array;
		
		
		
	}
	
	public bool isOver(){
		// Three right answers in a row end the game early; the check also resets selectedType.
		if(isLast() || continueRightNum >= 3){
			selectedType =0;
			return true;
		}
		else
			return false;
	}

	//得到游戏进度的内容
	public string getProgressContent(){
		string _strRtn = string.Empty;
		// Builds "itemId:type@w1_w2|...": item 7 with type 1 and words [2, 3] gives "7:1@2_3", and
		// an item with no words gives "7:0@".
		foreach(ParentGameXnalItem _item in itemList_show){
			string _emotionWordsProgress = string.Empty;
			foreach(int _i in _item.emotionWordsSelectedIndex){
				_emotionWordsProgress += _i + "_";
			}
			// Removes the trailing '_' left after the last word.
			if(_emotionWordsProgress.Length >= 1){
				_emotionWordsProgress = _emotionWordsProgress.Substring(0,_emotionWordsProgress.Length -1);
			}
			_strRtn += _item.itemId + ":" + _item.emotionTypeSelectedIndex + "@" + _emotionWordsProgress + "|";
		}
		// Removes the trailing '|'; an empty list gives an empty string.
		if(_strRtn.Length >= 1){
			_strRtn = _strRtn.Substring(0,_strRtn.Length -1);
		}		
		progressStr = _strRtn;		
		return _strRtn;
	}
	
	//根据进度初始化题目列表.必须在用到之前现getProgressContent！
	public void initShowItemFromProgress(){
		// When nothing is loaded yet, init runs first; the random list it builds is then replaced
		// by the one rebuilt here.
		if(itemList_all == null){
			init();
		}
		itemList_show = new List<ParentGameXnalItem>();
		//1:1@1_2_3|2:1@1_2_3
		string[] _items = progressStr.Split('|');
		foreach(string _item in _items){
			//1:1@1_2_3
			string[] _result = _item.Split(':');
			string _itemId = _result[0];

			int emotionType = int.Parse(_result[1].Split('@')[0]);
			// An item saved with no words gives no words.
			string _emotionWordList = _result[1].Split('@')[1];
			//1_2_3
			string[] _wordIndexs = _emotionWordList.Split(new char[]{'_'}, System.StringSplitOptions.RemoveEmptyEntries);
			List<int> _emotionWords = new List<int>();
			foreach(string _s in _wordIndexs){
				_emotionWords.Add(int.Parse(_s));
			}

			ParentGameXnalItem _item1 = itemList_all.getValue(_itemId);
			_item1.emotionTypeSelectedIndex = emotionType;
			// Type 0 is an item left unanswered, which keeps no choice.
			if(emotionType > 0){
				setChoice(_item1,emotionType,_emotionWords);
			}
			itemList_show.Add(_item1);
		}
	}
	
	
}
