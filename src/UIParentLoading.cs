using UnityEngine;

public class UIParentLoading : MonoBehaviour {
	
	public GameObject loadingGo;
	public static UIParentLoading instance;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void show(){
		// show tolerates a missing loadingGo; hide does not.
		if(loadingGo != null){
			loadingGo.SetActive(true);
		}

	}
	
	public void hide(){
		loadingGo.SetActive(false);
	}
	
}
