using System.Collections.Generic;
using LitJson;

/// <summary>
/// Singleton for game 4: the talk played, its result, and the scene list from the server.
/// </summary>
public class ParentGameTxyManager {
	static ParentGameTxyManager instance;
	public string talkID;
	public string resultStr;
	public string resultScore;
	public string progressStr;
	public List<ParentTalkInfo> talkInfoList = new List<ParentTalkInfo>();

	public static ParentGameTxyManager getInstance(){
		if(instance == null){
			instance = new ParentGameTxyManager();
		}
		return instance;
	}

	//每项 {sceneId, sceneName, sceneBg}
	public void initTalkInfoList(JsonData list){
		talkInfoList = new List<ParentTalkInfo>();
		for(int i = 0; i < list.Count; i++){
			ParentTalkInfo info = new ParentTalkInfo();
			info.talkID = int.Parse(list[i]["sceneId"].ToString());
			info.talkName = list[i]["sceneName"].ToString();
			info.talkBg = list[i]["sceneBg"].ToString();
			talkInfoList.Add(info);
		}
	}
}
