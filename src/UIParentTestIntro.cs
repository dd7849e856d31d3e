/*
 * Drives the test intro screen's start button. In standalone mode it prepares the test locally and
 * opens the test scene at once. Otherwise it requests the test list and opens the test scene only
 * when the TESTLIST event arrives. The handler is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class UIParentTestIntro : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.TESTLIST, testListReturn);
	}

    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.TESTLIST, testListReturn);
    
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartDown()
    {
        if (ParentAppConfig.bAlone)
        {
            ParentTestManager.getInstance().initTest();
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Test);
        }
        else
        {
            // No scene change happens here; testListReturn switches scenes when the server reply
            // raises TESTLIST.
            NetTest.testList(ParentTestManager.getInstance().problemID);
        }
    }


    private void testListReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Test);
    }
    
}
