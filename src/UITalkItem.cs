/*
 * Renders one talk line: the avatar sprite comes from the speaker type and expression, and the
 * label shows the content. talkType 0 uses the boy prefix when ParentUser.Sex is 1 and the girl
 * prefix otherwise; 1 uses father and 2 uses mother. Any other type leaves the sprite unchanged.
 * The expression names come from a map that is built once per item, on first use.
 */
using UnityEngine;

public class UITalkItem : MonoBehaviour
{
    public UISprite sptExpression;
    public UILabel lblContent;

    private ParentTalkItem _talkData;
    public DictionaryList<int, string> ExpressIDStrDic;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public ParentTalkItem talkData
    {
        set
        {
            _talkData = value;
            if (_talkData.talkType == 0)
            {
                sptExpression.spriteName = (ParentUser.getInstance().Sex == 1 ? "boy-" : "girl-") + getExpressionStr(_talkData.expressionID);
            }
            else if (_talkData.talkType == 1)
            {
                sptExpression.spriteName = "father-" + getExpressionStr(_talkData.expressionID);
            }
            else if (_talkData.talkType == 2)
            {
                sptExpression.spriteName = "mother-" + getExpressionStr(_talkData.expressionID);
            }

            lblContent.text = _talkData.content;

        }
    }

    public string getExpressionStr(int _expressionID)
    {
        if (ExpressIDStrDic == null)
        {
            ExpressIDStrDic = new DictionaryList<int, string>();
            foreach (string ue in ParentHallData.UserExpression)
            {
                // Each entry is split on ':', with part 1 parsed as the integer key and part 0 as
                // the name; for example, "smile:3" maps 3 to "smile".
                string[] datastr = ue.Split(':');
                ExpressIDStrDic.Add(int.Parse(datastr[1]), datastr[0]);
            }
        }

        return ExpressIDStrDic.getValue(_expressionID);
    }
}
