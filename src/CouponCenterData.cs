/*
 * Holds the data for a coupon center screen: a source string, the goods, and a list of video
 * entries, each with a title, description, icon, click action, a limit and a visibility flag.
 */
using Telnoza.Game.SDK;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SetLimit and SetShow return the same instance so they can be chained after the constructor; show
/// defaults to true and limit to 0.
/// </summary>
public class CouponVideoData
{
    public string title;
    public string desc;
    public int limit;
    public System.Action clickAction;
    public Sprite icon;
    public bool show = true;
    public CouponVideoData(string title, string desc, Sprite icon, System.Action clickAction)
    {
        this.title = title;
        this.desc = desc;
        this.icon = icon;
        this.clickAction = clickAction;

    }

    public CouponVideoData SetLimit(int limit)
    {
        this.limit = limit;
        return this;
    }

    public CouponVideoData SetShow(bool show)
    {
        this.show = show;
        return this;
    }
}

public class CouponCenterData
{
    public string from;
    public Goods goods;

    public List<CouponVideoData> videoDatas;


    public CouponCenterData(string from, Goods goods, List<CouponVideoData> videoDatas)
    {
        this.from = from;
        this.goods = goods;
        this.videoDatas = videoDatas;
    }


    /// <summary>
    /// Takes the entries from Encourage.Instance.VideoDataList when no list is passed.
    /// </summary>
    public CouponCenterData(string from, Goods goods)
    {
        this.from = from;
        this.goods = goods;

        this.videoDatas = Encourage.Instance.VideoDataList;
    }
}
