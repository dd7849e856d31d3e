/*
 * Shows the result text collected during the talk and offers a way back to the talk list or into
 * the task card scene, which it opens in mode 1 starting at card 0.
 */
using UnityEngine;

public class UIParentTalkResult : MonoBehaviour {

    public UILabel lblContent;
    public GameObject panelIntro;
	void Start () {

        // Each "@@" in the result text becomes a line break, and three newlines are then added at
        // the end.
        string resultStr=ParentTalkManager.getInstance().resultStr.Replace("@@", "\r\n");

        for (int i = 0; i < 3; i++)
        {
            resultStr += "\n";
        }
        lblContent.text = resultStr;

        panelIntro.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void readClick()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkList);
    }


    public void IntroStartDown()
    {
        // Mode 1 with index 0 makes the task card scene go through the newly received cards,
        // starting from the first.
        UIParentTaskCard.showMode = 1;
        UIParentTaskCard.showCardIndex = 0;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
    }
    public void IntroCancelDown()
    {
        panelIntro.SetActive(false);
    }
}
