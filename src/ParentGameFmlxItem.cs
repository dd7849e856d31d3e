/// <summary>
/// One item of game 1 in the form id,content,tipsYes,tipsNo; index is its place among the items
/// shown.
/// </summary>
public class ParentGameFmlxItem {
	public int id;
	public int index;
	public string content;
	public string tipsYes;
	public string tipsNo;

	public void initFromStr(string str){
		string[] items = str.Split(',');
		id = int.Parse(items[0]);
		content = items[1];
		tipsYes = items[2];
		tipsNo = items[3];
	}
}
