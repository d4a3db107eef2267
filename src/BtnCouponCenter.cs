/*
 * Opens the coupon center dialog on click, passing the string "BtnCouponCenter" to
 * CouponCenterData.
 */
using UnityEngine;
using uframework;
using Telnoza.Game.SDK;

public class BtnCouponCenter : MonoBehaviour
{
    public GameObject redDot;

    public void OnClick()
    {
        DialogStateManager.Instance.OpenDialog<DlgCouponCenterState>(new CouponCenterData("BtnCouponCenter", null));
    }
}
