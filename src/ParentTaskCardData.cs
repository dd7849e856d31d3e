/*
 * Static definition of one task card, parsed from a CSV row into scores, a push schedule,
 * descriptions and an image name.
 */
using UnityEngine;

public class ParentTaskCardData {
	public int ID ;
	public string title;
	public float difficultyValue;
	public float intimacyValue;
	public float insistValue;
	public float score;
	
	public int pushDay;
	public int pushMonthNum;
	
	public string des_1;
	public string des_2;
	
	public string picName;
	

	//有任务卡id ，图片id ，名字。有几个属性等
	public ParentTaskCardData(){
	}

	public void initWithStr(string sData){

		// Fields 6 and 7 are skipped, and a row needs at least 12 fields.
		string[] sDataArray = sData.Split(',');
		ID = int.Parse(sDataArray[0]);
		title = sDataArray[1];
		// float.Parse uses the current culture, so the decimal separator it expects depends on the
		// device locale.
		difficultyValue = float.Parse(sDataArray[2]);
		intimacyValue = float.Parse(sDataArray[3]);
		insistValue = float.Parse( sDataArray[4]);
		score = float.Parse(sDataArray[5]);
		
		// Field 8 is day_month, e.g. "3_2" gives pushDay 3 and pushMonthNum 2.
		string[] _date = sDataArray[8].Split('_');
		pushDay = int.Parse(_date[0]);
		pushMonthNum =  int.Parse(_date[1]);
		
		des_1 = sDataArray[9];
		des_2 = sDataArray[10];
		picName = sDataArray[11];
	}
}
