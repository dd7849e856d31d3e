/*
 * Shows one task row in the user center list. UIParentUserCenter sets TaskCard right after
 * creating the row, and Start then fills the labels, so TaskCard must be set before the row's
 * first frame.
 */
using UnityEngine;

public class UITaskItem : MonoBehaviour
{
    public UILabel lblTaskName;
    public UILabel lblLastDays;
    public UILabel lblScore;
    public UIValueStar starDifficultValue;
    private ParentTaskCard taskCard;

    public ParentTaskCard TaskCard
    {
        get
        {
            return taskCard;
        }
        set
        {
            taskCard = value;
        }
    }

    void Start()
    {

        refreshUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void refreshUI()
    {
        lblTaskName.text = taskCard.taskData.title;
        lblLastDays.text = "" + taskCard.completeDays;
        lblScore.text = "" + taskCard.taskData.score;
        // Difficulty is rounded half away from zero: 2.5 shows 3 stars and 2.4 shows 2.
        starDifficultValue.setCurrentNum((int)System.Math.Round(taskCard.taskData.difficultyValue, System.MidpointRounding.AwayFromZero));
    }
}
