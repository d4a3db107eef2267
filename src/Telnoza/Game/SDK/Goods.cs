/*
 * A serializable withdrawal goods entry: its price, thresholds, display flags and discount and
 * stock counts. The lock checks compare the thresholds against user values read from
 * WithDrawManager.Instance.info. onePremise folds the premise list into one Premise. CanWithDraw
 * requires every threshold plus the daily-good rules. IsUnlock checks only grade and clock-in
 * days, and IsCommonLock tells whether the regular lock rules apply to the entry. The amount alone
 * classifies goods: 30 marks the daily good and 500 or more a big good.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    [System.Serializable]
    public class Goods
    {
        /// 商品ID
        public int id;
        public bool new_user_only;
        /// 门槛
        public List<Premise> premise;
        /// 是否已完成
        public bool is_done;
        /// 商品名字
        public string name;
        /// 商品价格
        public int amount;
        /// 是否显示
        public bool is_show;
        /// 隐藏
        public bool hide;
        /// 虚拟币兑换成员到账类型余额，积分
        public string type;

        public int good_type;

        public float discount;    //折扣

        public int ore_before_discount;  //折扣前矿石数量

        public int after_before_discount;  //折扣后矿石数量

        public int remain_amount;  //剩余数

        public int total_amount;  //总数量

        /// <summary>
        /// Rebuilt on every access by walking the list, so for each field the last non-zero value
        /// in list order wins and zero entries leave earlier values alone; e.g.
        /// [{coins:100},{grade:3},{coins:200}] gives coins 200 and grade 3, and a null list gives a
        /// fresh Premise.
        /// </summary>
        public Premise onePremise
        {
            get
            {
                Premise result = new Premise();
                if (premise == null) return result;
              
                for (int i = 0; i < premise.Count; i++)
                {
                    Premise temp = premise[i];
                    if (temp.coins != 0)
                    {
                        result.coins = temp.coins;
                    }
                    if (temp.grade != 0)
                    {
                        result.grade = temp.grade;
                    }
                    if (temp.guazi != 0)
                    {
                        result.guazi = temp.guazi;
                    }
                    if (temp.sign != 0)
                    {
                        result.sign = temp.sign;
                    }
                    if (temp.activate != 0)
                    {
                        result.activate = temp.activate;
                    }
                }

                return result;
            }
        }

        public override string ToString()
        {
            // Pretty-printed JSON of all serialized fields, used for display or logging.
            return JsonUtility.ToJson(this, true);
        }

        public bool IsDailyGood()
        {
            // The daily good is recognised only by its price, so any goods priced 30 takes the
            // daily-good paths below.
            return amount == 30;
        }

        public bool CanWithDraw()
        {
            if (is_done) return false;
            bool isGradeSatisfied = WithDrawManager.Instance.info.GetUserStageNum() >= onePremise.grade;
            bool isEnergySatisfied = WithDrawManager.Instance.info.GetEnergyCount() >= onePremise.guazi;
            bool isCoinSatisfied = WithDrawManager.Instance.info.GetUserCoin() >= onePremise.coins;
            // Missing clock-in info fails this check, even when the sign threshold is zero.
            bool isClcokInSatisfied = WithDrawManager.Instance.info.GetClockInInfo() != null && WithDrawManager.Instance.info.GetClockInInfo().clock_in_days >= onePremise.sign;
            // Non-daily goods pass; daily goods pass when the user is outside the 30 experiment
            // group, otherwise only when shown, the countdown is at or below zero and the group's
            // goods are not all done.
            bool canWithDrawDailyGood = !IsDailyGood() || (IsDailyGood() && !WithDrawManager.Instance.info.IsWithDraw30ExpGroup()) || (IsDailyGood() && WithDrawManager.Instance.info.IsWithDraw30ExpGroup() && is_show && WithDrawManager.Instance.info.GetWithDraw30LeftTime() <= 0 && !WithDrawManager.Instance.info.IsWithDraw30ExpAllDone());
            return isGradeSatisfied && isEnergySatisfied && isCoinSatisfied && isClcokInSatisfied && canWithDrawDailyGood && !hide;
        }

        public bool IsUnlock()
        {
            if (is_done) return false;

            // For a daily good in the experiment group, the grade, sign and hide checks are
            // skipped and only the show flag, countdown and all-done state decide.
            if (IsDailyGood() && WithDrawManager.Instance.info.IsWithDraw30ExpGroup())
            {
                return is_show && WithDrawManager.Instance.info.GetWithDraw30LeftTime() <= 0f && !WithDrawManager.Instance.info.IsWithDraw30ExpAllDone();
            }

            var isGradeSatisfied = WithDrawManager.Instance.info.GetUserStageNum() >= onePremise.grade;
            var isClcokInSatisfied = WithDrawManager.Instance.info.GetClockInInfo() != null && WithDrawManager.Instance.info.GetClockInInfo().clock_in_days >= onePremise.sign;
            return isGradeSatisfied && isClcokInSatisfied && !hide;
        }

        public bool IsCommonLock()
        {
            if (is_done || hide) return false;
            // True for visible, unfinished goods unless it is a daily good in the experiment
            // group, which uses its own unlock rule instead.
            return !IsDailyGood() || !WithDrawManager.Instance.info.IsWithDraw30ExpGroup();
        }

        public bool IsBigGoods()
        {
            return amount >= 500;
        }
    }
}
