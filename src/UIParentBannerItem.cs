/*
 * Turns touches on a banner page into page changes of UIParentBanner's shared static index, and
 * each frame eases the banner panel toward the page that index selects.
 */
using UnityEngine;

public class UIParentBannerItem : MonoBehaviour
{

    bool isTouch;
    bool isRight;
    bool isLeft;
    UIParentBanner manager;

    void Start()
    {
        manager = this.gameObject.GetComponentInParent<UIParentBanner>();
        isTouch = false;
    }

    void OnDrag(Vector2 delta)
    {
        print("OnDrag");
        if (!isTouch)
        {
            // Only the first drag of a touch counts, and deltas within ±0.5 set no direction.
            if (delta.x > 0.5)
            {
                isRight = true;
            }
            else if (delta.x < -0.5)
            {
                isLeft = true;
            }
            isTouch = true;
            print("...........touch：true");
        }
    }
    /// <summary>
    /// A press with no drag recorded pauses auto-scroll; after a drag the next press resumes it and
    /// applies the step. Dragging left moves to the next page, dragging right to the previous, kept
    /// within 0 to list_count - 1.
    /// </summary>
    void OnPress()
    {
        print("OnPress");
        if (!isTouch)
        {
            manager.endAutoScroll();
        }
        else
        {
            manager.startAutoScroll();
        }
       

        if (isLeft && UIParentBanner.list_currentIndex < UIParentBanner.list_count - 1)
        {
            UIParentBanner.list_currentIndex++;
        }
        if (isRight && (UIParentBanner.list_currentIndex > 0))
        {
            UIParentBanner.list_currentIndex--;
        }
        isTouch = false;
        print("...........touch：false");
        isLeft = false;
        isRight = false;
    }

    void Update()
    {
        // Each frame closes Time.deltaTime * 5 of the gap, about 8% at 60 fps; index 2 targets x =
        // -2160.
        UIParentBanner.ListPanel.transform.localPosition =
            Vector3.Lerp(UIParentBanner.ListPanel.transform.localPosition, new Vector3(-UIParentBanner.list_currentIndex * UIParentBanner.list_offset, 0), Time.deltaTime * 5);
    }

    void OnClick()
    {
        print("OnClick");
        Debug.Log("...................点击Banner的页面" + UIParentBanner.list_currentIndex);
        UmengAnalysis.instance.BannerDown((UIParentBanner.list_currentIndex+1).ToString());
    }
}
