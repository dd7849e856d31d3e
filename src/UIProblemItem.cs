/*
 * Represents one tile in the problem list, holding its position, ID and name. setProblem uses the
 * name as the sprite name for both the sprite and the button's normal state. UIProblemList calls
 * setProblem right after creating the tile, before Start has run, so uiSprite and uiButton must
 * already be set on the prefab.
 */
using UnityEngine;

public class UIProblemItem : MonoBehaviour
{
    public int ProblemIndex = 0;
    public int ProblemID;
    public string ProblemName;
    public string ProblemSpriteName;
    public UISprite uiSprite;
    public UIButton uiButton;
    
    // Use this for initialization
    void Start ()
    {
        uiSprite = this.gameObject.GetComponent<UISprite>();
        uiButton = this.gameObject.GetComponent<UIButton>();
    }
    
    // Update is called once per frame
    void Update ()
    {
    
    }

    public void setProblem(int index, int id, string problemName)
    {
        ProblemIndex = index;
        ProblemID = id;
        ProblemName = problemName;
        ProblemSpriteName = problemName;
        uiSprite.spriteName = ProblemSpriteName;
        uiButton.normalSprite = ProblemSpriteName;
    }
}
