/*
 * Runs the user center screen. It shows the user's stats, an avatar picker and a list of task
 * cards from either the to-do or the finished ID list, chosen by the selected tab. Start requests
 * user info and tasks, then draws from the data already held. It redraws when USERINFO_GET or
 * TASK_GET arrives, on each tab click, and after a completion is confirmed. Each redraw destroys
 * the old task rows and builds new ones. Clicking a row stores its card as currentTaskCard and
 * opens the task-card scene.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIParentUserCenter : MonoBehaviour
{
    public UILabel lblUserName;
    public UIValueStar starSatisfaction;
    public UILabel lblAllScore;
    public UILabel lblInsistValue;

    public GameObject taskItemContainer;
    public GameObject taskItemPrefab;

    public UIPanel taskConfirmPanel;

    public UILabel lblLevel;

    public GameObject userProfilePanelGo;
    public GameObject userProfileGo;

    public TabManager tabManager;


    // Use this for initialization
    void Awake()
    {

        // Awake runs before Start, so tab clicks reach OnTabClick from the first frame.
        tabManager.callback = OnTabClick;
    }

    void Start()
    {
        print("UIParentUserCenter");
        NetTest.userInfoGet();
        NetTest.taskGet();
        // Until the requested replies raise their events, this draw uses whatever ParentUser and
        // ParentTaskCardManager already hold.
        refreshUI();
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.TASK_GET, userTaskReturn);
    }

    public void refreshUI()
    {
        lblUserName.text = ParentUser.getInstance().nickName;

        starSatisfaction.setCurrentNum(ParentUser.getInstance().satisfactionValue);
        lblAllScore.text = "" + ParentUser.getInstance().score;
        lblInsistValue.text = "" + ParentUser.getInstance().insistValue;

        lblLevel.text = "" + ParentUser.getInstance().level;

        UIEventListener.Get(userProfileGo).onClick = UserProfileDown;

        // The loop starts at 1, so only children userProfile1 through userProfile(N-1) are wired.
        // Entry 0 of ParentProfileName gets no button.
        for (int i = 1; i < ParentHallData.ParentProfileName.Length; i++)
        {
            GameObject goProfile = userProfilePanelGo.transform.Find("userProfile" + i).gameObject;
            UIEventListener.Get(goProfile).onClick = OnUserProfileChange;
        }
        userProfilePanelGo.SetActive(false);
        userProfileGo.GetComponent<UISprite>().spriteName = ParentUser.getInstance().ProfileStr;

        UITaskItem[] taskItemArray = taskItemContainer.GetComponentsInChildren<UITaskItem>();
        foreach (UITaskItem taskItem in taskItemArray)
        {
            Destroy(taskItem.gameObject);
        }

        List<int> taskCardIDList = null;
        // Tab 0 shows the to-do list; any other index shows the finished list.
        if (tabManager.selectedIndex == 0)
        {
            taskCardIDList = ParentTaskCardManager.getInstance().taskCardIDList_todo;
        }
        else
        {
            taskCardIDList = ParentTaskCardManager.getInstance().taskCardIDList_finish;
        }

        for (int i = 0; i < taskCardIDList.Count; ++i)
        {
            int taskCardId = taskCardIDList[i];
            // Each ID is looked up in taskCardList, so every listed ID needs an entry there.
            ParentTaskCard tmpTaskCard = ParentTaskCardManager.getInstance().taskCardList.getValue(taskCardId);
            UITaskItem item = NGUITools.AddChild(taskItemContainer, taskItemPrefab).GetComponent<UITaskItem>();
            item.TaskCard = tmpTaskCard;
            UIEventListener.Get(item.gameObject).onClick = OnTaskClick;

            Vector3 localPos = item.transform.localPosition;
            // Rows stack downward from y = 246 with 17 units of gap. With a row height of 100,
            // rows sit at 246, 129, 12 and so on.
            item.transform.localPosition = new Vector3(localPos.x, 246f - (item.GetComponent<UISprite>().height + 17) * i, localPos.z);
        }
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.TASK_GET, userTaskReturn);

    }

    private void OnTaskClick(GameObject go)
    {
        print("item click!");
        ParentTaskCardManager.getInstance().currentTaskCard = go.GetComponent<UITaskItem>().TaskCard;
        print(ParentTaskCardManager.getInstance().currentTaskCard.taskData.title);
        // showMode is a static read by the task-card scene, so it is set before the scene switch.
        UIParentTaskCard.showMode = 0;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
    }

    /// <summary>
    /// Opens the task-card scene in mode 0 without changing currentTaskCard. It relies on whatever
    /// card was already stored.
    /// </summary>
    public void OnConfirmTips()
    {
        taskConfirmPanel.gameObject.SetActive(false);
        UIParentTaskCard.showMode = 0;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
    }

    /// <summary>
    /// Needs currentTaskCard set beforehand; the card is dropped from taskCardList and from the
    /// to-do and finished ID lists.
    /// </summary>
    public void OnConfirmComplete()
    {
        taskConfirmPanel.gameObject.SetActive(false);
        // The ID is read before currentTaskCard is cleared on the next lines.
        int tmpId = ParentTaskCardManager.getInstance().currentTaskCard.ID;
        print("OnConfirmComplete  id:" + tmpId);
        ParentTaskCardManager.getInstance().currentTaskCard = null;
        ParentTaskCardManager.getInstance().taskCardList.Remove(tmpId);
        ParentTaskCardManager.getInstance().taskCardIDList_todo.Remove(tmpId);
        ParentTaskCardManager.getInstance().taskCardIDList_finish.Remove(tmpId);
        refreshUI();
    }

    public void UserProfileDown(GameObject go)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserInfo);
    }

    public void OnUserProfileChange(GameObject go)
    {
        // The index is the last character of the child's name, so "userProfile3" gives 3. Only
        // single-digit suffixes parse as intended.
        int index = int.Parse(go.name.Substring(go.name.Length - 1));
        // Only the displayed sprite and the button's normal sprite change here; the panel then
        // closes.
        userProfileGo.GetComponent<UISprite>().spriteName = ParentHallData.ParentProfileName[index];
        userProfileGo.GetComponent<UIButton>().normalSprite = ParentHallData.ParentProfileName[index];

        userProfilePanelGo.SetActive(false);
    }

    public void OnTabClick(int tabIndex)
    {
        print("OnTabClick:" + tabIndex);
        refreshUI();
    }


    /// <summary>
    /// The event arguments are ignored; any reply just redraws from the shared data.
    /// </summary>
    private void userInfoReturn(string strEvent, string args)
    {
        refreshUI();
    }


    private void userTaskReturn(string strEvent, string args)
    {
        refreshUI();
    }

}
