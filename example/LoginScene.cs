// Does the Unity player's part for the app's first scene, the login scene: builds its objects as
// the scene holds them, wires the public fields the scene wires, then activates them.
using UnityEngine;

public static class LoginScene
{
    public static UIParentLoginManager manager;
    public static UIParentLogin login;
    public static UIParentFindPwd findPwd;
    public static UIParentRegister register;
    public static UIParentComfirm comfirm;

    // An object built inactive, so its scripts wake only when the scene activates it.
    public static GameObject Node(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.SetActive(true);
        }
        return go;
    }

    public static T Widget<T>(string name, GameObject parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    static GameObject Dialog(string name, GameObject parent, params string[] buttons)
    {
        GameObject go = Node(name, parent);
        Widget<UILabel>("lblContent", go);
        foreach (string button in buttons) Widget<UIButton>(button, go);
        return go;
    }

    /// <summary>What every scene holds: the dialog host, the loading overlay, analytics and the
    /// header. The caller activates the returned root.</summary>
    public static GameObject BuildShell()
    {
        GameObject root = Node("UI Root");
        comfirm = Widget<UIParentComfirm>("Comfirm", root);
        comfirm.tipsGo = Dialog("Tips", comfirm.gameObject);
        comfirm.tipsWithBtnGo = Dialog("TipsWithBtn", comfirm.gameObject, "btnOK");
        comfirm.comfirmGo = Dialog("Comfirm", comfirm.gameObject, "btnOK", "btnCancel");
        UIParentLoading loading = Widget<UIParentLoading>("Loading", root);
        loading.loadingGo = Node("loadingGo", loading.gameObject);
        loading.loadingGo.SetActive(false);
        Widget<UmengAnalysis>("Umeng", root);
        UIParentHeader header = Widget<UIParentHeader>("Header", root);
        header.menuGo = Node("Menu", header.gameObject);
        header.btnBack = Node("btnBack", header.gameObject);
        header.btnUser = Node("btnUser", header.gameObject);
        return root;
    }

    public static void Build()
    {
        GameObject root = BuildShell();
        manager = Widget<UIParentLoginManager>("LoginManager", root);
        login = Widget<UIParentLogin>("Login", manager.gameObject);
        login.iptUserName = Widget<UIInput>("iptUserName", login.gameObject);
        login.iptUserPwd = Widget<UIInput>("iptUserPwd", login.gameObject);
        findPwd = Widget<UIParentFindPwd>("FindPwd", manager.gameObject);
        findPwd.iptUserName = Widget<UIInput>("iptUserName", findPwd.gameObject);
        register = Widget<UIParentRegister>("Register", manager.gameObject);
        register.iptUserName = Widget<UIInput>("iptUserName", register.gameObject);
        register.iptUserPwd = Widget<UIInput>("iptUserPwd", register.gameObject);
        register.iptUserCheckCode = Widget<UIInput>("iptUserCheckCode", register.gameObject);
        manager.goLogin = login.gameObject;
        manager.goFindPwd = findPwd.gameObject;
        manager.goRegister = register.gameObject;
        root.SetActive(true);
    }
}
