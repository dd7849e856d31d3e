/*
 * Cycles a label through a list of strings: show sets the first entry, and each onLabelFlowFinish
 * advances to the next one (wrapping to the first), moves the label to x 700 and replays the tween
 * after one second.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFlowText : MonoBehaviour {

	private List<string> contentList;

	int showIndex;

	public UILabel label;
	public TweenPosition twPos;

	public void show(List<string> _list) {
		showIndex = 0;
		contentList = _list;
		label.text = contentList[showIndex];
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void onLabelFlowFinish(){
		print("...onLabelFlowFinish...");
		if(showIndex >= contentList.Count - 1){
			showIndex = 0;
		}else{
			showIndex ++;
		}
		label.text = contentList[showIndex];
		Invoke("enableFlowText",1f);
		Vector3 pos = label.transform.localPosition;
		pos.x = 700;
		label.transform.localPosition = pos;
	}

	public void enableFlowText(){
		twPos.ResetToBeginning ();
		twPos.Play ();
	}
}
