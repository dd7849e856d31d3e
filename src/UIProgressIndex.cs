using UnityEngine;

/// <summary>
/// Step dots under this object: the first length are used, and those up to Index are lit.
/// </summary>
public class UIProgressIndex : MonoBehaviour {
	public int length;
	private int index;

	public int Index{
		get{
			return index;
		}
		set{
			index = value;
			UISprite[] sptList = GetComponentsInChildren<UISprite>(true);
			for(int t = 0; t < sptList.Length; t++){
				sptList[t].gameObject.SetActive(t < length && t <= index);
			}
		}
	}
}
