using UnityEngine;

namespace Telnoza.Game.SDK {
    public class PersistenKeys {
        /// <summary>
        /// 重置时间
        /// </summary>
        public const string ResetDate = "RestDate";
    
        /// <summary>
        /// 格子信息
        /// </summary>
        public const string GridInfo = "GridInfo";
    
        /// <summary>
        /// 等级信息
        /// </summary>
        public const string LevelInfo = "LevelInfo";
    
        /// <summary>
        /// 等级经历时长
        /// </summary>
        public const string LevelDuration = "LevelDuration";
    
        /// <summary>
        /// 当前船只的空闲产金时长
        /// </summary>
        public const string ShipPrize = "ShipPrize";
    
        /// <summary>
        /// 历史最高
        /// </summary>
        public const string MaxLevel = "MaxLevel";
    
        /// <summary>
        /// 恢复升级时间
        /// </summary>
        public const string ShipLevelUpDuration = "ShipLevelUpDuration";
    
        /// <summary>
        /// 海怪
        /// </summary>
        public const string Fighter = "Fighter";
    
        /// <summary>
        /// 炮技能
        /// </summary>
        public const string CannonSkill = "CannonSkill";
    
        /// <summary>
        /// 任务信息
        /// </summary>
        public const string TaskInfo = "TaskInfo";
    
    
        /// <summary>
        /// 活动任务
        /// </summary>
        public const string TaskActivityInfo = "TaskActivityInfo";
    
        /// <summary>
        /// 当日转盘已经免费转了次数
        /// </summary>
        public const string DailyFreeSpinCount = "DailyFreeSpinCount";
    
        /// <summary>
        /// 当日视频领取免费转盘次数
        /// </summary>
        public const string DailyVideoFreeSpinCount = "DailyVideoFreeSpinCount";
    
        /// <summary>
        /// 转盘下一次收入倍数
        /// </summary>
        public const string FreeSpinNextMul = "FreeSpinNextMul";
    
        //宇宙
        /// <summary>
        /// 章节领取记录
        /// </summary>
        public const string UniverseChapterRewards = "UniverseChapterRewards";
    
        /// <summary>
        /// 解锁的章节
        /// </summary>
        public const string PassUniverse = "PassUniverse";
    
        /// <summary>
        /// 宇宙信息
        /// </summary>
        public const string Universe = "Universe";
    
        /// <summary>
        /// 有宇宙宝箱奖励
        /// </summary>
        public const string HasUniverseReward = "HasUniverseReward";
    
        /// <summary>
        /// 引导的步骤
        /// </summary>
        public const string GuideStep = "GuideStep";

        public const string MyInvitePersonRedDotShow = "MyInvitePersonRedDotShow";

        /// <summary>
        /// 每日签到
        /// </summary>
        public const string DailyOnline = "DailyOnline";
        
        
        public const string v112_sign_reward_ab = "v112_sign_reward_ab";
        public const string v112_online_reward_ab = "v112_online_reward_ab";
    
        /// <summary>
        /// 最后一次在线领取单位分钟
        /// </summary>
        public const string LastOnlineRewardMinute = "LastOnlineRewardMinute";
    
        /// <summary>
        /// 大额宝箱已经领取多少次了
        /// </summary>
        public const string BigGiftOpenCount = "BigGiftOpenCount";
        
        ///炮台加速次数
        public const string AttackSpeedMultCount = "AttackSpeedMultCount";
        
        ///炮台自动合并次数
        public const string AutoMergeCount = "AutoMergeCount";

        ///4+级以上战士自动上阵-根据时间实时开关
        public const string AutoFigterSkillCount = "AutoFigterSkillCount";

        ///转盘玩了多少次，决定幸运星期几再出票
        public const string SpinWheelCount = "SpinWheelCount";

        ///付费购买buffer次数：为30分钟限制，1小时限制的炮台加速、balance渐增进度提升、起始货币产量提升
        public const string BufferDiamondCostTimes = "BufferDiamondCostTimes";

        ///是否已经显示free twist 红点
        public const string FreeDrawShowedRedDot = "FreeDrawShowedRedDot";
        ///记录自由转盘大转盘产出消耗的主城关卡数量
        public const string FreeDrawCostStageCount = "FreeDrawCostStageCount";
        public const string GuideCannonSkillDone = "GuideCannonSkillDone";
        public const string SkipWithDrawGuide = "SkipWithDrawGuide";

        /// <summary>
        /// 每日拉起3次pg充值推荐 - hex
        /// </summary>
        public const string DailyPgRecommendTimes = "DailyPgRecommendTimes";
        /// <summary>
        /// 每日拉起3次pg充值推荐 - - hex
        /// </summary>
        public const string DailyWamRecommendTimes = "DailyWamRecommendTimes";
        /// <summary>
        /// 玩家每日通关的炮塔数量验证是否有解锁的相应佣金页面
        /// </summary>
        public const string DailyPassStageTimes = "DailyPassStageTimes";
        
        /// <summary>
        /// 每日平台是否玩了 pg - hex
        /// </summary>
        public const string DailyPlayPG = "DailyPlayPG";
        
        /// <summary>
        /// 每日平台是否玩了 wam - hex
        /// </summary>
        public const string DailyPlayWAM = "DailyPlayWAM";
        
        /// <summary>
        /// 每日红包解锁转盘 -hex
        /// </summary>
        public const string TechUnlockShow = "TechUnlockShow";
        /// <summary>
        /// 每日黑金转盘接广告
        /// </summary>
        public const string DailyAutoPopFreeSpinShowed = "DailyAutoPopFreeSpinShowed";
        
        /// <summary>
        /// 幸运宝箱是否刷新
        /// </summary>
        public const string IsSmallLuckyBoxSpawned = "IsSmallLuckyBoxSpawned";

        /// <summary>
        /// 每日红包任务小红点上次展示时间-hex
        /// </summary>
        public const string LocalMergeCannonRedCoin = "LocalMergeCannonRedCoin";
        
        /// <summary>
        /// 每日红包任务小红点上次上报服务器时间戳-hex
        /// </summary>
        public const string LastUploadMergeCannonRedCoinTime = "LastUploadMergeCannonRedCoinTime";
        public const string SevenDayTaskState = "SevenDayTaskState";
        public const string SevenDayTaskProgress = "SevenDayTaskProgress";

        public const string DailyWithDrawRecommendShowedTimes = "DailyWithDrawRecommendShowedTimes";
        
        /// <summary>
        /// 玩家上次退出游戏时的最后抽成段倒计时时间-hex
        /// </summary>
        public const string Last30WithdrawRemainSecond = "Last30WithdrawRemainSecond";
        
        ///上次的100人排行榜参赛玩家
        public const string OneHundredRankers = "OneHundredRankers";
        
        public const string DailyOneHundredShowed = "DailyHundredShowed";
        
        /// <summary>
        /// 玩家刷新的幸运宝箱数量
        /// </summary>
        public const string luckbagCount = "luckbagCount";
        /// <summary>
        /// 一次性cash 推荐
        /// </summary>
        public const string OnceCashRecommend = "OnceCashRecommend";

        /// <summary>
        /// cronfig开启, cash峰会和闯关赛红点累计展示一次
        /// </summary>
        public const string DailyCashRedDotShowed = "DailyCashRedDotShowed";

        /// <summary>
        /// 每日峰会推荐弹窗上限
        /// </summary>
        public const string DailySpringRaceWithDrawRecommendShowedCount = "DailySpringRaceWithDrawRecommendShowedCount";

        /// <summary>
        /// cash峰会页面有入口显示的时候 打开cash峰会 累计弹出flopCash页面 平台未玩过wam 统计
        /// </summary>
        public const string DailySpringRaceQmRecommendShowedCount = "DailySpringRaceQmRecommendShowedCount";

        /// <summary>
        /// 要求每天的第一次进入闯关赛准备场弹出后台充值推荐面板
        /// </summary>
        public const string DailyShowWamDlg = "DailyShowWamDlg";

        /// <summary>
        /// online reward 领取红包提示,
        /// </summary>
        public const string DailyOnlineRedPackageCanReceiveMaxStage = "DailyOnlineRedPackageCanReceiveMaxStage";

        /// <summary>
        /// 玩家弹出峰会入口推荐记录是否已经弹出过
        /// </summary>
        public const string PlayOnceSpring = "PlayOnceSpring";
        
        /// <summary>
        /// 每日峰会弹出入口推荐
        /// </summary>
        public const string DailyShowCashRecommend = "DailyShowCashRecommend";
            
        /// <summary>
        /// 牛车头像
        /// </summary>
        public const string SelectedCowAvatar = "SelectedCowAvatar";
        
        /// <summary>
        /// cash难度
        /// </summary>
        public const string CashDifficulty = "CashDifficulty";
        /// <summary>
        /// 新手红包过期时间
        /// </summary>
        public const string CashNewUserRedPackageEndTime = "CashNewUserRedPackageEndTime";
        /// <summary>
        /// 当日限时cash关闭入口
        /// </summary>
        public const string DailyLimitedCashCloseTips = "DailyLimitedCashCloseTips";
    }
}
