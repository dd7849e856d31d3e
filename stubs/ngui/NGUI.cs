// Stand-in for NGUI: not the project's code. Widgets keep the values the scripts set; nothing is
// drawn. A click reaches a widget as the "OnClick" message.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public int width = 100;
    public int height = 100;

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    /// <summary>
    /// Does nothing in this stub, while NGUI resizes the widget to its sprite's or texture's pixel
    /// size.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Does nothing in this stub, while NGUI moves the scroll view's content back to its starting
    /// position.
    /// </summary>
    public void ResetPosition()
    {
    }

    public void MoveRelative(Vector3 relative)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x + relative.x, p.y + relative.y, p.z + relative.z);
    }
}

public class UITweener : MonoBehaviour
{
    public float tweenFactor;

    public void ResetToBeginning()
    {
        tweenFactor = 0f;
    }

    public void Play()
    {
        enabled = true;
    }
}

public class TweenPosition : UITweener
{
}

public class TweenAlpha : UITweener
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

public static class NGUITools
{
    // A copy of the prefab under the parent, at its origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
        return go;
    }
}
