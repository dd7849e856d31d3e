/*
 * Provides one toggleable answer tile. Setting ItemID picks the content sprite for that ID and
 * resizes it pixel-perfect. Each click flips BSelected, which redraws the background, and copies
 * the state into the matching entry of ParentAppStartTest.itemList. ItemID must be set, and
 * present in itemList, before the first click.
 */
using UnityEngine;

public class UIStartTestItem : MonoBehaviour
{

    private int itemID;
    private bool bSelected = false;
    public UISprite spriteContent;

    // Use this for initialization
    void Start()
    {
        freshUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        print("onclick");
        BSelected = !BSelected;
        ParentAppStartTest.getInstance().itemList.getValue(ItemID).bSelected = BSelected;
    }

    public int ItemID
    {
        set
        {
            itemID = value;
            spriteContent.spriteName = "问题-" + itemID;
            spriteContent.MakePixelPerfect();
        }
        get
        {
            return itemID;
        }
    }

    public bool BSelected
    {
        set
        {
            bSelected = value;
            freshUI();

        }
        get
        {
            return bSelected;
        }
    }

    private void freshUI()
    {
        // The background sprite swaps between the selected and unselected button images.
        GetComponent<UISprite>().spriteName = bSelected ? "问题按钮-选中" : "问题按钮";
    }
}
