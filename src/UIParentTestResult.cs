/*
 * Shows the finished test's result, taken from ParentTestManager, on Start, with the intro panel
 * hidden. nextDown reveals that panel. From the panel, start prepares the talk manager and opens
 * the talk scene, while cancel hides the panel again.
 */
using UnityEngine;

public class UIParentTestResult : MonoBehaviour {

    public UILabel uilabel = null;
    public GameObject panelIntro;

    public UISprite sptResultContent;
    public UILabel lblUserName;
    public UILabel lblResultTitle;
    public UILabel lblResultContent;


	// Use this for initialization
	void Start () {
        panelIntro.SetActive(false);
        lblUserName.text = ParentUser.getInstance().nickName;
        lblResultTitle.text = ParentTestManager.getInstance().resultTitle;
        // resultContent is split on '|' into bullet lines. For example, "a|b" becomes
        // "·a\r\n·b\r\n", which sits between resultJudge and resultAdvice.
        string[] pieces = ParentTestManager.getInstance().resultContent.Split('|');
        string bulletLines = string.Empty;
        foreach (string str in pieces) 
        {
            bulletLines += "·" + str + "\r\n";
        }
        lblResultContent.text = ParentTestManager.getInstance().resultJudge +
            "\r\n" + bulletLines +
            ParentTestManager.getInstance().resultAdvice;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
    public void nextDown()
    {
        panelIntro.SetActive(true);
    }

    public void IntroStartDown()
    {
        ParentTalkManager.getInstance().initTalkManager();
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Talk);
    }

    public void IntroCancelDown()
    {
        panelIntro.SetActive(false);
    }
}
