/*
 * Records a grid cell's x, y and index plus a separate object index, all set from outside through
 * UpdatePos and SetObjIndex and exposed as read-only properties. Start keeps the anchored x and y
 * but forces Z to zero.
 */
using UnityEngine;


public class ScrollGridCell : MonoBehaviour
{
    private int _x;
    private int _y;
    private int _index;
    private int _objIndex;

    public int x{
        get
        {
            return _x;
        }
    }

    public int y{
        get{
            return _y;
        }
    }

    public int index{
        get{
            return _index;
        }
    }

    public int objIndex{
        get{
            return _objIndex;
        }
    }

    public void UpdatePos(int x, int y, int index)
    {
        _x = x;
        _y = y;
        _index = index;
    }

    public void SetObjIndex(int objIndex)
    {
        _objIndex = objIndex;
    }

    void Start()
    {
        //这里强制转一下Z的坐标，避免3D特效导致的错误
        RectTransform rect = this.gameObject.GetComponent<RectTransform>();
        rect.anchoredPosition3D = new Vector3(rect.anchoredPosition.x, rect.anchoredPosition.y, 0);
    }

}
