/*
 * Shows one task card and handles its finish button in three modes. freshUI takes the current
 * card, for mode 0 or any value other than 1, or the newly received card at showCardIndex for mode
 * 1, and fills in the title, image, description, star ratings and day counts. In mode 0, finishing
 * sends NetTest.taskFinish and waits for TASK_FINISH before returning to the user center. Mode 1
 * steps through the received cards and leaves after the last, and other modes advance the day
 * progress while one is running. showMode and showCardIndex are static, so they keep their values
 * between scene loads.
 */
using UnityEngine;

public class UIParentTaskCard : MonoBehaviour {

    public UILabel lblTitle;
    public UISprite sptIcon;

    public UITexture textureIcon;

    public UILabel lblDes;


    public UIValueStar starDifficulty;
    public UIValueStar starIntimacy;

    public UILabel lblLastDays;
    public UILabel lblCompleteDays;

    public UISprite sptFinishIcon;

    public UIButton btnFinish;
    public UIButton btnBack;

    public static int showMode = 0;//0:查看当前任务卡   1:查看领取的第index张任务卡
    public static int showCardIndex = 0;


	void Start () {

        UIEventListener.Get(btnFinish.gameObject).onClick = OnOverClick;
        UIEventListener.Get(btnBack.gameObject).onClick = OnBackClick;

        freshUI();

        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.TASK_FINISH, taskFinishReturn);
	}
	
	// Update is called once per frame
	void Update () {

	}
    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.TASK_FINISH, taskFinishReturn);
    }

    public void freshUI()
    {
        // Whichever source is chosen must hold a card, because its fields are read right away.
        ParentTaskCard card = null;
        if (showMode == 0)
        {
            card = ParentTaskCardManager.getInstance().currentTaskCard;
        }
        else if (showMode == 1)
        {
            card = ParentTaskCardManager.getInstance().newReceiveList.getValueByIndex(showCardIndex);
        }
        else
        {
            card = ParentTaskCardManager.getInstance().currentTaskCard;
        }

        lblTitle.text = card.taskData.title;
        // An empty picName falls back to the generic task card image from Resources/taskcard.
        string picName = card.taskData.picName.Length > 0 ? card.taskData.picName : "任务卡_通用";
        print("picName:" + picName);
        textureIcon.mainTexture = (Texture2D)Resources.Load("taskcard/" + picName, typeof(Texture2D));
        lblDes.text = card.taskData.des_1;


        // Ratings round halves away from zero, so 2.5 shows 3 stars, where the default banker's
        // rounding would give 2.
        starDifficulty.setCurrentNum((int)System.Math.Round(card.taskData.difficultyValue, System.MidpointRounding.AwayFromZero));
        starIntimacy.setCurrentNum((int)System.Math.Round(card.taskData.intimacyValue, System.MidpointRounding.AwayFromZero));

        lblLastDays.text = "" + card.insistDays;
        lblCompleteDays.text = "" + card.completeDays;

        // The completed state comes from the card shown.
        if (card.isCompleteToday)
        {
            // A card already completed today shows the finished icon and the back button in place
            // of the finish button.
            sptFinishIcon.gameObject.SetActive(true);
            btnBack.gameObject.SetActive(true);
            btnFinish.gameObject.SetActive(false);
        }
        else
        {
            sptFinishIcon.gameObject.SetActive(false);
            btnBack.gameObject.SetActive(false);
            btnFinish.gameObject.SetActive(true);
        }
    }

    private void OnOverClick(GameObject go)
    {
        if (showMode == 0)
        {
            // The current card is cleared right after sending, and the scene change waits for
            // TASK_FINISH.
            NetTest.taskFinish(ParentTaskCardManager.getInstance().currentTaskCard.ID);
            ParentTaskCardManager.getInstance().currentTaskCard = null;
        }
        else if (showMode == 1)
        { 
            //是否还有下一张任务卡
            if (showCardIndex < ParentTaskCardManager.getInstance().newReceiveList.Length()-1)
            {
                // With 3 received cards, indexes 0 and 1 step forward and redraw, while index 2
                // clears the current card and leaves.
                showCardIndex++;
                freshUI();
            }
            else
            {
                ParentTaskCardManager.getInstance().currentTaskCard = null;
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserCenter);
            }
        }
        else
        {
            // Outside modes 0 and 1 a click does nothing unless a day progress is running.
            if (ParentDayProgressManager.getInstance().isInDayProgress)
            {
                ParentTaskCardManager.getInstance().currentTaskCard = null;

                ParentDayProgressManager.getInstance().nextProgress();
            }
        }
    }
    private void OnBackClick(GameObject go)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserCenter);
    }



    private void taskFinishReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserCenter);
    }
}
