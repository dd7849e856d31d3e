/*
 * Shows the start questionnaire page by page from the ParentAppStartTest singleton and submits it
 * at the end. Start opens page 0, requests NetTest.getClassifyList and listens for USERINFO_GET.
 * Each page change picks the first, middle or last control set from the page type and rebuilds
 * that page's question items. SubmitDown stores the computed result, sets guide to 1 and sends it,
 * and the USERINFO_GET reply then opens the problems scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentStartTest : MonoBehaviour {

    public GameObject pageGo;
    public GameObject TestItemPrefab;

    public GameObject firstGo;
    public GameObject lastGo;
    public GameObject commonGo;

    public UILabel lblPage;

    /// <summary>
    /// This is zero-based; NextPageDown and PrePageDown change it by one, with no range check in
    /// this class.
    /// </summary>
    public int pageIndex;
	void Start () {
        pageGo.SetActive(true);

        pageIndex = 0;
        gotoPage();
        NetTest.getClassifyList();
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnDisable()
    {
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.USERINFO_GET, userInfoReturn);
    }

    private void initPage()
    {
        GameObject QuestionContainer=pageGo.transform.FindChild("QuestionContainer").gameObject;
        List<ParentAppStartTestItem> itemList=ParentAppStartTest.getInstance().getItemListInPage(pageIndex);
        // Old items are removed with DestroyImmediate, so they are gone before the new children
        // are added under the same container.
        UIStartTestItem[] itemArr = QuestionContainer.GetComponentsInChildren<UIStartTestItem>();
        foreach (UIStartTestItem item in itemArr)
        {
            DestroyImmediate(item.gameObject);
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            UIStartTestItem item = NGUITools.AddChild(QuestionContainer, TestItemPrefab).GetComponent<UIStartTestItem>();
            item.ItemID = itemList[i].itemID;
            item.BSelected = itemList[i].bSelected;
            
            Vector3 localPos = item.transform.localPosition;
            // Rows start at y=357 and step down 204 units each: item 0 is at 357, item 1 at 153
            // and item 2 at -51.
            item.transform.localPosition=new Vector3(localPos.x,357-204*i,localPos.z);
        }

        // The label is 1-based, so pageIndex 0 with 5 pages shows "1/5".
        lblPage.text = (pageIndex + 1) + "/" + ParentAppStartTest.getInstance().pageCount;
    }
    public void NextPageDown()
    {
        pageIndex++;
        gotoPage();
    }
    public void PrePageDown()
    {
        pageIndex--;
        gotoPage();
    }
    public void SubmitDown()
    {
        // The result is kept on the singleton as testResult before the guide flag is sent.
        int result = ParentAppStartTest.getInstance().getTestResult();
        ParentAppStartTest.getInstance().testResult = result;
        print("结果是:" + ParentAppStartTest.getInstance().testResult + "_" + ParentHallData.getInstance().ProblemList.getValue(result));

        DictionaryList<string, string> dict = new DictionaryList<string, string>();
        ParentUser.getInstance().guide = 1;
        dict.Add("guide", "" + ParentUser.getInstance().guide);
        NetTest.userInfoUpdate(dict);
    }

    public  void gotoPage()
    {
        // Page types 0, 1 and 2 select the first, common and last controls; any other type hides
        // all three.
        firstGo.SetActive(ParentAppStartTest.getInstance().getPageType(pageIndex) == 0);
        commonGo.SetActive(ParentAppStartTest.getInstance().getPageType(pageIndex) == 1);
        lastGo.SetActive(ParentAppStartTest.getInstance().getPageType(pageIndex) == 2);
        initPage();
    }
    private void userInfoReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Problems);
    }
}
