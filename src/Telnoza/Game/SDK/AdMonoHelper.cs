/*
 * Runs the follow-up work after a rewarded video pays out. The single-type overload starts a
 * coroutine that, after a short delay, bumps the induce counter and the user's total video count,
 * optionally requests energy from the withdraw manager, fires a refresh event and logs the video
 * close. The list overload requests energy once per type itself, then reuses the same coroutine
 * with energy turned off so nothing is granted twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Torvator;
using System;

namespace Telnoza.Game.SDK
{
public class AdMonoHelper : MonoSingletonBase<AdMonoHelper>
{
    /// <summary>
    /// Maps each energy type to a string of the same spelling, which is the key passed to AddEnergy
    /// and to the withdraw info lookups; any unlisted value gives null.
    /// </summary>
    public static string GetEnergyType(EnergyType type)
    {
        switch (type)
        {
            case EnergyType.id_card:
                return "id_card";
            case EnergyType.ads_normal:
                return "ads_normal";
            case EnergyType.ads_ticket:
                return "ads_ticket";
            case EnergyType.ads_cashrace:
                return "ads_cashrace";
            case EnergyType.naga_install:
                return "naga_install";
            case EnergyType.naga_activate:
                return "naga_activate";
            case EnergyType.naga_extra_install:
                return "naga_extra_install";
            case EnergyType.naga_extra_activate:
                return "naga_extra_activate";            
            case EnergyType.naga_task_install:
                return "naga_task_install"; 
            case EnergyType.naga_task_activate:
                return "naga_task_activate";             
            default:
                return null; 
        }
    }
    public void ActionAfterVideoReward(string adName, int adSpace, bool addEnengy, EnergyType energyType, UserActionData userActionData)
    {
        StartCoroutine(_ActionAfterVideoReward(adName,adSpace,addEnengy,energyType,userActionData));
    }

    private IEnumerator _ActionAfterVideoReward(string adName, int adSpace, bool addEnengy, EnergyType energyType, UserActionData userActionData)
    {
        // Delays all bookkeeping by 0.3 seconds, so it runs a few frames after
        // ActionAfterVideoReward has returned.
        yield return new WaitForSeconds(0.3f);

        AdInduceManager.AddInduceCounter(adName);
        TSingleton<UserInfoManager>.Instance.UserTotalVideoCount += 1;

        if (addEnengy)   //成功看完视频添加矿石
        {
            // The success callback records ore limit progress and logs this type's daily reward.
            // When an ads_normal task exists, it also logs that task's daily cap as limit count
            // times reward, e.g. 10 views of 5 ore give 50. The failure callback does nothing.
            TSingleton<WithDrawManager>.Instance.action.AddEnergy((AddEnergyResult data) => {
                DlgWithDrawNewState.TryRecordLimitAchieve(RecordWithdrawLimitType.ore, 1);
                var dd = new Dictionary<string, object>();
                dd.Add("number", TSingleton<WithDrawManager>.Instance.info.GetDailyEnergyReward(GetEnergyType(energyType)));
                dd.Add("type", GetEnergyType(energyType));
                var ad = TSingleton<WithDrawManager>.Instance.info.GetDailyEnegyTask(GetEnergyType(EnergyType.ads_normal));
                if (ad != null)
                    dd.Add("limit", ad.daily_limit_count * ad.reward_num);
                Torvator.UBase.Instance.Usage.Record(UsageConst.v_number_getOre, dd);
            }, (int errorcode) =>
            {
            }, GetEnergyType(energyType), adName, userActionData);
        }
        // The dispatch and the close log run whether or not energy was requested, and without
        // waiting for the AddEnergy reply.
        TSingleton<EventManager>.Instance.DispatchEvent(EventDefine.ADZhuiguangRefresh, null,null);
        var dic = new Dictionary<string, object>();
        dic.Add("ad_space", adSpace.ToString());
        dic.Add("ad_name", adName);
        UBase.Instance.Usage.Record("pv_videoClose", dic);
    }
    public void ActionAfterVideoReward(string adName, int adSpace, bool addEnengy, List<EnergyType> energyTypeList, UserActionData userActionData)
    {
        // index and energyCount are captured by every callback, so they accumulate across replies
        // in whatever order these arrive. When index reaches the list length, the summed total is
        // logged once; for two types worth 3 and 5, the second reply logs 8.
        var index = 0;
        var energyCount = 0;
        void CountReply()
        {
            index += 1;
            if (index >= energyTypeList.Count)
            {
                var dd = new Dictionary<string, object>();
                dd.Add("number", energyCount);
                Torvator.UBase.Instance.Usage.Record(UsageConst.v_number_nageTaskFinish, dd);
            }
        }
        foreach(var type in energyTypeList)
        {
            TSingleton<WithDrawManager>.Instance.action.AddEnergy((AddEnergyResult data) => {
                DlgWithDrawNewState.TryRecordLimitAchieve(RecordWithdrawLimitType.ore, 1);
                var c = TSingleton<WithDrawManager>.Instance.info.GetDailyEnergyReward(GetEnergyType(type));
                energyCount += c;
                CountReply();

                var dic = new Dictionary<string, object>();
                dic.Add("number", c);
                dic.Add("type", GetEnergyType(type));
                Torvator.UBase.Instance.Usage.Record(UsageConst.v_number_getOre, dic);
                
            }, (int errorcode) =>
            {
                CountReply();
            }, GetEnergyType(type), adName, userActionData);
        }
        // Passes false so the coroutine grants no extra energy, and null for the action data since
        // AddEnergy is not called there.
        StartCoroutine(_ActionAfterVideoReward(adName, adSpace, false, EnergyType.ads_normal, null));
    }
}
}
