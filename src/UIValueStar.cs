using UnityEngine;

/// <summary>
/// A row of star sprites under this object; num out of maxNum lights that share of the stars,
/// rounded half away from zero.
/// </summary>
public class UIValueStar : MonoBehaviour {

	public int maxNum = 5;

	public void setCurrentNum(int num){
		UISprite[] sptList = GetComponentsInChildren<UISprite>(true);
		int lit = (int)System.Math.Round((double)(num * sptList.Length) / maxNum, System.MidpointRounding.AwayFromZero);
		for(int t = 0; t < sptList.Length; t++){
			sptList[t].gameObject.SetActive(t < lit);
		}
	}
}
