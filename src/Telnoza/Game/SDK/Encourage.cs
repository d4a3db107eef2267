/*
 * Single entry point the game calls into this module. Awake makes sure a dialog canvas exists, and
 * Update ticks the red-packet and withdraw-timer managers every frame. Init must run first:
 * HasInit reads WithDrawManager's load state, and the new-user gift coroutine waits on it. The
 * other methods open dialogs through DialogStateManager or forward task, level and ad-reward calls
 * to WithDrawManager. Their callbacks become plain Actions, and null callbacks are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using uframework;

namespace Telnoza.Game.SDK
{
    public class Encourage : MonoSingletonBase<Encourage>
    {
        public EncourageConfig Config => _config;
        public List<CouponVideoData> VideoDataList => _videoDataList;
        /// <summary>
        /// Unity names instantiated objects with "(Clone)", so this finds a canvas created from the
        /// prefab earlier and avoids a second one.
        /// </summary>
        private const string DialogCanvasName = "DialogCanvas(Clone)";
        private EncourageConfig _config = new EncourageConfig();
        private List<CouponVideoData> _videoDataList = new List<CouponVideoData>();

        void Awake()
        {
            if (GameObject.Find(DialogCanvasName) == null)
            {
                GameObject.Instantiate(PrefabLoader.LoadDialogCanvasPrefab());
            }
        }
        
        void Update()
        {
            OnlineRedPacketManager.Instance.OnUpdate(Time.deltaTime);
            WithDrawManager.Instance.info.UpdateWithDraw30LeftTime();
        }

        /// <summary>
        /// 设置配置参数
        /// </summary>
        /// <param name="config"></param>
        public void SetConfig(EncourageConfig config)
        {
            // A null config is ignored and the previous or default config is kept.
            if (config != null)
                _config = config;
        }

        /// <summary>
        /// 初始化sdk
        /// </summary>
        public void Init()
        {
            WithDrawManager.Instance.Init();
            PersistenDataHelper.Init();
        }

        /// <summary>
        /// 判断Encourage是否调用完成init
        /// </summary>
        /// <returns></returns>
        public bool HasInit()
        {
            return WithDrawManager.Instance.loadState == 1;
        }

        /// <summary>
        /// 存储优惠券视频数据
        /// </summary>
        /// <param name="datas"></param>
        public void SetCouponCenterVideoList(List<CouponVideoData> datas)
        {
            _videoDataList = datas;
        }

        /// <summary>
        /// 打开赚钱窗口
        /// </summary>
        public void OpenWithDrawDialog()
        {
            // When the withdraw dialog is already open, it gets a "WithDrawInfoChange" action to
            // refresh instead of opening a second copy.
            if (!DialogStateManager.Instance.IsDialogExist<DlgWithDrawNewState>())
            {
                DialogStateManager.Instance.OpenDialog<DlgWithDrawNewState>();
            }
            else
            {
                DialogStateManager.Instance.FireAction("WithDrawInfoChange");
            }
        }

        /// <summary>
        /// 打开优惠券窗口
        /// </summary>
        public void OpenCouponCenterDialog()
        {
            DialogStateManager.Instance.OpenDialog<DlgCouponCenterState>(new CouponCenterData("out",null));
        }

        /// <summary>
        /// 打开每日签到窗口
        /// </summary>
        public void OpenDailySignDialog()
        {
            DialogStateManager.Instance.OpenDialog<DailyRedPacketDlgState>();
        }

        /// <summary>
        /// 打开新人礼包窗口
        /// </summary>
        public void OpenNewUserGiftDialog()
        {
            StartCoroutine(ShowNewUserGift());
        }

        /// <summary>
        /// 关闭Encourage的所有窗口
        /// </summary>
        public void CloseAllDialog()
        {
            DialogStateManager.Instance.CloseAllPresentDialog();
        }

        private IEnumerator ShowNewUserGift()
        {
            // Yields one frame at a time until Init has finished loading, so the task lookup below
            // sees loaded data.
            while (!HasInit())
            {
                yield return null;
            }
            NormalTask task = WithDrawManager.Instance.info.GetTaskByName("first_login");
            if (task != null && !task.is_done)
            {
                // Runs only while the "first_login" task exists and is not done. Failures are
                // ignored and no dialog opens.
                WithDrawManager.Instance.action.DoTask(1, "first_login", "other", new onSuccess<DoTaskResult>(data =>
                {
                    // The result is handled on the main thread, where dialogs can be opened; the
                    // gift dialog shows the reward of the first other task.
                    UnitThreadUtil.QueueOnMainThread(()=>
                        {
                            Debug.Log("==> device system memory limit popup");
                            if (data != null && data.other_task_list != null && data.other_task_list.Count > 0)
                            {
                                DialogStateManager.Instance.OpenDialog<DlgNewUserGiftDirectState>(data.other_task_list[0].reward_num);
                            }
                        }
                    );
                }), new onFail(errorcode =>
                {
                    
                }),false);
            }
        }


        /// <summary>
        /// 激励视频播出后的操作
        /// </summary>
        /// <param name="adName"></param>
        /// <param name="adSpace"></param>
        /// <param name="energyType"></param>
        /// <param name="addEnergy"></param>
        /// <param name="userActionData"></param>
        public void ActionAfterVideoReward(string adName = "unknown", int adSpace = 0,
            EnergyType energyType = EnergyType.ads_normal, bool addEnergy = true, UserActionData userActionData = null)
        {
            // A missing UserActionData defaults to one built from "Game".
            if (userActionData == null)
            {
                userActionData = new UserActionData("Game");
            }
            AdMonoHelper.Instance.ActionAfterVideoReward(adName, adSpace, addEnergy, energyType, userActionData);
        }

        /// <summary>
        /// 判断用户是否今日视频观看达到上线
        /// </summary>
        public bool IsTodayVideoLimitOfBackend()
        {
            return UserInfoManager.Instance.IsTodayVideoLimitOfBackend;
        }

        /// <summary>
        /// 上传用户等级
        /// </summary>
        /// <param name="level"></param>
        /// <param name="success"></param>
        /// <param name="fail"></param>
        public void UploadLevel(int level, System.Action success = null, System.Action fail = null)
        {
            WithDrawManager.Instance.action.UpLoadUserGrade(level, result =>
            {
                if (success != null)
                {
                    success();
                }
            }, _ =>
            {
                if (fail != null)
                {
                    fail();
                }
            });
        }

        /// <summary>
        /// 查询任务
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="success"></param>
        /// <param name="fail"></param>
        public void QueryTask(string taskName, System.Action<QueryTaskResult> success = null, System.Action fail = null)
        {
            WithDrawManager.Instance.action.QueryTask(taskName, res =>
            {
                if (success != null)
                {
                    success(res);
                }
            }, _ =>
            {
                if (fail != null)
                {
                    fail();
                }
            });
        }

        public void DoTask(string taskName, System.Action<long> success = null, System.Action<int> fail = null,
            bool watchAd = false, bool anim = true)
        {
            // watchAd is sent as 1 or 0, and the reward number is cast to long before it reaches
            // success.
            WithDrawManager.Instance.action.DoTaskNew(taskName, result =>
            {
                if (success != null)
                {
                    success((long)result.reward_num);
                }
            }, error =>
            {
                if (fail != null)
                {
                    fail(error);
                }
            }, watchAd ? 1 : 0, anim);
        }
    }
}
