/*
 * Hides the video button at start when the backend has flagged the video limit for its energyType;
 * types other than the three listed never count as limited. The check runs only in Start, so a
 * limit reached later does not hide an object that has already started.
 */
using UnityEngine;

namespace Telnoza.Game.SDK
{
	/// <summary>
    /// UI下ore不足提示的看视频金条按钮，当后台说视频数量超限时，不显示此按钮
    /// </summary>
	public class OreTips : MonoBehaviour
	{
        public EnergyType energyType = EnergyType.ads_normal;
        void Start()
        {
            this.gameObject.SetActive(!IsVideoLimitOfBackend());
        }

        bool IsVideoLimitOfBackend()
        {
            switch (energyType)
            {
                case EnergyType.ads_normal:
                    return TSingleton<UserInfoManager>.Instance.IsTodayVideoLimitOfBackend;
                case EnergyType.ads_ticket:
                    return TSingleton<UserInfoManager>.Instance.IsCouponVideoLimitOfBackend;
                case EnergyType.ads_cashrace:
                    return TSingleton<UserInfoManager>.Instance.IsCashGameVideoLimitOfBackend;
                default:
                    return false;
            }
        }
    }
}
