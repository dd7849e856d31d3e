using UnityEngine;

/// <summary>
/// Tabs are the children of this object; a click on one selects it and calls back with its index.
/// </summary>
public class TabManager : MonoBehaviour {
	public delegate void CallBack(int index);

	public int selectedIndex = 0;
	public CallBack callback;

	void Start () {
		for(int i = 0; i < transform.childCount; i++){
			UIEventListener.Get(transform.GetChild(i).gameObject).onClick = OnTabClick;
		}
	}

	void OnTabClick(GameObject go){
		for(int i = 0; i < transform.childCount; i++){
			if(transform.GetChild(i) == go.transform){
				selectedIndex = i;
			}
		}
		if(callback != null){
			callback(selectedIndex);
		}
	}
}
