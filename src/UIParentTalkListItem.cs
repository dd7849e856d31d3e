using UnityEngine;

/// <summary>
/// One row in the conversation list; its click starts that conversation.
/// </summary>
public class UIParentTalkListItem : MonoBehaviour {

    public string talkName;
    public int talkIndex;
    public int talkId;
    public UILabel lblName;
    public UILabel lblIndex;

    UIButton uiButton;
	void Start () {
        uiButton = gameObject.GetComponent<UIButton>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// index is the 1-based position shown to the user; id is the key used to load the
    /// conversation.
    /// </summary>
    public void setContent(int index,int id,string talkName)
    {
        talkIndex = index;
        talkId = id;
        this.talkName = talkName;

        lblName.text = this.talkName;
        lblIndex.text = "" + talkIndex;
    }

    /// <summary>
    /// talkID has to be set before initTalkManager, which loads the data for that id.
    /// </summary>
    public void gotoTalk()
    {
        UmengAnalysis.instance.GameBegin("6");
        ParentTalkManager.getInstance().talkID = talkId;
        ParentTalkManager.getInstance().initTalkManager();
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Talk);
    }
}
