using System.Collections.Generic;

/// <summary>
/// One item of the emotion game in the form itemId,difficulty,rightType,rightWords: the right
/// emotion type (from 1) and the right words (from 1, joined with '_').
/// </summary>
public class ParentGameXnalItem {
	public int itemId;
	public int difficulty;

	//正确的情绪类型和词语
	private int rightType;
	private List<int> rightWords;

	//玩家的选择
	public int emotionTypeSelectedIndex = 0;
	public List<int> emotionWordsSelectedIndex = new List<int>();
	public string emotionTypeSelected = string.Empty;
	public string[] emotionWordsSelected = new string[0];

	public void initFromStr(string str){
		string[] items = str.Split(',');
		itemId = int.Parse(items[0]);
		difficulty = int.Parse(items[1]);
		rightType = int.Parse(items[2]);
		rightWords = new List<int>();
		foreach(string s in items[3].Split('_')){
			rightWords.Add(int.Parse(s));
		}
	}

	//选择的类型和词语都正确
	public bool isSelectedRight{
		get{
			if(emotionTypeSelectedIndex != rightType){
				return false;
			}
			List<string> right = new List<string>();
			foreach(int i in rightWords){
				right.Add(ParentGameXnalManager.EMOTION_WORDS[i - 1]);
			}
			List<string> selected = new List<string>(emotionWordsSelected);
			right.Sort();
			selected.Sort();
			return CommonUtil.isTheSame(selected.ToArray(), right.ToArray());
		}
	}
}
