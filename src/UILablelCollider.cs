using UnityEngine;

public class UILablelCollider : MonoBehaviour {

	UILabel uilabel;
	BoxCollider boxCollider;

	// Use this for initialization
	void Start () {
		uilabel = gameObject.GetComponent<UILabel>();
		boxCollider = gameObject.GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Write-only; the collider is resized to the label after each change so taps cover the new
	/// text. Needs Start to have run first.
	/// </summary>
	public string labelText{
		set{
			uilabel.text = value;
			Vector3 size = new Vector3(uilabel.localSize.x, uilabel.localSize.y, 0 );
			boxCollider.size = size; 
		}
	}


}
