/*
 * Shows one timed red-packet stage in a row of stages, with its reward, its caption and a bar
 * running toward its unlock time. SetData takes this stage's time from the task name and the
 * previous stage's time from the task before it in the list. Done tasks get the gray look and stop
 * there. For the others, Update calls UpdateState about once a second to switch between the
 * countdown look and the ready look, and during the countdown it fills the bar between the two
 * stage times.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Telnoza.Game.SDK
{
    public class OnlineRedPItem : MonoBehaviour
    {
        public Text txt_count;
        public Text txt_time;
        public GameObject bar;
        public Image barValue;
        public Image bg;
        public Image rpImg;
        RedpacketTask task;

        public Sprite[] bgSprites;
        public GameObject imgDone;
        public GameObject bgLight;
        public GameObject goStar;

        /// <summary>
        /// True while waiting for this stage's time; Update moves the bar only while it is true.
        /// </summary>
        private bool showCountDown;   //是否显示倒计时

        /// <summary>
        /// Both times come from task names of the form "redpacket_&lt;number&gt;" with the prefix
        /// removed; for example, "redpacket_600" gives 600.
        /// </summary>
        private int lastStageTime;  //上个阶段到时的时间
        private int selfStageTime;  //当前阶段到时的时间

        public Material uiGrayMaterial;  //置灰的基础材质

        private float TimeTick;
        public void SetData(RedpacketTask redpacketTask, bool hasBar = true)
        {
            // A null task returns before any change, so the earlier display stays.
            if (redpacketTask == null)
                return;

            //配置了大于4个阶段的红包时，适配缩放
            if (TSingleton<WithDrawManager>.Instance.info.GetRedpacketTasks() != null && TSingleton<WithDrawManager>.Instance.info.GetRedpacketTasks().Count > 4)
            {
                // When more than 4 stages are set up, the item and its bar shrink to fit the row.
                this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(112, 109);
                bar.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 25);
            }

            task = redpacketTask;
            bar.SetActive(hasBar);
            txt_count.text = redpacketTask.reward_num.ToString();
            txt_time.text = redpacketTask.intro.Replace("定时红包", "");
            barValue.fillAmount = redpacketTask.is_done ? 1 : 0;

            //获取当前任务完成的时间以及上一个任务完成的时间
            lastStageTime = GetLastStageTime();
            // int.Parse throws if what remains after removing the prefix is not a number.
            // GetLastStageTime runs only after task is set above, because it looks up task.name.
            selfStageTime = int.Parse(redpacketTask.name.Replace("redpacket_", ""));

            // Done tasks return here, before UpdateState, keeping the gray materials and a full
            // bar.
            if (redpacketTask.is_done)
            {
                imgDone.SetActive(true);
                txt_count.gameObject.GetComponent<OutlineEx>().OutlineColor = Color.gray;
                bg.material = uiGrayMaterial;
                rpImg.material = uiGrayMaterial;
                bgLight.SetActive(false);
                goStar.SetActive(false);
                barValue.fillAmount = 1;
                return;
            }
            else
            {
                imgDone.SetActive(false);
                bg.material = null;
                rpImg.material = null;
            }

            UpdateState();
        }

        /// <summary>
        /// 更新当前阶段的状态
        /// </summary>
        private void UpdateState()
        {
            // The stage counts as ready once the current time has reached its time and it is not
            // done; for example, CurTime 620 against selfStageTime 600 is ready.
            if (TSingleton<OnlineRedPacketManager>.Instance.CurTime >= selfStageTime && !task.is_done)  //达到开启红包的时间但还未领取时
            {
                showCountDown = false;   //不显示倒计时
                bg.sprite = bgSprites[1];   //显示亮色背景
                bgLight.SetActive(true);    //开启背景光
                goStar.SetActive(true);  //开启星星动画
                barValue.fillAmount = 1;  //进度条满
            }
            else
            {
                showCountDown = true;     //显示倒计时
                bg.sprite = bgSprites[0];  //显示灰色背景
                bgLight.SetActive(false);    //关闭背景光
                goStar.SetActive(false);     //关闭星星动画
            }
        }

        /// <summary>
        /// TimeTick adds up frame time, and UpdateState runs once it reaches 1 second.
        /// </summary>
        private void Update()
        {
            //每秒刷新一次
            if (TimeTick >= 1)
            {
                UpdateState();

                //如果当天的所有红包都领取完毕时
                if (TSingleton<OnlineRedPacketManager>.Instance.IsReceivedAll() || !showCountDown)
                    return;

                // lastStageTime is 0 for the first stage, so its bar measures from time zero.
                barValue.fillAmount = (TSingleton<OnlineRedPacketManager>.Instance.CurTime - lastStageTime) / (selfStageTime - lastStageTime);    //进度条进度

                TimeTick = 0;
            }
            else
                TimeTick += Time.deltaTime;
        }

        /// <summary>
        /// Finds this task by name in the list, where the last match wins, and returns the time of
        /// the entry before it. The first stage, a name with no match, or an empty list gives 0.
        /// </summary>
        private int GetLastStageTime()
        {
            var rpList = TSingleton<WithDrawManager>.Instance.info.GetRedpacketTasks();

            if (task == null || rpList.Count <= 0)
                return 0;

            int selIndex = 0;  //当前阶段的下标
            for (int i = 0; i < rpList.Count; i++)
            {
                if (rpList[i].name.Equals(task.name))
                {
                    selIndex = i;
                }
            }

            if (selIndex == 0)
                return 0;

            return int.Parse(rpList[Mathf.Max(0, selIndex - 1)].name.Replace("redpacket_", ""));
        }
    }
}
