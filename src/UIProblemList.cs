/*
 * Runs the problem category screen. Start keeps the screen awake, registers the PROBLEMLIST
 * handler, draws from ParentHallData and requests the category list. Each reply redraws the
 * screen. refreshList rebuilds the tiles and starts the flowing text. It also scrolls toward the
 * category whose key equals ParentAppStartTest.testResult. While testResult is above 0, an overlay
 * marks that category; OnIntroNext sets it to 0 so later redraws hide the overlay. Clicking a tile
 * stores its problem ID and opens the test intro scene.
 */
using UnityEngine;

public class UIProblemList : MonoBehaviour
{
    public GameObject DragPanel;
    /// <summary>
    /// Width plus space gives 317, the step used both for scrolling and for placing the intro
    /// overlay.
    /// </summary>
    public static float PROBLEM_ITEM_WIDTH = 304;
    public static float PROBLEM_ITEM_SPACE = 13;
    public static int LIST_SIZE = 5;

    public GameObject ProblemItemPrefab;
    
    
    public UIFlowText flowText;
    
    public GameObject IntroPanel;
    public UISprite spriteIntroPanelBg;
    public GameObject IntroConfirmDown;
    public GameObject IntroConfirmUp;
    private GameObject IntroConfirmGo;
    private UISprite spriteIntroProblem;
    
    // Use this for initialization
    void Start ()
    {
        
        // Keeps the screen from dimming; nothing in this class restores the timeout.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.PROBLEMLIST, problemListDataReturn);
        
        refreshUI();
        
        // The handler is registered before this request, so the reply's PROBLEMLIST event redraws
        // the list.
        NetTest.getClassifyList();
    }
    
    /// <summary>
    /// Runs on every "1" event; refreshList replaces the items each time.
    /// </summary>
    private void refreshUI()
    {
        refreshList();
        
        Debug.Log("UIProblem testResult:" + ParentAppStartTest.getInstance().testResult);
        if (ParentAppStartTest.getInstance().testResult > 0)
        {
            IntroPanel.SetActive(true);
            initIntroUI();
        }
        else
        {
            IntroPanel.SetActive(false);
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
    
    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.PROBLEMLIST, problemListDataReturn);
    }
    
    
    private void refreshList()
    {
        print("refreshList..");
        int len = ParentHallData.getInstance().ProblemList.Length();
        foreach (UIProblemItem oldItem in DragPanel.GetComponentsInChildren<UIProblemItem>())
        {
            Destroy(oldItem.gameObject);
        }
        for (int i = 0; i < ParentHallData.getInstance().ProblemList.Length(); ++i)
        {
            UIProblemItem item = NGUITools.AddChild(DragPanel, ProblemItemPrefab).GetComponent<UIProblemItem>();
            int problemId = ParentHallData.getInstance().ProblemList.keyList[i];
            string problemName = ParentHallData.getInstance().ProblemList.getValueByIndex(i);
            item.setProblem(i, problemId, problemName);
            UIEventListener.Get(item.gameObject).onClick = OnProblemClick;
            
            Vector3 localPos = item.transform.localPosition;
            // Tiles stack downward from y = 650 with a 13-unit gap. With a tile height of 304,
            // tiles sit at 650, 333, 16 and so on.
            item.transform.localPosition = new Vector3(localPos.x, 650f - (item.uiSprite.height + PROBLEM_ITEM_SPACE) * i, localPos.z);
        }
        
        flowText.show(ParentHallData.getInstance().FamousWordList);

        // Scrolls from the top only when the tested category sits past the first five; at index 7
        // it moves by (7-5)*317 = 634.
        if (ParentHallData.getInstance().ProblemList.keyList.IndexOf(ParentAppStartTest.getInstance().testResult) > LIST_SIZE - 1)
        {
            float mv = (ParentHallData.getInstance().ProblemList.keyList.IndexOf(ParentAppStartTest.getInstance().testResult) - LIST_SIZE) * 
            (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
            
            // Resetting first makes the move start from the top each time, not add to an earlier
            // scroll.
            DragPanel.GetComponent<UIScrollView>().ResetPosition();
            DragPanel.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, mv, 0));
        }
        
    }


    private void OnProblemClick (GameObject go)
    {
        // The ID comes from the clicked tile's UIProblemItem, set in setProblem.
        int problemId = go.GetComponent<UIProblemItem>().ProblemID;
        
        print("选中的问题分类ID是：" + problemId);
        
        ParentTestManager.getInstance().setProblemID(problemId);
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
    }
    
    private void initIntroUI()
    {
        // With an empty list, the overlay is left in place but not positioned.
        if (ParentHallData.getInstance().ProblemList.Length() <= 0)
        {
            return;
        }
        
        // index is the 1-based position of the tested category. A key that is not found gives
        // IndexOf -1, so index is 0.
        int index = ParentHallData.getInstance().ProblemList.keyList.IndexOf(ParentAppStartTest.getInstance().testResult) + 1;
        // The mask sprite number is capped at 5: index 7 selects mask 5.
        spriteIntroPanelBg.spriteName = "蒙版-" + (index > 5 ? 5 : index);
        
        // Positions 4 and up use the down-facing confirm box; 1 to 3 use the up-facing one.
        if (index > 3)
        {
            IntroConfirmDown.SetActive(true);
            IntroConfirmUp.SetActive(false);
            IntroConfirmGo = IntroConfirmDown;
        }
        else
        {
            IntroConfirmDown.SetActive(false);
            IntroConfirmUp.SetActive(true);
            IntroConfirmGo = IntroConfirmUp;
        }
        
        spriteIntroProblem = IntroConfirmGo.transform.FindChild("SpriteDes/SpriteProblem").GetComponent<UISprite>();
        spriteIntroProblem.spriteName = (ParentHallData.getInstance().ProblemList.getValue(ParentAppStartTest.getInstance().testResult));
        
        float posY;
        // Examples: index 1 gives 250, 2 gives -67, 3 gives -384, 4 gives 38, and 5 gives -279.
        // Any index above 5 uses the same -279 as index 5.
        if (index <= 3)
        {
            posY = 250 - (index - 1) * (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
        }
        else if (index <= 5)
        {
            posY = 38 - (index - 4) * (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
        }
        else
        {
            posY = 38 - (1) * (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
        }
        
        Vector3 localPos = IntroConfirmGo.gameObject.transform.localPosition;
        IntroConfirmGo.gameObject.transform.localPosition = new Vector3(localPos.x, posY, localPos.z);
        
    }
    
    
    public void OnIntroNext()
    {
        // With testResult at 0, the check in refreshUI keeps the overlay hidden on later redraws.
        ParentAppStartTest.getInstance().testResult = 0;
        IntroPanel.SetActive(false);
    }
    
    private void problemListDataReturn(string strEvent, string args)
    {
        refreshUI();
    }
}
