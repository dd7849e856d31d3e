/*
 * Collects the child's sex and a two-level age choice across five panels, stores them on the
 * ParentUser singleton and sends them with NetTest.userInfoUpdate. Start wires every button to one
 * of three handlers, then shows the sex panel in GetInfo mode or the static panelName in
 * ModifyInfo mode. In GetInfo mode the flow runs sex, then age group, then sub-age, and sends all
 * three values at the end. In ModifyInfo mode one choice is sent on its own, or, when
 * ParentAppConfig.bAlone is set, the scene returns to oriScene without sending. The USERINFO_GET
 * reply, subscribed in Start and removed in OnDisable, decides the next scene; pageMode, panelName
 * and oriScene are static, so they keep their values between scene loads.
 */
using UnityEngine;

public class UIParentStartInfo : MonoBehaviour {

    public GameObject PanelChildSex;
    public GameObject PanelChildAge;
    public GameObject PanelChildAgeSub1;
    public GameObject PanelChildAgeSub2;
    public GameObject PanelChildAgeSub3;
    /// <summary>
    /// ChildSex starts at 1, so the members run from 1 to 5 and the default value 0 matches no
    /// panel; passed to gotoPanel, it would hide all five.
    /// </summary>
    public enum PanelName
    {
        ChildSex=1,
        ChildAge,
        ChildAgeSub1,
        ChildAgeSub2,
        ChildAgeSub3
    }
    /// <summary>
    /// Read only in ModifyInfo mode, to choose the first panel shown; it defaults to the age-group
    /// panel.
    /// </summary>
    public static PanelName panelName = PanelName.ChildAge;

    public enum PageMode
    {
        GetInfo=0,
        ModifyInfo
    }
    /// <summary>
    /// It has no initializer, so it is GetInfo (0) until it is set.
    /// </summary>
    public static PageMode pageMode;

    public static string oriScene;//ModifyInfo模式从哪个界面跳转

	void Start () {
        // All five panels are switched on here; gotoPanel below then leaves only the chosen one
        // active.
        PanelChildSex.SetActive(true);
        PanelChildAge.SetActive(true);
        PanelChildAgeSub1.SetActive(true);
        PanelChildAgeSub2.SetActive(true);
        PanelChildAgeSub3.SetActive(true);

        // Both buttons share SexSelected, which tells them apart by the "Boy" suffix of the object
        // name.
        UIEventListener.Get(PanelChildSex.transform.FindChild("ButtonSexBoy").gameObject).onClick=SexSelected;
        UIEventListener.Get(PanelChildSex.transform.FindChild("ButtonSexGirl").gameObject).onClick=SexSelected;

        // Button names end in a 1-based index that AgeSelected and AgeSubSelected read as a single
        // last character, so the names and loop counts must stay single-digit.
        for (int i = 1; i <= 3; i++)
        {
            UIEventListener.Get(PanelChildAge.transform.FindChild("ButtonAge" + i).gameObject).onClick=AgeSelected;
        }
        // The three sub-panels hold 4, 6 and 3 age buttons, and all of them go to AgeSubSelected.
        for (int i = 1; i <= 4; i++)
        {
            UIEventListener.Get(PanelChildAgeSub1.transform.FindChild("ButtonAge" + i).gameObject).onClick = AgeSubSelected; 
        }
        for (int i = 1; i <= 6; i++)
        {
            UIEventListener.Get(PanelChildAgeSub2.transform.FindChild("ButtonAge" + i).gameObject).onClick = AgeSubSelected;
        }
        for (int i = 1; i <= 3; i++)
        {
            UIEventListener.Get(PanelChildAgeSub3.transform.FindChild("ButtonAge" + i).gameObject).onClick = AgeSubSelected; 
        }

        if (pageMode == PageMode.GetInfo)
        {
            gotoPanel(PanelName.ChildSex);
        }
        else
        {
            gotoPanel(panelName);
        }

        // Start runs once per component, so this registration happens once per scene load, while
        // OnDisable removes it on every disable.
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERINFO_GET,userInfoReturn);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnDisable()
    {
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
    }

    public void SexSelected(GameObject go)
    {
        // Sex is stored as 1 for a name ending in "Boy" and as 0 for any other name.
        if (go.name.EndsWith("Boy"))
        {
            ParentUser.getInstance().Sex = 1;
        }
        else
        {
            ParentUser.getInstance().Sex = 0;
        }
        // In GetInfo the value stays on ParentUser until AgeSubSelected sends it along with both
        // ages.
        if (pageMode == PageMode.GetInfo)
        {
            gotoPanel(PanelName.ChildAge);
        }
        else
        {
            if (ParentAppConfig.bAlone)
            {
                ParentScenesManager.getInstance().gotoScene(oriScene);
            }
            else
            {
                // ModifyInfo sends only the sex field; the scene changes later, in userInfoReturn.
                DictionaryList<string, string> dict = new DictionaryList<string, string>();
                dict.Add("sex", ""+ParentUser.getInstance().Sex);
                NetTest.userInfoUpdate(dict);
            }
        }
    }

    public void AgeSelected(GameObject go)
    {
        print(go.name);
        // age1 is the trailing digit minus one, so "ButtonAge2" gives '2', which gives 1, and the
        // three buttons map to 0 to 2.
        ParentUser.getInstance().age1 = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        print("Age1:" + ParentUser.getInstance().age1);
        // The sub-panel is chosen by full name; any other name still sets age1 but leaves the
        // panel unchanged.
        if (go.name == "ButtonAge1")
        {
            gotoPanel(PanelName.ChildAgeSub1);
        }
        else if (go.name == "ButtonAge2")
        {
            gotoPanel(PanelName.ChildAgeSub2);
            print("222222222222222");
        }
        else if (go.name == "ButtonAge3")
        {
            gotoPanel(PanelName.ChildAgeSub3);
            print("33333333333333333333333");
        }

    }
    public void AgeSubSelected(GameObject go)
    {
        // This uses the same rule as age1, so "ButtonAge6" on the second sub-panel gives 5.
        ParentUser.getInstance().age2 = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        print("Age2:" + ParentUser.getInstance().age2);
        // In GetInfo this is the last step, so sex and both ages are sent together in one update.
        if (pageMode == PageMode.GetInfo)
        {
            DictionaryList<string, string> dict = new DictionaryList<string, string>();
            dict.Add("sex", "" + ParentUser.getInstance().Sex);
            dict.Add("agetype1", "" + ParentUser.getInstance().age1);
            dict.Add("agetype2", "" + ParentUser.getInstance().age2);
            NetTest.userInfoUpdate(dict);
        }
        else
        {
            // With bAlone set there is no server call; the values stay on ParentUser and the scene
            // returns at once.
            if (ParentAppConfig.bAlone)
            {
                ParentScenesManager.getInstance().gotoScene(oriScene);
            }
            else
            {
                DictionaryList<string, string> dict = new DictionaryList<string, string>();
                dict.Add("agetype1", ""+ ParentUser.getInstance().age1);
                dict.Add("agetype2", "" + ParentUser.getInstance().age2);
                NetTest.userInfoUpdate(dict);
            }
        }
    }

    /// <summary>
    /// Each panel is active only when it matches, so one call leaves at most one panel visible; the
    /// parameter hides the static panelName, and this method does not change that field.
    /// </summary>
    public void gotoPanel(PanelName panelName)
    {
        PanelChildSex.SetActive(panelName == PanelName.ChildSex);
        PanelChildAge.SetActive(panelName == PanelName.ChildAge);
        PanelChildAgeSub1.SetActive(panelName == PanelName.ChildAgeSub1);
        PanelChildAgeSub2.SetActive(panelName == PanelName.ChildAgeSub2);
        PanelChildAgeSub3.SetActive(panelName == PanelName.ChildAgeSub3);
        print("gotoPanel:" + panelName);
    }
    /// <summary>
    /// This runs on the reply to the updates above and ignores args: GetInfo goes on to the start
    /// test, and ModifyInfo goes back to oriScene.
    /// </summary>
    private void userInfoReturn(string strEvent, string args)
    {
        if (pageMode == PageMode.GetInfo)
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartTest);
        }
        else if (pageMode == PageMode.ModifyInfo)
        {
            ParentScenesManager.getInstance().gotoScene(oriScene);
        }
    }
}
