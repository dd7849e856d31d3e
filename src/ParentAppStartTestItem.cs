/*
 * One start-test question parsed from a CSV line "itemID,problemID,content", starting unselected.
 */
using UnityEngine;

public class ParentAppStartTestItem {
	public int itemID;
	public int problemID;
	public string content;
	public bool bSelected = false;


	public ParentAppStartTestItem(string dataStr)
	{
		initWithStr(dataStr);
	}

	private void initWithStr(string dataStr)
	{
		// Only the third comma-separated field becomes content.
		string[] datas = dataStr.Split(',');
		itemID = int.Parse(datas[0]);
		problemID = int.Parse(datas[1]);
		content = datas[2];
		bSelected = false;
	}
	
}
