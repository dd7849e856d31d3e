/*
 * Switches the login scene between its login, find-password and register panels. UIMode is static,
 * so the last chosen panel is kept when the scene loads again, and Start reapplies it. Any value
 * other than 1 to 3 shows the login panel. Other panels reach this class through getInstance,
 * which returns null until Awake has run.
 */
using UnityEngine;

public class UIParentLoginManager : MonoBehaviour {
	public GameObject goLogin;
	public GameObject goFindPwd;
	public GameObject goRegister;
	
	public static int UIMode = 1;
	
	private static UIParentLoginManager instance;
	public static UIParentLoginManager getInstance() {
		return instance;
	}
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
		changePanel();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void gotoLoginPanel() {
		UIMode = 1;
		changePanel();
	}

	public void gotoFindPwdPanel() {
		UIMode = 2;
		changePanel();
	}
	public void gotoRegisterPanel() {
		UIMode = 3;
		changePanel();
	}
	
	public void changePanel() {
		switch(UIMode) {
		case 1:
			goLogin.SetActive( true );
			goFindPwd.SetActive( false );
			goRegister.SetActive( false );
			break;
		case 2:
			goLogin.SetActive( false );
			goFindPwd.SetActive( true );
			goRegister.SetActive( false );
			break;
		case 3:
			goLogin.SetActive( false );
			goFindPwd.SetActive( false );
			goRegister.SetActive( true );
			break;
		default:
			goLogin.SetActive( true );
			goFindPwd.SetActive( false );
			goRegister.SetActive( false );
			break;
		}
	}
	
}
