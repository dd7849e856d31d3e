/*
 * Plays a branching parent-child dialogue from the talk tree held by ParentTalkManager. The
 * choseNode coroutine handles one node at a time: it records the node's task ids, applies its
 * intimacy change and posts its lines one by one, with delays that grow with text length. A
 * non-leaf node then offers its children on the answer buttons, and a leaf shows the result button
 * after two seconds. Each non-root node appends its result text to resultStr, which Start clears
 * first. Clicking an answer starts choseNode again with the chosen child; talkOver turns the
 * collected task ids into cards, then either opens the result scene at once (bAlone) or sends the
 * talk result and waits for TALKRESULT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIParentTalk : MonoBehaviour {

    public UIScrollView svTalk;
    public GameObject childTalkItemPrefab;
    public GameObject parentTalkItemPrefab;

    public UIButton[] answerTalkBtnList;
    public UILabel[] answerTalkLblList;

    public GameObject confirmObj;
    public UILabel lblConfirm;

    public UIValueStar satisfactionValue;
    public UILabel lblTalkTitle;

    public GameObject bgBig;
    public GameObject bgSmall;

    public GameObject answerListGo;
    public GameObject btnResult;
    public GameObject waitAni;
    

    public UITexture txtSceneBg;

    // The task ids of the nodes passed, each once.
    List<int> taskIdList = new List<int>();


	void Start () {

        // This is cleared before the root node runs, because choseNode appends to it.
        ParentTalkManager.getInstance().resultStr = string.Empty;

        for (int i = 0; i < answerTalkBtnList.Length; i++)
        {
            UIButton btn = answerTalkBtnList[i];
            // All answer buttons share one handler, which reads the child index from the last
            // character of the button name.
            UIEventListener.Get(btn.gameObject).onClick = answerTalkBtnDown;
        }

        // StartCoroutine runs choseNode up to its first yield inside this call, before the title,
        // background and confirm button below are set.
        StartCoroutine(choseNode(ParentTalkManager.getInstance().talkTree.rootNode));

        lblTalkTitle.text = ParentTalkManager.getInstance().talkDes;

        // The background is loaded by name from the Resources folder talkbg.
        txtSceneBg.mainTexture = (Texture2D)Resources.Load("talkbg/" + ParentTalkManager.getInstance().talkBg, typeof(Texture2D));


        // The object is switched on briefly because GetComponentInChildren skips inactive objects
        // by default; it is hidden again once the handler is attached.
        confirmObj.SetActive(true);
        UIEventListener.Get(confirmObj.GetComponentInChildren<UIButton>().gameObject).onClick = confirmDown;
        confirmObj.SetActive(false);

        refreshSatisfationValue();

        btnResult.SetActive(false);
        waitAni.SetActive(false);


        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.TALKRESULT, talkResultReturn);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.TALKRESULT, talkResultReturn);
    }

    IEnumerator choseNode(ParentTreeNode node)
    {
        // The colliders are turned off so no answer can be clicked while the node's lines play;
        // this fixed loop needs at least three labels.
        for (int i = 0; i < 3; i++)
        {
            answerTalkLblList[i].gameObject.GetComponentInParent<BoxCollider>().enabled = false;
            answerTalkLblList[i].text = string.Empty;
        }
        answerListGo.SetActive(false);

        Vector4 range = svTalk.GetComponent<UIPanel>().baseClipRegion;
        // The clip region is tall (centre -60, height 1500) while the answers are hidden; it
        // becomes 190/1000 when answers show and -2/1378 for the result button.
        svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range.x, -60, range.z, 1500);
        svTalk.ResetPosition();


        // Setting the current node makes currentNodeChildList below refer to this node's children.
        ParentTalkManager.getInstance().talkTree.setCurrentNode(node.nodeId);
        foreach (int taskId in node.taskIdList)
        {
            // Ids are kept once each, in the order they are first seen across the whole talk.
            if (!taskIdList.Contains(taskId)) taskIdList.Add(taskId);
        }

        // The intimacy change is applied on entering the node, so the stars update before any line
        // plays.
        int changeValue = ParentTalkManager.getInstance().getIntimacyChangeValue(node.value);
        ParentTalkManager.getInstance().changeIntimacyValue(changeValue);
        refreshSatisfationValue();

        foreach (string talkStr in node.answerTalkList)
        {
            if (talkStr.Length > 0)
            {
                // A line is "speaker:text" or "speaker:expression:text", so "f:3:Hello" gives type
                // 1, expression 3 and content "Hello"; any text after a third colon is dropped.
                string[] strdata = talkStr.Split(':');

                int itemType = 0;
                int itemExpression = 0;
                string itemContent = string.Empty;
                if (strdata.Length == 2)
                {
                    itemType = getTalkItemTypeBy(strdata[0]);
                    itemExpression = 0;
                    itemContent = strdata[1];
                }
                else
                {
                    itemType = getTalkItemTypeBy(strdata[0]);
                    itemExpression = int.Parse(strdata[1]);
                    itemContent = strdata[2];
                }

                addTalkItem(itemContent, itemType, itemExpression);
                // The pause grows with length: a 10-character line waits 1.9 seconds before the
                // next line.
                yield return new WaitForSeconds(itemContent.Length * 0.19f);
            }
        }

        if (!node.isLeaf)
        {
            if (node.questionContent.Length > 0)
            {
                // The question is posted as a type 0 line, using the node's answerExpressionID.
                addTalkItem(node.questionContent, 0, node.answerExpressionID);
            }
            yield return new WaitForSeconds(1.5f);
            answerListGo.SetActive(true);
            Vector4 range1 = svTalk.GetComponent<UIPanel>().baseClipRegion;
            svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range1.x, 190, range1.z, 1000);
            svTalk.ResetPosition();

            // Children fill the labels from index 0 and get their colliders back; labels past the
            // child count stay empty and unclickable, as set at the top.
            for (int i = 0; i < ParentTalkManager.getInstance().talkTree.currentNodeChildList.Count; i++)
            {
                answerTalkLblList[i].gameObject.GetComponentInParent<BoxCollider>().enabled = true;
                answerTalkLblList[i].text = ParentTalkManager.getInstance().talkTree.currentNodeChildList[i].answerBtnContent;
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                answerTalkLblList[i].text = string.Empty;
            }
        }

        // The root adds no result; each later node adds one bullet line, looked up in
        // talkResultList by its resultID.
        if (!node.isRoot)
        {
            print("node.resultID" + node.resultID);
            ParentTalkManager.getInstance().resultStr += "‧" + ParentTalkManager.getInstance().talkResultList.getValue(node.resultID) + "\r\n";
        }

        if (node.isLeaf)
        {
            // Invoke finds the method by its name string, so renaming showResultButton would stop
            // this call from working.
            Invoke("showResultButton", 2);
        }
    }

    /// <summary>
    /// "c" maps to 0, "f" to 1 and "m" to 2; any other string falls back to 0.
    /// </summary>
    public int getTalkItemTypeBy(string s)
    {
        int result = 0;
        if (s == "c")
        {
            result = 0;
        }
        if (s == "f")
        {
            result = 1;
        }
        if (s == "m")
        {
            result = 2;
        }
        return result;
    }

    public void refreshSatisfationValue()
    {
        satisfactionValue.setCurrentNum(ParentTalkManager.getInstance().IntimacyValue);
    }

    public void addTalkItem(string _content, int _type, int _expressionID)
    {
        // The wait animation is hidden while a line is added and shown again half a second later;
        // showResultButton hides it again.
        waitAni.SetActive(false);

        ParentTalkItem item = new ParentTalkItem();
        item.talkType = _type;
        item.content = _content;
        item.expressionID = _expressionID;

        ParentTalkManager.getInstance().addTalkItem(item);

        // Type 0 uses the child prefab, and types 1 and 2 both use the parent prefab.
        UITalkItem talkItem = NGUITools.AddChild(svTalk.gameObject, item.talkType == 0 ? childTalkItemPrefab : parentTalkItemPrefab).GetComponent<UITalkItem>();
        talkItem.talkData = item;
        Vector3 localPos = talkItem.transform.localPosition;
        // The item is stored on the manager first, and the new total count sets its height: the
        // third item sits at y=-600.
        talkItem.transform.localPosition = new Vector3(localPos.x, -200 * ParentTalkManager.getInstance().talkItemList.Count, localPos.z);
        svTalk.ResetPosition();

        Invoke("showWaitAni", 0.5f);
    }
    public void showWaitAni()
    {
        waitAni.SetActive(true);
    }

    public void answerTalkBtnDown(GameObject go)
    {
        print(go.gameObject.name);
        // A name ending in "1" picks the second child of the current node.
        int index = int.Parse(go.gameObject.name.Substring(go.gameObject.name.Length - 1));

        // By the time answers can be clicked, the previous choseNode has passed its last yield, so
        // only one coroutine drives the talk.
        ParentTreeNode nextNode = ParentTalkManager.getInstance().talkTree.currentNodeChildList[index];
        if (nextNode.isLeaf)
        {
            print("当前已经是叶子节点拉！！！");
            StartCoroutine(choseNode(ParentTalkManager.getInstance().talkTree.currentNodeChildList[index]));
        }
        else
        {
            StartCoroutine(choseNode(ParentTalkManager.getInstance().talkTree.currentNodeChildList[index]));
        }
    }

    public void showResultButton()
    {
        Vector4 range1 = svTalk.GetComponent<UIPanel>().baseClipRegion;
        svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range1.x, -2, range1.z, 1378);
        svTalk.ResetPosition();
        btnResult.SetActive(true);
        waitAni.SetActive(false);
    }

    public void talkOver()
    {
        ParentTreeNode currentNode = ParentTalkManager.getInstance().talkTree.currentNode;
        // Cards are created from every task id collected during this talk, before the result scene
        // or the server call.
        ParentTaskCardManager.getInstance().addNewCardList(taskIdList);
        if (ParentAppConfig.bAlone)
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResult);
        }
        else
        {
            // On the server path the scene changes only when TALKRESULT arrives in
            // talkResultReturn.
            NetTest.talkResult(ParentTalkManager.getInstance().talkID, ParentTalkManager.getInstance().IntimacyValue);
        }
    }

    public void confirmDown(GameObject go)
    {
        print("confirmDown+++++++++++");
        confirmObj.SetActive(false);
    }

    IEnumerator wait(float time)
    {
        yield return new WaitForSeconds(time);
        print("...");
    }

    public void resultDown()
    {
        talkOver();
    }


    private void talkResultReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResult);
    }

}
