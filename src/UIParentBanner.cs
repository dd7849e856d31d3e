/*
 * Builds a horizontal banner carousel on this object and tracks which page is current. Start fills
 * four texture names, then initItem places one banner per name 1080 units apart, with a row of
 * gray dots and a single white dot under ponitContainer. The current page lives in static fields
 * that UIParentBannerItem also reads and writes while it slides ListPanel toward that page; Update
 * here keeps the white dot under the matching gray dot. Auto-scroll steps the index back and forth
 * on a timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIParentBanner : MonoBehaviour
{
    public GameObject itemPrefab; //预制体 (banner条)

    public GameObject dotHuiPrefab; //预制体 (灰色点)

    public GameObject dotBaiPrefab; //预制体 (白色点)

    public Transform ponitContainer;  //灰点的父节点  

    private GameObject bai; //引用创建的白点（只有一个白色点）  

    private int start; //灰色点的偏移量  

    List<string> images = new List<string>();//存储图片名   

    private bool isAutoDirectionRight = true;  // 自动滚动的方向:是否是向右滚动
    
    public bool isAutoScroll = true;      // 是否自动滚动
    public float autoScrollSecond = 4f;    // 自动滚动的时间

    #region 数据改变方法

    /// <summary>
    /// Static so UIParentBannerItem can reach them without a reference; Start sets ListPanel to the
    /// latest banner object.
    /// </summary>
    static public int list_count = 0;         //元素数目

    static public int list_offset = 1080;      //元素偏移量

    static public GameObject ListPanel;              //list

    static public int list_currentIndex;      //当前元素索引

    #endregion

    #region 数据加载方法

    void Start()
    {
        ListPanel = this.gameObject;

        isAutoDirectionRight = true;
        loadData();
        initItem();
        startAutoScroll();
    }

    void loadData()
    {
        for (int j = 0; j < 4; j++)
        {
            // Produces images_1 to images_4, loaded later from the banner folder under Resources.
            images.Add("images_"+ (j+1));
        }
    }

    /// <summary>
    /// Places banners at x = i * 1080 and gray dots 40 apart, centred on zero: with 4 images
    /// startPos is 120, start is -60 and the dots sit at -60, -20, 20 and 60; the white dot uses
    /// the same formula with the current index.
    /// </summary>
    void initItem()
    {
        //获取数据源的数量  
        int count = images.Count;

        //计算灰色点的偏移量  
        int startPos = (count - 1) * 40;

        //经过计算得出第一个点的初始位置  
        start = -startPos / 2;

        //实例化  
        for (int i = 0; i < count; i++)
        {
            GameObject g = NGUITools.AddChild(gameObject, itemPrefab);
            g.transform.parent = this.transform;
            g.transform.localPosition = new Vector3(i * list_offset, 489, 0);

            //引用名字  
            string image = images[i];
            g.GetComponent<UITexture>().mainTexture = Resources.Load("banner/" + image, typeof(Texture2D)) as Texture2D;

            GameObject node = NGUITools.AddChild(ponitContainer.gameObject, dotHuiPrefab);
            node.transform.localPosition = new Vector3(start + i * 40, 0, 0);
            node.transform.localScale = new Vector3(1, 1, 1);
            node.GetComponent<UISprite>().depth = 5;
        }

        list_count = count;
        //预处理  
        list_currentIndex = 0;

        //创建白点  
        bai = NGUITools.AddChild(ponitContainer.gameObject, dotBaiPrefab);
        // Depth 6 against the gray dots' 5 draws the white dot on top.
        bai.GetComponent<UISprite>().depth = 6;
        setBaiPos();
    }
    #endregion
    void Update()
    {
        // Runs every frame, so index changes from nextItem or from a swipe move the white dot
        // without notifying this component.
        setBaiPos();
    }

    void setBaiPos()
    {
        bai.transform.localPosition = new Vector3(start + list_currentIndex * 40, 0, 0);
        bai.transform.localScale = new Vector3(1, 1, 1);
    }

    public void startAutoScroll(){
        if(isAutoScroll){
            // First step after autoScrollSecond, then every autoScrollSecond: with 4 seconds at 4
            // s, 8 s, 12 s and so on.
            InvokeRepeating ("nextItem", autoScrollSecond, autoScrollSecond);
        }    
    }

    public void endAutoScroll(){
        CancelInvoke ("nextItem");
    }

    /// <summary>
    /// Bounces instead of wrapping: with 4 items the index runs 0, 1, 2, 3, 2, 1, 0, 1 and so on,
    /// flipping direction at either end.
    /// </summary>
    void nextItem(){
        if (isAutoDirectionRight) {
            if (list_currentIndex < list_count - 1) {
                list_currentIndex ++;
            } else {
                isAutoDirectionRight = false;
                list_currentIndex --;
            }
        } else {
            if (list_currentIndex>0) {
                list_currentIndex --;
            } else {
                isAutoDirectionRight = true;
                list_currentIndex ++;
            }
        }
    }
}
