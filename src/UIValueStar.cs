using UnityEngine;

/// <summary>
/// A row of star sprites under this object; the first n are lit.
/// </summary>
public class UIValueStar : MonoBehaviour {

	public void setCurrentNum(int num){
		UISprite[] sptList = GetComponentsInChildren<UISprite>(true);
		for(int t = 0; t < sptList.Length; t++){
			sptList[t].gameObject.SetActive(t < num);
		}
	}
}
