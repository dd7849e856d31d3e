/*
 * Manages a scenario conversation. The constructor loads every scenario title. Once talkID is set,
 * initTalkManager loads that scenario's dialogue tree and result texts from CSV tables whose names
 * end in the ID, and sets intimacy to 10. During the talk, node types are turned into intimacy
 * changes that are kept within 0 to 100, and lines spoken are appended to talkItemList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentTalkManager {

	public string resultStr = string.Empty;
	public string sDes = "孩子在商场中想要玩具，可我们不想买，该怎么办？";
	string sTalkBg = string.Empty;

	public ParentTalkTree talkTree;
	public List<ParentTalkItem> talkItemList;
	//对话，按节点类型加亲密值
	int intimacyValue;
	private static ParentTalkManager instance;
	public DictionaryList<int, string> talkResultList;
	public DictionaryList<int, ParentTalkInfo> talkTitleList;
	
	/// <summary>
	/// These static arrays are overwritten on every load, so they hold the data of the latest
	/// scenario.
	/// </summary>
	static public string[] treeData;
	static public string[] resultContentData;
	static public string[] talkTitleData;
	
	/// <summary>
	/// Must be set before initTalkManager, because it chooses the title row and the "情景聊天" and
	/// "情景评论" table names.
	/// </summary>
	public int talkID;
	
	
	public ParentTalkManager(){
		initTalkTitleList();
	}

	public static ParentTalkManager getInstance(){
		if(instance == null){
			instance = new ParentTalkManager();
		}
		return instance;
	}
	
	public void initTalkTitleList(){
		talkTitleData = CsvFileUtil.getDataFromCsv("情景标题");
		
		talkTitleList = new DictionaryList<int, ParentTalkInfo> ();
		foreach(string _str in talkTitleData){
			string[] _s = _str.Split(',');
			ParentTalkInfo _info = new ParentTalkInfo();
			_info.talkID = int.Parse(_s[0]);
			_info.talkName = _s[1];
			_info.talkBg = _s[2];
			talkTitleList.Add(int.Parse(_s[0]),_info);
		}
		
	}
	
	public void initTalkManager(){
		Debug.Log("....1");
		talkTree = new ParentTalkTree();
		
		
		// talkID must exist in the title list loaded by the constructor.
		sDes = talkTitleList.getValue(talkID).talkName;
		sTalkBg = talkTitleList.getValue(talkID).talkBg;
		Debug.Log("....2");
		//初始化talkTree
		treeData = CsvFileUtil.getDataFromCsv("情景聊天" + talkID);
		talkTree.initTree(treeData);
		
		//初始化对话列表
		talkItemList = new List<ParentTalkItem>();
		
		//初始化结论列表
		resultContentData = CsvFileUtil.getDataFromCsv("情景评论" + talkID);
		talkResultList  = new DictionaryList<int, string>();
		foreach(string _str in resultContentData){
			string[] _s = _str.Split(',');
			// Result rows are "key,text"; only the second field is kept as the text.
			talkResultList.Add(int.Parse(_s[0]),_s[1]);						
		}
		Debug.Log("....3");
		intimacyValue = 10;//只是到对话选项完毕的亲密值
	}
	
	
	
	//添加一条对话
	public void addTalkItem(ParentTalkItem item){
		talkItemList.Add(item);
	}
	
	//返回亲密值
	public int IntimacyValue{
		get{
			return intimacyValue;
		}
		
	}
	
	public int getIntimacyChangeValue(int _nodeType){
		int changeValue = 0 ;
		// Type 0 gives -10, type 1 gives +10, type 2 gives +20, and any other type gives 0.
		switch(_nodeType){
		case 0:
			changeValue = -10;
			break;
			
		case 1:
			changeValue = 10;
			break;
			
		case 2:
			changeValue = 20;
			break;
			
		}
		return changeValue;
	}
	
	//改变亲密值
	public void changeIntimacyValue(int changeValue){
		// Clamped to 0 to 100: at 95, +20 gives 115 and is stored as 100; at 5, -10 gives -5 and
		// is stored as 0.
		intimacyValue += changeValue;
		
		if(intimacyValue < 0){
			intimacyValue = 0;
		}else if(intimacyValue > 100){
			intimacyValue = 100;
		}
		
	}
	
	//得到情景指导
	public string talkDes{
		get{
			return sDes;
		}
		
	}

	//得到情景背景图片名称
	public string talkBg{
		get{
			return sTalkBg;
		}
	}
}
