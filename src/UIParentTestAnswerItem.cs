/*
 * An answer row that shows its content on the label and keeps its ParentTestAnswer, so the click
 * handler can read the score.
 */
using UnityEngine;

public class UIParentTestAnswerItem : MonoBehaviour {

    public ParentTestAnswer answerData;
    public UILabel lblAnswer;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void setAnswerData(ParentTestAnswer data)
    {
        answerData = data;
        lblAnswer.text = answerData.content;
    }
}
