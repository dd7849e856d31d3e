/*
 * Builds the talk menu once in Start from ParentTalkManager's talkTitleList, one item per entry in
 * key order, stacked downward, then places the button group right under the last row. The two
 * remaining handlers open the training scenes.
 */
using UnityEngine;


public class UIParentTalkList : MonoBehaviour {

    public GameObject listContentGo;
    public GameObject listItemPrefab;

    public GameObject listItemBtnGroupGo;
	void Start () {
        refreshList();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void refreshList()
    {
        // This stays 0 for an empty list, so the button group then sits at y=796.
        int listItemHei = 0;
        DictionaryList<int,ParentTalkInfo> list = ParentTalkManager.getInstance().talkTitleList;
        for (int i = 0; i < list.Length(); i++)
        {
            int id = list.keyList[i];
            string content=list.dictionary[id].talkName;
            UIParentTalkListItem item = NGUITools.AddChild(listContentGo, listItemPrefab).GetComponent<UIParentTalkListItem>();
            // The shown number is 1-based, while id is the dictionary key.
            item.setContent(i+1, id, content);

            Vector3 pos = item.transform.localPosition;
            listItemHei = item.GetComponent<UISprite>().height;
            // Rows step by sprite height plus a 22-unit gap: with a height of 100, row 0 is at 796
            // and row 2 at 552.
            item.transform.localPosition = new Vector3(pos.x, 796 - (listItemHei+22)*i, pos.z);
        }
        Vector3 btnGroupPos = listItemBtnGroupGo.transform.localPosition;
        // The group goes one row step below the last row, using the last measured height.
        listItemBtnGroupGo.transform.localPosition = new Vector3(btnGroupPos.x, 796 - (listItemHei+22)* list.Length(), btnGroupPos.z);
    }
    public void trainInfoDown()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Training);
    }
    public void trainListDown()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
    }

}
