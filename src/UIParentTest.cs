/*
 * Runs the multiple-choice test held by ParentTestManager. refreshUI shows progress and the
 * current question and rebuilds one answer item per answer. Clicking an answer stores its score,
 * calls nextHandle, redraws the question and shows a random line about how many others chose the
 * same. The TESTRESULT event opens the result scene.
 */
using UnityEngine;

public class UIParentTest : MonoBehaviour {

    public GameObject AnswerContainer;
    public GameObject AnswerItemPrefab;

    public UILabel lblProcess;
    public UILabel lblProcessAll;
    public UISlider siliderProcess;
    public UILabel lblContent;


    public UILabel lblSameNum;
    public UILabel lblSameWho;

	void Start () {
        refreshUI();
        clearSame();
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.TESTRESULT, testResultReturn);
	}
    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.TESTRESULT, testResultReturn);
    }
    private void refreshUI()
    {
        lblProcess.text = "问题-" + (ParentTestManager.getInstance().processIndex + 1);
        // The slider shows the fraction already answered: at index 2 of 10 questions it reads 0.2,
        // while the label reads "3/10".
        siliderProcess.value = ((float)ParentTestManager.getInstance().processIndex / ParentTestManager.getInstance().questionList.Count);
        lblProcessAll.text = (ParentTestManager.getInstance().processIndex + 1) + "/" + ParentTestManager.getInstance().questionList.Count;
        lblContent.text = ParentTestManager.getInstance().currentQuestion.content;
        UIParentTestAnswerItem[] itemArr = AnswerContainer.transform.GetComponentsInChildren<UIParentTestAnswerItem>();
        foreach (UIParentTestAnswerItem item in itemArr)
        {
            // Old items are destroyed immediately, so they are gone before the new ones are added
            // in the same frame.
            DestroyImmediate(item.gameObject);
        }

        int itemCount=ParentTestManager.getInstance().currentQuestion.answerlist.Count;
        for (int i = 0; i < itemCount; i++)
        {
            ParentTestAnswer data = ParentTestManager.getInstance().currentQuestion.answerlist[i];
            UIParentTestAnswerItem item = NGUITools.AddChild(AnswerContainer, AnswerItemPrefab).GetComponent<UIParentTestAnswerItem>();
            item.setAnswerData(data);
            UIEventListener.Get(item.gameObject).onClick = OnAnswerClick;

            Vector3 pos = item.transform.localPosition;
            // Items are centred on y=0 with spacing 118+(6-n)*12, so 4 answers get spacing 142 and
            // positions 213, 71, -71 and -213.
            item.transform.localPosition = new Vector3(pos.x, ((itemCount - 1f) / 2f - i) * (118 + (6 - itemCount) * 12), pos.z);
        }

    }


	// Update is called once per frame
    void Update()
    {

    }
	private void OnAnswerClick(GameObject go) {
        print("item click!");

        UIParentTestAnswerItem item=go.GetComponent<UIParentTestAnswerItem>();

        // The score is written to the current question before nextHandle is called; refreshUI then
        // shows whatever currentQuestion holds.
        ParentTestManager.getInstance().currentQuestion.resultScore = item.answerData.score;
        ParentTestManager.getInstance().nextHandle();
        refreshUI();

        refreshSame();
	}

    private void refreshSame()
    {
        // The float Random.Range gives 30 to 90, and truncating it shows a whole percentage from
        // 30 to 90.
        lblSameNum.text = "全球" + (int)Random.Range(30f, 90f) + "%的人选择和你一样";
        int num = ParentHallData.FamousPersonNames.Length;
        // The integer Random.Range excludes its upper bound, so the index always falls between 0
        // and num-1.
        lblSameWho.text = ParentHallData.FamousPersonNames[Random.Range(0, num)] + "选择和你一样";

        // Each tween is reset before it plays, so every answer replays the fade from its start.
        lblSameNum.GetComponent<TweenAlpha>().ResetToBeginning();
        lblSameNum.GetComponent<TweenAlpha>().Play();
        lblSameWho.GetComponent<TweenAlpha>().ResetToBeginning();
        lblSameWho.GetComponent<TweenAlpha>().Play();
    }
    private void clearSame()
    {
        lblSameNum.text = string.Empty;
        lblSameWho.text = string.Empty;
    }

    private void testResultReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestResult);
    }

}
