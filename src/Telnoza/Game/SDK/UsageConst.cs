namespace Telnoza.Game.SDK
{
    /// <summary>
    /// 埋点常量
    /// </summary>
    public class UsageConst
    {
        /////////////////////////////////////////////////
        // 广告打点
        /////////////////////////////////////////////////
        /// <summary>
        /// 个性化弹窗-点击
        /// </summary>
        public const string pv_starMapPopClick = "pv_starMapPopClick"; // 各参数对应的含义如下：1、弹窗名称；2、点击内容;3、string场景

        /// <summary>
        /// 点击完成星图章节
        /// </summary>
        public const string pv_starMapCompleteChapter = "pv_starMapCompleteChapter"; // 章节数，Int类型

        /// <summary>
        /// 个性化弹窗-点击-红包
        /// </summary>
        public const string pv_starMapRedPacketPopClick = "pv_starMapRedPacketPopClick";//不带参数

        /// <summary>
        /// 红包获取成功
        /// </summary>
        public const string v_count_starMapGetReward1Close = "v_count_starMapGetReward1Close"; // 点击次数，累计的最大点击次数

        /// <summary>
        /// 红包获取成功并关闭新手红包获得弹窗
        /// </summary>
        public const string v_starMapRedPacketGetSuccessfully = "v_starMapRedPacketGetSuccessfully"; // 累计获取到的钱币数目

        /// <summary>
        /// 领取奖品（兑换奖品详情弹窗）所有兑换按钮的点击
        /// </summary>
        public const string v_item_prizeDetailexchangeBottonClick = "v_item_prizeDetailexchangeBottonClick"; // Int类型 - 所兑换的item数量

        public const string v_source_myLotteryYardPopShowNow = "v_source_myLotteryYardPopShowNow"; // 抽奖弹窗出现

        public const string v_source_myLotteryYardPopShowLast = "v_source_myLotteryYardPopShowLast"; // 关闭抽奖弹窗

        /// <summary>
        /// 看广告点击
        /// </summary>
        public const string pv_lotteryYardForFreePopAdClick = "pv_lotteryYardForFreePopAdClick"; // int类型

        /// <summary>
        /// 启动一场新的游戏
        /// </summary>
        public const string pv_mineStartGame = "pv_mineStartGame"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战胜利
        /// </summary>
        public const string v_mineWin = "v_mineWin"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战失利
        /// </summary>
        public const string v_mineFail = "v_mineFail"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战复活弹窗出现
        /// </summary>
        public const string pv_mineResurrectionShow = "pv_mineResurrectionShow"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战复活弹窗广告点击
        /// </summary>
        public const string pv_mineResurrectionClick = "pv_mineResurrectionClick"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战次数弹窗出现
        /// </summary>
        public const string pv_mineGainNumberOfGamesPopShow = "pv_mineGainNumberOfGamesPopShow"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战次数弹窗广告点击
        /// </summary>
        public const string pv_mineGainNumberOfGamesAdClick = "pv_mineGainNumberOfGamesAdClick"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战游戏中点击队列中的方格
        /// </summary>
        public const string pv_mineClick = "pv_mineClick"; // 星际战舰等级

        /// <summary>
        /// 指雷战游戏中点击方格打开，显示来自星际战舰的炮火
        /// 指雷战游戏中点击方格打开，显示来自敌人的炮火
        /// 指雷战游戏中点击方格打开，显示的奖励文本
        /// 指雷战游戏中点击方格打开，显示获得的金币奖励
        /// </summary>
        public const string pv_mineClickToShow = "pv_mineClickToShow"; // 方格数字

        /// <summary>
        /// 指雷战获得额外任务时
        /// </summary>
        public const string pv_mineTaskToShow = "pv_mineTaskToShow"; // 方格数字

        /// <summary>
        /// 指雷战游戏奖励出现广告
        /// </summary>
        public const string pv_mineRewardShow = "pv_mineRewardShow"; // 方格数字

        /// <summary>
        /// 指雷战游戏奖励点击广告
        /// </summary>
        public const string pv_mineRewardAdClick = "pv_mineRewardAdClick"; // 方格数字

        /// <summary>
        /// 指雷战游戏奖励领取
        /// </summary>
        public const string pv_mineGetReward = "pv_mineGetReward"; // 方格数字

        /// <summary>
        /// 指雷战游戏奖励三倍领取
        /// </summary>
        public const string pv_mineTripleGetReward = "pv_mineTripleGetReward"; // 方格数字

        /// <summary>
        /// 指雷战中途退出弹窗是否显示
        /// </summary>
        public const string pv_exitHalfwayShow = "pv_exitHalfwayShow"; // int类型, 星际战舰的等级

        /// <summary>
        /// 指雷战中途退出弹窗点击退出
        /// </summary>
        public const string pv_exitHalfwayClick = "pv_exitHalfwayClick"; // int类型, 星际战舰的等级

        /// <summary>
        /// 0元抽奖弹窗出现 - 弹窗ID
        /// </summary>
        public const string pv_zeroLotteryPopShow = "pv_zeroLotteryPopShow";

        /// <summary>
        /// 奖品详情弹窗出现 - 商品id
        /// </summary>
        public const string v_item_prizeDetailPopShow = "v_item_prizeDetailPopShow";

        public const string pv_lotteryYardForFreePopShow = "pv_lotteryYardForFreePopShow";

        /// <summary>
        /// 立即开奖 - item id
        /// </summary>
        public const string v_item_immediateLotteryButtonClick = "v_item_immediateLotteryButtonClick";

        /// <summary>
        /// 提高概率 - item id
        /// </summary>
        public const string v_item_increaseRateButtonClick = "v_item_increaseRateButtonClick";

        /// <summary>
        /// 奖品详情内立即开奖按钮 - item id
        /// </summary>
        public const string v_item_prizeDetailImmediateLotteryButtonClick = "v_item_prizeDetailImmediateLotteryButtonClick";

        /// <summary>
        /// 奖品详情提高概率 - item id
        /// </summary>
        public const string v_prizeDetailIncraseRateBottonClick = "v_prizeDetailIncraseRateBottonClick";

        /// <summary>
        /// 我的抽奖领取 - item id
        /// </summary>
        public const string v_item_lotteryYardGet = "v_item_lotteryYardGet";

        /// <summary>
        /// 兑换中心获取 - item id
        /// </summary>
        public const string v_item_winningPrize = "v_item_winningPrize";

        /// <summary>
        /// 小关闯关失败 - 星际战舰等级
        /// </summary>
        public const string v_gameSmallLevel_failPopShow = "v_gameSmallLevel_failPopShow";

        /// <summary>
        /// 跳转到角色界面
        /// </summary>
        public const string pv_failPopSkipRole = "pv_failPopSkipRole";

        /// <summary>
        /// 跳转到星际战舰界面
        /// </summary>
        public const string pv_failPopSkipWarship = "pv_failPopSkipWarship";

        /// <summary>
        /// 跳转到科技界面
        /// </summary>
        public const string pv_failPopSkipScience = "pv_failPopSkipScience";

        public const string pv_failPopCheckDoNotAppear = "pv_failPopCheckDoNotAppear";

        /// <summary>
        /// 小关闯关失败埋点
        /// </summary>
        public const string levelData = "levelData";

        /// <summary>
        /// UFO广告需要触发的关卡
        /// </summary>
        public const string pv_ufoRedCoinClick = "pv_ufoRedCoinClick";

        /// <summary>
        /// 打点UFO广告出现的时候红包数量
        /// </summary>
        public const string v_kind_ufoAppear = "v_kind_ufoAppear"; // （Int类型）

        /// <summary>
        /// 打点UFO入口点击的时候的UFO CD时间情况
        /// </summary>
        public const string v_kind_ufoEntranceClick = "v_kind_ufoEntranceClick"; // （Int类型）

        public const string v_kind_ufoGetClick = "v_kind_ufoGetClick"; // （Int类型）

        /// <summary>
        /// 红包签到-广告点击成功
        /// </summary>
        public const string v_day_redCoinSignInADSuccess = "v_day_redCoinSignInADSuccess"; // （int类型）广告点击反馈成功的是第几天的

        /// <summary>
        /// 任务页-每日任务-广告点击成功
        /// </summary>
        public const string v_task_redCoinOnlineTaskADSuccess = "v_task_redCoinOnlineTaskADSuccess"; // （int类型）广告点击反馈成功的是哪一个任务

        /// <summary>
        /// 任务页-7日目标-广告点击成功
        /// </summary>
        public const string v_task_redCoinSignInADSuccess = "v_task_redCoinSignInADSuccess"; // （int类型）广告点击反馈成功的是哪一个任务

        public const string v_task_redCoin7DayAimsADSuccess = "v_task_redCoin7DayAimsADSuccess"; // （int类型）广告点击反馈成功的是哪一天的

        /// <summary>
        /// 商店页面幸运特惠广告-广告点击成功
        /// </summary>
        public const string v_shipLevel_shoppageADSuccess = "v_shipLevel_shoppageADSuccess"; // （int类型）是打开了什么船的礼包

        /// <summary>
        /// 活动奖励翻倍广告-广告点击成功
        /// </summary>
        public const string v_activityId_activityRewardDoubleADSuccess = "v_activityId_activityRewardDoubleADSuccess"; // （int类型）广告点击反馈成功的是哪个活动

        /// <summary>
        /// 角色升级获得钻石广告-广告点击成功
        /// </summary>
        public const string v_roleLevel_roleUpgradeGetDiamondADSuccess = "v_roleLevel_roleUpgradeGetDiamondADSuccess"; // （int类型）广告点击反馈成功的是哪个角色的角色id

        /// <summary>
        /// 科技升级获得钻石广告-广告点击成功
        /// </summary>
        public const string v_techId_techUpgradeGetDiamondADSuccess = "v_techId_techUpgradeGetDiamondADSuccess"; // （int类型）广告点击反馈成功的是哪个科技的科技id

        /// <summary>
        /// 首页金币不足购买按钮-广告点击成功
        /// </summary>
        public const string v_coinThis_homepageEasillyBuyADSuccess = "v_coinThis_homepageEasillyBuyADSuccess"; // （int类型）广告点击反馈成功的是打开了哪个机型机型id

        /// <summary>
        /// 红包页现金兑换-广告点击成功
        /// </summary>
        public const string v_redCoinbutton_redCoinCashADSuccess = "v_redCoinbutton_redCoinCashADSuccess"; // （string类型）是广告点击反馈成功是打开了哪个兑换档位

        /// <summary>
        /// 进行广告之前toast弹窗策划需要我们预留打点做数据验证
        /// </summary>
        public const string v_toastCheck_adBegin = "v_toastCheck_adBegin"; // （string类型）弹的是哪个广告

        /////////////////////////////////////////////////
        // 惊喜福袋统计
        /////////////////////////////////////////////////

        /// <summary>
        /// 惊喜福袋显示
        /// </summary>
        public const string pv_surprisedGiftEntranceShow = "pv_surprisedGiftEntranceShow";

        /// <summary>
        /// 惊喜福袋体现时领取或者点击奖励时弹出
        /// </summary>
        public const string v_count_surprisedGiftPopShow = "v_count_surprisedGiftPopShow"; // （int类型）当前累计领取的次数（次数为当前正在点击次数）

        /// <summary>
        /// 进行应用市场下载游戏的点击
        /// </summary>
        public const string v_appName_surprisedGiftInstallClick = "v_appName_surprisedGiftInstallClick"; // （string类型）要下载的appName

        /// <summary>
        /// 进行应用市场下载游戏的点击
        /// </summary>
        public const string v_appName_surprisedGiftExperienceClick = "v_appName_surprisedGiftExperienceClick"; // （string类型）要下载的appName

        /// <summary>
        /// 推广游戏的下载引导弹窗出现
        /// </summary>
        public const string v_appName_surprisedGiftGuidePopShow = "v_appName_surprisedGiftGuidePopShow"; // （string类型）要下载的appName

        /// <summary>
        /// 推广游戏的下载引导弹窗点击试玩
        /// </summary>
        public const string v_appName_surprisedGiftGuideExperienceClick = "v_appName_surprisedGiftGuideExperienceClick"; // （string类型）要下载的appName

        /// <summary>
        /// 推广游戏的奖励弹窗出现
        /// </summary>
        public const string v_appName_surprisedGiftAwardPopShow = "v_appName_surprisedGiftAwardPopShow"; // （string类型）要下载的appName

        /// <summary>
        /// 提现引导弹窗弹出
        /// </summary>
        public const string pv_guidingWithdrawalPopShow = "pv_guidingWithdrawalPopShow";

        /// <summary>
        /// 提现引导弹窗点击去提现
        /// </summary>
        public const string pv_guidingWithdrawalClick = "pv_guidingWithdrawalClick";

        /// <summary>
        /// 提现引导弹窗点击关闭
        /// </summary>
        public const string pv_guidingWithdrawalClose = "pv_guidingWithdrawalClose";

        /// <summary>
        /// 达到总广告数限制次数变化
        /// </summary>
        public const string pv_totalNumberOfAdsLimit = "pv_totalNumberOfAdsLimit"; // （int类型）数量变化了

        /// <summary>
        /// 玩家在线时长（单位：s）+游戏ID、渠道、版本号、用户ID、包体大小、内存大小、游戏开始时间、游戏结束时间
        /// </summary>
        public const string pv_userData = "pv_userData";

        /// <summary>
        /// 规则说明ruleId对应的具体规则可以在星图→会员等级中的点击弹窗查看
        /// </summary>
        public const string v_ruleId_gameRule = "v_ruleId_gameRule";

        /// <summary>
        /// 点击幸运电话
        /// </summary>
        public const string Fragment_Luckphone_Click = "Fragment_Luckphone_Click";

        /// <summary>
        /// 幸运电话界面弹出次数
        /// </summary>
        public const string Fragment_Luckphone_Show = "Fragment_Luckphone_Show";

        /// <summary>
        /// （int类型）新页面教程提示弹窗
        /// </summary>
        public const string Fragment_Luckphone_Tutorial_Guide_Show = "Fragment_Luckphone_Tutorial_Guide_Show"; // （int类型）新页面教程提示弹窗

        /// <summary>
        /// 新页面教程弹窗
        /// </summary>
        public const string Fragment_Luckphone_Tutorial_Show = "Fragment_Luckphone_Tutorial_Show";

        /// <summary>
        /// （int类型）充话费卡带按钮点击
        /// </summary>
        public const string Chargerent_Luckphone_Continue_Click = "Chargerent_Luckphone_Continue_Click"; // （String类型）充话费卡带按钮点击

        /// <summary>
        /// （int类型）幸运电话抽奖按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Draw_Click = "Fragment_Luckphone_Draw_Click"; // （int类型）幸运电话抽奖按钮点击

        /// <summary>
        /// 奖品界面返回按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Show_Back = "Fragment_Luckphone_Show_Back";

        /// <summary>
        /// 奖品界面分享到微信按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Show_Share = "Fragment_Luckphone_Show_Share";

        /// <summary>
        /// 奖品界面领取6opporunity按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Sixget_Click = "Fragment_Luckphone_Sixget_Click";

        /// <summary>
        /// 奖品界面领取10opporunity按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Tenget_Click = "Fragment_Luckphone_Tenget_Click";

        /// <summary>
        /// 幸运电话抽完奖发放成功
        /// </summary>
        public const string Fragment_Luckphone_Unlocked = "Fragment_Luckphone_Unlocked"; // （String类型）发放额度

        /// <summary>
        /// 奖品界面领取20opporunity按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Twenty_Click = "Fragment_Luckphone_Twenty_Click";

        /// <summary>
        /// 幸运电话显示按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Show_Click = "Fragment_Luckphone_Show_Click";

        /// <summary>
        /// 幸运电话推广位点击
        /// </summary>
        public const string Fragment_Luckphone_Rewards_Click = "Fragment_Luckphone_Rewards_Click"; // 充话费字符串（Xmonth）

        /// <summary>
        /// 广州移动支付的幸运电话按钮代码行为
        /// </summary>
        public const string Fragment_Luckphone_Guangzhou_Click = "Fragment_Luckphone_Guangzhou_Click";

        /// <summary>
        /// 奖品界面领取5opporunity按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Fiveget_Click = "Fragment_Luckphone_Fiveget_Click";

        /// <summary>
        /// 奖品界面领取12opporunity按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Twelveget_Click = "Fragment_Luckphone_Twelveget_Click";

        /// <summary>
        /// 奖品界面领取18opporunity按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Eighteenget_Click = "Fragment_Luckphone_Eighteenget_Click";

        /// <summary>
        /// 奖品界面领取30opporunity按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Thirtyget_Click = "Fragment_Luckphone_Thirtyget_Click";

        /// <summary>
        /// 幸运电话运气按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Luck_Click = "Fragment_Luckphone_Luck_Click";

        /// <summary>
        /// 奖励显示
        /// </summary>
        public const string Fragment_Rewards_Show = "Fragment_Rewards_Show";

        /// <summary>
        /// 满意度调查返回按钮点击
        /// </summary>
        public const string Fragment_Rewards_Back = "Fragment_Rewards_Back";

        /// <summary>
        /// 满意度调查填写选项点击
        /// </summary>
        public const string Fragment_Rewards_Click = "Fragment_Rewards_Click";

        /// <summary>
        /// Buff页面推广位金币显示
        /// </summary>
        public const string Fragment_Buff_Money_Show = "Fragment_Buff_Money_Show";

        /// <summary>
        /// Buff页面推广位金币点击
        /// </summary>
        public const string Fragment_Buff_Money_Click = "Fragment_Buff_Money_Click";

        /// <summary>
        /// Buff显示
        /// </summary>
        public const string Fragment_Buff_Show = "Fragment_Buff_Show";

        /// <summary>
        /// Buff界面开始游戏
        /// </summary>
        public const string Fragment_Buff_Use_Click = "Fragment_Buff_Use_Click";

        /// <summary>
        /// Buff点击
        /// </summary>
        public const string Fragment_Buff_Click = "Fragment_Buff_Click";

        /// <summary>
        /// Buff页面推广位chest显示
        /// </summary>
        public const string Fragment_Buff_Giftpackage_Giftbox_Show = "Fragment_Buff_Giftpackage_Giftbox_Show";

        /// <summary>
        /// Buff页面推广位金币显示
        /// </summary>
        public const string Fragment_Buff_Giftpackage_Money_Show = "Fragment_Buff_Giftpackage_Money_Show";

        /// <summary>
        /// Buff页面推广位chest点击
        /// </summary>
        public const string Fragment_Buff_Giftpackage_Giftbox_Click = "Fragment_Buff_Giftpackage_Giftbox_Click";

        /// <summary>
        /// Give界面推广位金币点击
        /// </summary>
        public const string Fragment_Buff_Giftpackage_Money_Click = "Fragment_Buff_Giftpackage_Money_Click";

        /// <summary>
        /// 没有奖励界面推广位弹窗出现
        /// </summary>
        public const string Fragment_Norewards_Show = "Fragment_Norewards_Show";

        /// <summary>
        /// 没有奖励界面推广位弹窗返回
        /// </summary>
        public const string Fragment_Norewards_Back = "Fragment_Norewards_Back";

        /// <summary>
        /// 没有奖励界面推广位弹窗Claim按钮点击
        /// </summary>
        public const string Fragment_Norewards_Click = "Fragment_Norewards_Click";

        /// <summary>
        /// 没有机会弹窗出现
        /// </summary>
        public const string Fragment_Nochance_Show = "Fragment_Nochance_Show";

        /// <summary>
        /// 没有机会弹窗返回
        /// </summary>
        public const string Fragment_Nochance_Back = "Fragment_Nochance_Back";

        /// <summary>
        /// 没有机会弹窗Home按钮点击
        /// </summary>
        public const string Fragment_Nochance_Home_Click = "Fragment_Nochance_Home_Click";

        /// <summary>
        /// 机会不足弹窗出现
        /// </summary>
        public const string Fragment_Insufficient_Show = "Fragment_Insufficient_Show";

        /// <summary>
        /// 机会不足弹窗返回
        /// </summary>
        public const string Fragment_Insufficient_Back = "Fragment_Insufficient_Back";

        /// <summary>
        /// 机会不足弹窗点击
        /// </summary>
        public const string Fragment_Insufficient_Click = "Fragment_Insufficient_Click";

        /// <summary>
        /// 兑换弹窗出现
        /// </summary>
        public const string Fragment_Exchange_Show = "Fragment_Exchange_Show";

        /// <summary>
        /// 兑换弹窗返回
        /// </summary>
        public const string Fragment_Exchange_Back = "Fragment_Exchange_Back";

        /// <summary>
        /// 兑换弹窗点击
        /// </summary>
        public const string Fragment_Exchange_Click = "Fragment_Exchange_Click";

        /// <summary>
        /// 每个月第一次获得机会道数
        /// </summary>
        public const string Fragment_Chance_Update = "Fragment_Chance_Update"; // （int类型）获得的机会数

        /// <summary>
        /// 每个月第一个点击幸运按钮以及后边抽到次数的总数
        /// </summary>
        public const string Fragment_Get_Update = "Fragment_Get_Update"; // （string类型）XX抽到几了

        /// <summary>
        /// 每月初次进入的时候
        /// </summary>
        public const string Fragment_Chance_First = "Fragment_Chance_First"; // （int类型）获得的机会数

        /// <summary>
        /// 每月进入领取的总次数
        /// </summary>
        public const string Fragment_Get_First = "Fragment_Get_First"; // （string类型）XX抽到几了

        /// <summary>
        /// 黄页注册按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Regist_Click = "Fragment_Luckphone_Regist_Click"; // 预留字段

        /// <summary>
        /// 黄页注册成功按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Regist_Sucess_Click = "Fragment_Luckphone_Regist_Sucess_Click"; // 预留字段

        /// <summary>
        /// 黄页注册成功七日签到页面展示
        /// </summary>
        public const string Fragment_Luckphone_Regist_Sucess_Seven_Show = "Fragment_Luckphone_Regist_Sucess_Seven_Show"; // 预留字段

        /// <summary>
        /// 黄页注册成功七日签到页面关闭按钮点击
        /// </summary>
        public const string Fragment_Luckphone_Regist_Sucess_Seven_Close = "Fragment_Luckphone_Regist_Sucess_Seven_Close"; // 预留字段

        /// <summary>
        /// 签到提醒按钮出现次数 => 单位/次
        /// </summary>
        public const string Chargerent_SignIn_Remind_Show = "Chargerent_SignIn_Remind_Show";

        /// <summary>
        /// 签到提醒按钮点击
        /// </summary>
        public const string Chargerent_SignIn_Remind_Click = "Chargerent_SignIn_Remind_Click";

        /// <summary>
        /// 瓜幸运活动页面出现
        /// </summary>
        public const string Luckydraw_Task_Reward = "Luckydraw_Task_Reward";

        /// <summary>
        /// 瓜幸运活动页面任务完成
        /// </summary>
        public const string Luckydraw_Task_Complete = "Luckydraw_Task_Complete";

        /// <summary>
        /// （int类型）瓜幸运活动页面按钮出现次数 => 单位/次
        /// </summary>
        public const string Luckydraw_Active_First_Free = "Luckydraw_Active_First_Free"; // （int类型）瓜幸运活动页面按钮出现次数 => 单位/次

        /// <summary>
        /// 幸运活动页面按钮点击
        /// </summary>
        public const string Luckydraw_Active_First_Free_Click = "Luckydraw_Active_First_Free_Click";

        /// <summary>
        /// 首页右下角充话费图标出现
        /// </summary>
        public const string Chargerent_Homepage_TV_Show = "Chargerent_Homepage_TV_Show";

        /// <summary>
        /// 首页右下角充话费气泡出现
        /// </summary>
        public const string Chargerent_Homepage_TV_Bubble_Show = "Chargerent_Homepage_TV_Bubble_Show";

        /// <summary>
        /// 首页右下角充话费气泡点击
        /// </summary>
        public const string Chargerent_Homepage_TV_Bubble_Click = "Chargerent_Homepage_TV_Bubble_Click";

        /// <summary>
        /// 首页右下角充话费图标点击
        /// </summary>
        public const string Chargerent_Homepage_TV_Click = "Chargerent_Homepage_TV_Click";

        /// <summary>
        /// 首页进入一键御魂为主的关卡次数
        /// </summary>
        public const string Chargerent_Homepage_TV_Crazy_Show = "Chargerent_Homepage_TV_Crazy_Show";

        /// <summary>
        /// 首页进入神秘战舰为主的关卡次数
        /// </summary>
        public const string Chargerent_Homepage_TV_Mysteriousbox_Show = "Chargerent_Homepage_TV_Mysteriousbox_Show";

        /// <summary>
        /// 首页进入自动合成UFO的关卡次数
        /// </summary>
        public const string Chargerent_Homepage_TV_AutoMerge_Show = "Chargerent_Homepage_TV_AutoMerge_Show";

        /// <summary>
        /// 通知栏出现
        /// </summary>
        public const string Push_Bar_Show = "Push_Bar_Show";

        /// <summary>
        /// 通知栏点击
        /// </summary>
        public const string Push_Bar_Click = "Push_Bar_Click";

        /// <summary>
        /// 关闭弹出的消息后点击签到还是游戏
        /// </summary>
        public const string Push_Daily_Sign_Status = "Push_Daily_Sign_Status"; // （Int类型） 0 游戏 1 签到

        /// <summary>
        /// （int类型）大转盘按钮出现
        /// </summary>
        public const string Level_TurntableA_Show = "Level_TurntableA_Show"; // （int类型）大转盘按钮出现

        /// <summary>
        /// 大转盘按钮点击
        /// </summary>
        public const string Level_TurntableA_Click = "Level_TurntableA_Click";

        /// <summary>
        /// 大转盘按钮获得奖励情况
        /// </summary>
        public const string Level_TurntableA_Reward = "Level_TurntableA_Reward"; // （int 类型） 0 进入关卡 1 转盘奖励

        /// <summary>
        /// （int类型） 关卡类型按钮
        /// </summary>
        public const string Level_TurntableB_Show = "Level_TurntableB_Show"; // （int类型） 关卡类型按钮

        /// <summary>
        /// 大转盘按钮点击
        /// </summary>
        public const string Level_TurntableB_Click = "Level_TurntableB_Click";

        /// <summary>
        /// 大转盘按钮获得奖励情况
        /// </summary>
        public const string Level_TurntableB_Reward = "Level_TurntableB_Reward"; // （int 类型） 0 进入关卡 1 转盘奖励

        /// <summary>
        /// 视频广告看完结算
        /// </summary>
        public const string Video_Finish = "pv_videoFinish"; // 单位是播放是否成功 int型 1为成功 - 满足的现象 填0

        /// <summary>
        /// 视频广告关闭
        /// </summary>
        public const string Video_Close = "pv_videoClose"; // 单位是播放是否成功 int型 1为成功 - 满足的现象 填0

        /// <summary>
        /// 视频广告播放失败
        /// </summary>
        public const string pv_videoFailure = "pv_videoFailure"; // 单位是播放是否成功 int型 1为成功 - 满足的现象 填0

        /// <summary>
        /// Debug模式下看广告埋点
        /// </summary>
        public const string pv_DebugSeeAD = "pv_DebugSeeAD";


        /// <summary>
        /// 授权页显示
        /// </summary>
        public const string Allow_Authorize_Show = "Allow_Authorize_Show"; // 授权页显示

        /// <summary>
        /// 授权页按钮点击
        /// </summary>
        public const string Allow_Authorize_Ok = "Allow_Authorize_Ok";

        /// <summary>
        /// 授权页关闭按钮点击
        /// </summary>
        public const string Allow_Authorize_Close = "Allow_Authorize_Close";

        /// <summary>
        /// 新用户引导第一天到第N天领取进来的打点情况（第一天最重要）
        /// </summary>
        public const string Fragment_Luckphone_Regist_Nextdaypage_Show = "Fragment_Luckphone_Regist_Nextdaypage_Show"; // 预留字段

        /// <summary>
        /// 任务页出现
        /// </summary>
        public const string Luckydraw_Task_Show = "Luckydraw_Task_Show";

        /// <summary>
        /// 任务页面transfer按钮点击
        /// </summary>
        public const string Luckydraw_Task_Click = "Luckydraw_Task_Click";//预留字段，不传

        /// <summary>
        /// 领取成功页打点曝光
        /// </summary>
        public const string v_errorcode_errorcodePopShow = "v_errorcode_errorcodePopShow";
        /// <summary>
        /// 领取成功页打点点击反馈
        /// </summary>
        public const string pv_errorcodeFeedbackClick = "pv_errorcodeFeedbackClick";
        /// <summary>
        /// 领取成功页打点点击QA
        /// </summary>
        public const string pv_errorcodeQAClick = "pv_errorcodeQAClick";

        /// <summary>
        /// 触发buff，并发生时间改变时触发
        /// </summary>
        public const string pv_buff_change_system_time = "pv_buff_change_system_time";

        /// <summary>
        /// 描述弹窗
        /// </summary>
        public const string v_des_systemDescriptionPopShow = "v_des_systemDescriptionPopShow";//打开的是哪个描述弹窗

        /// <summary>
        /// 疯狂彩蛋点击或出现打点  用于区分是显示还是点击
        /// </summary>
        public const string pv_coloredeggHomepageShow = "pv_coloredeggHomepageShow";

        /// <summary>
        /// 疯狂彩蛋点击或出现打点  用于区分是显示还是点击
        /// </summary>
        public const string pv_coloredeggHomepageClick = "pv_coloredeggHomepageClick";

        /// <summary>
        /// 疯狂彩蛋广告按钮点击打点
        /// </summary>
        public const string pv_coloredeggPopupAdClick = "pv_coloredeggPopupAdClick";

        /// <summary>
        /// 疯狂彩蛋弹框跳转打点
        /// </summary>
        public const string pv_coloredeggPopupJumpTo = "pv_coloredeggPopupJumpTo";

        /// <summary>
        /// 领取疯狂彩蛋礼包打点
        /// </summary>
        public const string v_reward_coloredeggGetReward = "v_reward_coloredeggGetReward";

        public const string v_redEnvelopeCurrency = "v_redEnvelopeCurrency";

        /// <summary>
        /// 新版红包页面显示
        /// </summary>
        public const string v_day_newRedPacketShow = "v_day_newRedPacketShow";

        /// <summary>
        /// 新版红包页面任务完成
        /// </summary>
        public const string v_task_newRedPacketTaskComplete = "v_task_newRedPacketTaskComplete";

        /// <summary>
        /// 新版红包页面任务领取
        /// </summary>
        public const string v_task_newRedPacketTaskGetClick = "v_task_newRedPacketTaskGetClick";

        /// <summary>
        /// 新版红包页面提现填写弹窗曝光
        /// </summary>
        public const string pv_newRedPacketWithdrawPopShow = "pv_newRedPacketWithdrawPopShow";

        /// <summary>
        /// 新版红包页面提现填写弹窗微信登录-邮箱点击
        /// </summary>
        public const string pv_newRedPacketWithdrawPopLogIn = "pv_newRedPacketWithdrawPopLogIn";

        /// <summary>
        /// 支付宝登陆弹窗点击登录
        /// </summary>
        public const string v_redCoin_newRedPacketWithdrawPopClick = "v_redCoin_newRedPacketWithdrawPopClick";

        /// <summary>
        /// 新版红包页面提现成功
        /// </summary>
        public const string v_day_newRedPacketWithdrawSuccess = "v_day_newRedPacketWithdrawSuccess";


        /// <summary>
        /// 升级到目标等级，确认成功之后
        /// </summary>
        public const string v_grade_shareOutBonusUpGraderSuccessfully = "v_grade_shareOutBonusUpGraderSuccessfully"; // （int）等级数

        /// <summary>
        /// “分红”星级提高弹框完成
        /// </summary>
        public const string v_grade_shareOutBonusGetStarPopShow = "v_grade_shareOutBonusGetStarPopShow";

        /// <summary>
        /// 成功领取星级提升礼包
        /// </summary>
        public const string v_grade_shareOutBonusGetRewardSuccessfully = "v_grade_shareOutBonusGetRewardSuccessfully";

        /// <summary>
        /// 进入限时开奖立即开奖
        /// </summary>
        public const string v_number_shareOutBonusLuckDrawClick = "v_number_shareOutBonusLuckDrawClick";

        /// <summary>
        /// “分红”页面，完成签到
        /// </summary>
        public const string v_day_shareOutBonusSignIn = "v_day_shareOutBonusSignIn";

        /// <summary>
        /// “分红”-红包页中的兑现按钮被点击
        /// </summary>
        public const string pv_withdrawShareOutBonusClick = "pv_withdrawShareOutBonusClick";

        /// <summary>
        /// 页面曝光
        /// </summary>
        public const string v_where_AppWallShow = "v_where_AppWallShow";

        /// <summary>
        /// 点击反馈
        /// </summary>
        public const string v_where_AppWallClick = "v_where_AppWallClick";

        /// <summary>
        /// 达帮列表拉取成功,内容:拉取应用墙成功（通过游戏上报有安全保证）拉取应用墙失败
        /// </summary>
        public const string Appwall_Entrance_AD_Request_Status = "Appwall_Entrance_AD_Request_Status";

        /// <summary>
        /// 触发赚取矿石白色浮层点击去往玩游戏迪拜
        /// </summary>
        public const string pv_getOreEverydayGoGameClick = "pv_getOreEverydayGoGameClick";

        /// <summary>
        /// 矿石记录弹窗已领取达帮应用墙四个任务，打出此点（应用墙解锁）
        /// </summary>
        public const string pv_appWallDeblock = "pv_appWallDeblock";

        /// <summary>
        /// 红包页，赚取矿石白色弹窗触发出现
        /// </summary>
        public const string v_way_getOreEverydayPopShow = "v_way_getOreEverydayPopShow";

        /// <summary>
        /// 绑定填写资料是否显示
        /// </summary>
        public const string pv_WithdrawPopLogInShow = "pv_WithdrawPopLogInShow";

        /// <summary>
        /// 新解锁曝光
        /// </summary>
        public const string pv_bringNewUnlock = "pv_bringNewUnlock";

        /// <summary>
        /// 带新有好友弹窗出现
        /// </summary>
        public const string v_friend_bringNewFirstPopShow = "v_friend_bringNewFirstPopShow";

        /// <summary>
        /// 带新二次填写弹窗出现
        /// </summary>
        public const string v_count_bringNewSecondPopShow = "v_count_bringNewSecondPopShow";

        /// <summary>
        /// 带新会员充值兑早周开启两个前置条件满足之后，触发弹窗时执行
        /// </summary>
        public const string v_money_bringNewWithdrawClick = "v_money_bringNewWithdrawClick";

        /// <summary>
        /// 带新界面-可用提现额-邀请按钮
        /// </summary>
        public const string v_where_bringNewInviteClick = "v_where_bringNewInviteClick";

        /// <summary>
        /// 达到上限弹窗出现
        /// </summary>
        public const string pv_bringNewUpperLimitShow = "pv_bringNewUpperLimitShow";

        /// <summary>
        /// 登陆弹窗微信登录
        /// </summary>
        public const string v_checkIf_bringNewLoginPopClick = "v_checkIf_bringNewLoginPopClick";

        /// <summary>
        /// 登陆弹窗出现
        /// </summary>
        public const string pv_bringNewLoginPopShow = "pv_bringNewLoginPopShow";

        /// <summary>
        /// 邀请有益弹窗出现
        /// </summary>
        public const string v_userIdNew_bringNewFriendAppear = "v_userIdNew_bringNewFriendAppear";

        /// <summary>
        /// 累计兑现和账户红包金额减去初始金额达到600元后触发
        /// </summary>
        public const string v_redCoinCashOut_newWithdrawUnlock = "v_redCoinCashOut_newWithdrawUnlock";

        /// <summary>
        /// 提现无限上限达到满足条件前置条件后触发
        /// </summary>
        public const string v_ecpm_withdrawInfiniteUpperLimitTrigger = "v_ecpm_withdrawInfiniteUpperLimitTrigger";

        /// <summary>
        /// 3处电商统一展现埋点
        /// </summary>
        public const string pv_ecommerceShow = "pv_ecommerceShow";

        /// <summary>
        /// 3处电商统一展现埋点
        /// </summary>
        public const string pv_ecommerceClick = "pv_ecommerceClick";

        /// <summary>
        /// 淘宝是否安装在点击淘宝入口时打点
        /// </summary>
        public const string v_taobao_taobaoInstalled = "v_taobao_taobaoInstalled";

        /// <summary>
        /// （int类型） 首页福利购入口代码行为
        /// </summary>
        public const string pv_homePageWelfarePurchaseClick = "pv_homePageWelfarePurchaseClick";

        /// <summary>
        /// （int类型） 新人折扣专区弹窗出现代码位置
        /// </summary>
        public const string v_money_freePurchasePopShow = "v_money_freePurchasePopShow";

        /// <summary>
        /// （int类型） 暂不购买按钮点击
        /// </summary>
        public const string v_money_freePurchaseGiveUpClick = "v_money_freePurchaseGiveUpClick";

        /// <summary>
        /// （int类型） 购买价格点击
        /// </summary>
        public const string v_money_freePurchasePriceDescriptionClick = "v_money_freePurchasePriceDescriptionClick";

        /// <summary>
        /// （int类型） 详情兑换按钮点击
        /// </summary>
        public const string v_money_freePurchaseDetailExchangeClick = "v_money_freePurchaseDetailExchangeClick";

        /// <summary>
        /// （int类型） 矿石不足弹窗出现
        /// </summary>
        public const string pv_freePurchaseOreLackPopShow = "pv_freePurchaseOreLackPopShow";

        /// <summary>
        /// （int类型） 兑换按钮点击
        /// </summary>
        public const string pv_freePurchaseOreLackExchangeCLick = "pv_freePurchaseOreLackExchangeCLick";

        /// <summary>
        /// （Int类型） 获取矿石按钮点击
        /// </summary>
        public const string pv_freePurchaseOreLackGetOreCLick = "pv_freePurchaseOreLackGetOreCLick";

        /// <summary>
        /// （Int类型） 提现次数不足弹窗出现
        /// </summary>
        public const string pv_freePurchaseWIthdrawRunOutPopShow = "pv_freePurchaseWIthdrawRunOutPopShow";

        /// <summary>
        /// （Int类型） 兑换按钮点击
        /// </summary>
        public const string pv_freePurchaseWIthdrawRunOutExchangeCLick = "pv_freePurchaseWIthdrawRunOutExchangeCLick";

        /// <summary>
        /// （Int类型） 获取矿石按钮点击
        /// </summary>
        public const string pv_freePurchaseWIthdrawRunOutGetOreCLick = "pv_freePurchaseWIthdrawRunOutGetOreCLick";

        /// <summary>
        /// 第一期（齐天定制）超值好物首页入口曝光
        /// </summary>
        public const string shop_exchange_entrance_module_view = "shop_exchange_entrance_module_view";

        /// <summary>
        /// 第一期（齐天定制）超值好物首页入口点击
        /// </summary>
        public const string shop_exchange_entrance_action_click = "shop_exchange_entrance_action_click";

        /// <summary>
        /// 第二期（破晓大佬上新）超值好物首页入口曝光
        /// </summary>
        public const string shop_reader_new_shopping_module_view = "shop_reader_new_shopping_module_view";

        /// <summary>
        /// 第二期（破晓大佬上新）超值好物首页入口点击
        /// </summary>
        public const string shop_passionate_starcraft_new_shopping_action_click = "shop_passionate_starcraft_new_shopping_action_click";

        /// <summary>
        /// 十倍归来入口显示
        /// </summary>
        public const string tenTimesReturnEntrance = "tenTimesReturnEntrance";

        /// <summary>
        /// 十倍归来页面打开
        /// </summary>
        public const string tenTimesReturnShow = "tenTimesReturnShow";

        /// <summary>
        /// 十倍归来存成功
        /// </summary>
        public const string tenTimesReturnStoreSuccessfully = "tenTimesReturnStoreSuccessfully";


        /// <summary>
        /// 十倍归来领取成功
        /// </summary>
        public const string tenTimesReturnReceiveSuccessfully = "tenTimesReturnReceiveSuccessfully";

        /// <summary>
        /// 印钱更多页面曝光
        /// </summary>
        public const string tenTimesReturnMoreMoneyShow = "tenTimesReturnMoreMoneyShow";

        /// <summary>
        /// 商城更多页面曝光
        /// </summary>
        public const string tenTimesReturnMoreMallShow = "tenTimesReturnMoreMallShow";

        /// <summary>
        /// 高消费玩家立即领取爱心金额触发弹窗后调用
        /// </summary>
        public const string tenTimesReturnGetMoney = "tenTimesReturnGetMoney";


        /// <summary>
        /// （已弃用，逻辑层使用SodexoConfig配置）红包兑换时 敦煌页面展示时点击按钮
        /// </summary>
        public static readonly string BTN_AD_SHOULD_SHOWN = "BTN_AD_SHOULD_SHOWN";//展示时（点击按钮时）

        /// <summary>
        /// （已弃用，逻辑层使用SodexoConfig配置）红包兑换时 敦煌页面完成时发放实物点击按钮
        /// </summary>
        public static readonly string BTN_AD_SHOWN = "BTN_AD_SHOWN";//完成时 代表发放实物了

        /// <summary>
        /// 红包兑换时 敦煌页面
        /// </summary>
        public static readonly string CUSTOM_AD_INVENTORY = "CUSTOM_AD_INVENTORY";//完成时 敦煌页面 传字符串和int类型的参数

        /// <summary>
        /// 玩家行为字典在线统计更新（细节请参考文档）
        /// </summary>
        public static readonly string v_user_action_data = "v_user_action_data"; // 玩家行为字典在线统计更新

        /// <summary>
        /// 游戏-弹出大额限时红包
        /// </summary>
        public static readonly string v_way_limitedPacketPopShow = "v_way_limitedPacketPopShow";

        /// <summary>
        /// 游戏-领取限时红包按钮点击--到账后
        /// </summary>
        public static readonly string v_way_limitedPacketGetClick = "v_way_limitedPacketGetClick";

        /// <summary>
        /// 游戏-提现限时红包按钮点击
        /// </summary>
        public static readonly string v_way_limitedPacketWithdrawClick = "v_way_limitedPacketWithdrawClick";

        /// <summary>
        /// 游戏-红包内立即升级一整页刷新一次
        /// </summary>
        public static readonly string v_way_limitedPacketRefreshClick = "v_way_limitedPacketRefreshClick";

        /// <summary>
        /// 红包页，限时红包点击屏蔽
        /// </summary>
        public static readonly string v_way_limitedPacketEntranceShield = "v_way_limitedPacketEntranceShield";

        /// <summary>
        /// 游戏-红包疯狂彩蛋点击关闭
        /// </summary>
        public static readonly string v_way_limitedPacketFloatEntranceClose = "v_way_limitedPacketFloatEntranceClose";

        /// <summary>
        /// 微信授权页出现
        /// </summary>
        public static readonly string pv_WeixinLoginShow = "pv_WeixinLoginShow";

        /// <summary>
        /// 微信授权成功
        /// </summary>
        public static readonly string pv_homePageWeixinSuccess = "pv_homePageWeixinSuccess";

        /// <summary>
        /// 微信授权失败
        /// </summary>
        public static readonly string pv_homePageWeixinFail = "pv_homePageWeixinFail";

        /// <summary>
        /// 文本和图片曝光
        /// </summary>
        public static readonly string v_scene_nageTaskShow = "v_scene_nageTaskShow";

        /// <summary>
        /// 任务点击 - 非免费任务点击
        /// </summary>
        public static readonly string pv_nageTaskClick = "pv_nageTaskClick";

        /// <summary>
        /// 游戏内退出弹窗出现时点击界面
        /// </summary>
        public static readonly string pv_nageTaskOpen = "pv_nageTaskOpen";

        /// <summary>
        /// 安装弹窗出现
        /// </summary>
        public static readonly string pv_nageTaskInstallPopShow = "pv_nageTaskInstallPopShow";

        /// <summary>
        /// 安装弹窗按钮点击
        /// </summary>
        public static readonly string pv_nageTaskInstallPopClick = "pv_nageTaskInstallPopClick";

        /// <summary>
        /// 本地打开弹窗出现
        /// </summary>
        public static readonly string pv_nageTaskOpenPopShow = "pv_nageTaskOpenPopShow";

        /// <summary>
        /// 本地打开弹窗的按钮点击
        /// </summary>
        public static readonly string pv_nageTaskOpenPopClick = "pv_nageTaskOpenPopClick";

        /// <summary>
        /// 任务完成次数
        /// </summary>
        public static readonly string v_number_nageTaskFinish = "v_number_nageTaskFinish";

        /// <summary>
        /// 安装成功
        /// </summary>
        public static readonly string v_scene_nageTaskInstall = "v_scene_nageTaskInstall";

        /// <summary>
        /// 退出游戏按钮点击
        /// </summary>
        public static readonly string pv_nageTaskQuitClick = "pv_nageTaskQuitClick";

        /// <summary>
        /// 选其他游戏
        /// </summary>
        public static readonly string pv_nageTaskOrdinaryClick = "pv_nageTaskOrdinaryClick";

        /// <summary>
        /// 安装失败原因，具体参考错误码（single_task：单个任务；loose_tructure：松散广告）
        /// </summary>
        public static readonly string v_reason_nageTaskfailure = "v_reason_nageTaskfailure";

        /// <summary>
        /// 广告位拿到的金币数（奖励视频，红包雨）
        /// </summary>
        public static readonly string v_number_getOre = "v_number_getOre";

        /// <summary>
        /// 点击不限广告上的获取成功
        /// </summary>
        public static readonly string pv_atackUnlimitGetRewardAd = "pv_atackUnlimitGetRewardAd";

        /// <summary>
        /// 提现弹窗提示系统检验未通过
        /// </summary>
        public static readonly string v_type_withdrawPaymentFailedPop = "v_type_withdrawPaymentFailedPop";

        /// <summary>
        /// 新手弹窗点击首页触发 能领几道领几道
        /// </summary>
        public static readonly string pv_atackUnlimitNewcomerWelfareClick = "pv_atackUnlimitNewcomerWelfareClick";

        /// <summary>
        /// 切换牛皮装扮切图开关
        /// </summary>
        public static readonly string v_using_cattleSkinCutClick = "v_using_cattleSkinCutClick";

        /// <summary>
        /// 兔子弹窗外掛選項弹出
        /// </summary>
        public static readonly string pv_atackUnlimitCheatPopShow = "pv_atackUnlimitCheatPopShow";

        /// <summary>
        /// 消消乐可获取道数弹窗出现
        /// </summary>
        public static readonly string pv_atackUnlimitGetRewardPopShow = "pv_atackUnlimitGetRewardPopShow";

        /// <summary>
        /// 新手礼包红包弹窗点击触发弹窗的时候
        /// </summary>
        public static readonly string pv_withdrawNewcomerRedEnvelopeClick = "pv_withdrawNewcomerRedEnvelopeClick";

        /// <summary>
        /// 不限上次弹出红包
        /// </summary>
        public static readonly string pv_atackUnlimitGetRedPacketShow = "pv_atackUnlimitGetRedPacketShow";

        /// <summary>
        /// 金币达标数
        /// </summary>
        public static readonly string pv_atackUnlimitGetMoneyShow = "pv_atackUnlimitGetMoneyShow";

        /// <summary>
        /// 查看详情按钮点击
        /// </summary>
        public static readonly string pv_cattleSeeDetailsClick = "pv_cattleSeeDetailsClick";

        /// <summary>
        /// 跳转至领取按钮点击
        /// </summary>
        public static readonly string pv_cattleGoToReceiveClick = "pv_cattleGoToReceiveClick";

        /// <summary>
        /// 牛皮秒升成功
        /// </summary>
        public static readonly string v_grade_cattleGetNowSuccessfully = "v_grade_cattleGetNowSuccessfully";

        /// <summary>
        /// 造型皮肤失效弹窗出现
        /// </summary>
        public static readonly string pv_cattleQualityShow = "pv_cattleQualityShow";

        /// <summary>
        /// 科技礼包购买弹窗秒升1级按钮点击成功
        /// </summary>
        public static readonly string v_level_techGetNowSuccessfully = "v_level_techGetNowSuccessfully";

        /// <summary>
        /// 科技升到目标等级反馈子信息
        /// </summary>
        public static readonly string v_level_techReachLevel = "v_level_techReachLevel";

        /// <summary>
        /// 兔击指引提现弹窗出现
        /// </summary>
        public static readonly string pv_atackUnlimitGuideWithdrawPopShow = "pv_atackUnlimitGuideWithdrawPopShow";

        /// <summary>
        /// 兔击指引提现弹窗点击
        /// </summary>
        public static readonly string pv_atackUnlimitGuideWithdrawPopClick = "pv_atackUnlimitGuideWithdrawPopClick";

        /// <summary>
        /// 兔击指引红包雨弹窗出现
        /// </summary>
        public static readonly string pv_atackUnlimitGuideRefPacketPopShow = "pv_atackUnlimitGuideRefPacketPopShow";

        /// <summary>
        /// 兔击指引红包雨弹窗点击
        /// </summary>
        public static readonly string pv_atackUnlimitGuideRefPacketPopClick = "pv_atackUnlimitGuideRefPacketPopClick";

        /// <summary>
        /// 不限指引提示弹窗出现
        /// </summary>
        public static readonly string pv_atackUnlimitGuidePopShow = "pv_atackUnlimitGuidePopShow";

        /// <summary>
        /// 不限指引提示弹窗点击
        /// </summary>
        public static readonly string pv_atackUnlimitGuidePopClick = "pv_atackUnlimitGuidePopClick";

        /// <summary>
        /// 兔击开始游戏按钮点击
        /// </summary>
        public static readonly string v_day_attackUnlimitStartClick = "v_day_attackUnlimitStartClick";

        /// <summary>
        /// 兔击开始
        /// </summary>
        public static readonly string v_day_attackUnlimitStart = "v_day_attackUnlimitStart";

        /// <summary>
        /// 兔击结算
        /// </summary>
        public static readonly string v_day_attackUnlimitEnd = "v_day_attackUnlimitEnd";

        /// <summary>
        /// 不限弹窗aa入口
        /// </summary>
        public static readonly string v_tap_atackUnlimitPopShow = "v_tap_atackUnlimitPopShow";

        /// <summary>
        /// 弹窗出现次数
        /// </summary>
        public static readonly string pv_atackUnlimitBuffPopShow = "pv_atackUnlimitBuffPopShow";

        /// <summary>
        /// buff四选一钻石购买弹窗
        /// </summary>
        public static readonly string v_buffStart_atackUnlimitBuffDiamondBuy = "v_buffStart_atackUnlimitBuffDiamondBuy";

        /// <summary>
        /// 广告购买
        /// </summary>
        public static readonly string pv_atackUnlimitBuffAdBuy = "pv_atackUnlimitBuffAdBuy";

        /// <summary>
        /// 兔击复活按钮点击
        /// </summary>
        public static readonly string pv_atackUnlimitResurgence = "pv_atackUnlimitResurgence";

        /// <summary>
        /// 兔击昨天榜单触发
        /// </summary>
        public static readonly string v_rank_atackUnlimitRankingYesterday = "v_rank_atackUnlimitRankingYesterday";

        /// <summary>
        /// 不限存钱罐弹窗打开时
        /// </summary>
        public static readonly string v_money_atackUnlimitThousandPacketPopShow = "v_money_atackUnlimitThousandPacketPopShow";

        /// <summary>
        /// 不限点击提现入口弹窗提现弹窗出现
        /// </summary>
        public static readonly string v_item_atackUnlimitWithdrawPopShow = "v_item_atackUnlimitWithdrawPopShow";

        /// <summary>
        /// 用户信息填写
        /// </summary>
        public static readonly string v_checkIf_attackUnlimitWechatLogin = "v_checkIf_attackUnlimitWechatLogin";

        /// <summary>
        /// 不限点击提现入口弹窗提现成功出现
        /// </summary>
        public static readonly string v_item_atackUnlimitWithdrawSuccess = "v_item_atackUnlimitWithdrawSuccess";

        /// <summary>
        /// 检测主船等级提现弹窗
        /// </summary>
        public static readonly string v_item_atackUnlimitLevelLowPopShow = "v_item_atackUnlimitLevelLowPopShow";

        /// <summary>
        /// 主页黑条点击
        /// </summary>
        public static readonly string pv_homepageBlackClick = "pv_homepageBlackClick";

        /// <summary>
        /// 小关领取阅点，大关解锁环节附加逻辑必然打点
        /// </summary>
        public static readonly string v_checkIf_WithdrawPopLogIn = "v_checkIf_WithdrawPopLogIn";

        /// <summary>
        /// 新红包页面弹窗出现
        /// </summary>
        public static readonly string pv_loginPopShow = "pv_loginPopShow";

        /// <summary>
        /// 新红包页面登录弹窗点击登录
        /// </summary>
        public static readonly string v_checkIf_setLoginPopClick = "v_checkIf_setLoginPopClick";

        /// <summary>
        /// 整点大转盘弹出
        /// </summary>
        public static readonly string pv_freeTurntablePopUpAutomatically = "pv_freeTurntablePopUpAutomatically";

        /// <summary>
        /// 挑战争霸系统解锁
        /// </summary>
        public static readonly string v_system_systemUnlock = "v_system_systemUnlock";

        /// <summary>
        /// 战舰挑战分享有益点击
        /// </summary>
        public static readonly string pv_battleshipAttackShareOutBonusClick = "pv_battleshipAttackShareOutBonusClick";

        /// <summary>
        /// 百元红包获取有益弹窗打开时
        /// </summary>
        public static readonly string pv_hundredYuanPopShow = "pv_hundredYuanPopShow";

        /// <summary>
        /// 百元红包获取有益弹窗-百元红包页提现点击
        /// </summary>
        public static readonly string pv_hundredYuanWithdrawalClick = "pv_hundredYuanWithdrawalClick";

        /// <summary>
        /// 观看视频点击
        /// </summary>
        public static readonly string v_source_hundredYuanWatchVideoClick = "v_source_hundredYuanWatchVideoClick";

        /// <summary>
        /// 观看视频完成
        /// </summary>
        public static readonly string v_grade_hundredYuanWatchVideoSuccessfully = "v_grade_hundredYuanWatchVideoSuccessfully";

        /// <summary>
        /// 继续闯关点击
        /// </summary>
        public static readonly string v_source_hundredYuanPassCustomsClick = "v_source_hundredYuanPassCustomsClick";

        /// <summary>
        /// 闯关成功
        /// </summary>
        public static readonly string v_grade_hundredYuanPassCustomsSuccessfully = "v_grade_hundredYuanPassCustomsSuccessfully";

        /// <summary>
        /// 首页邀请好友按钮点击
        /// </summary>
        public static readonly string v_hundredYuanInviteFriendsClick = "v_hundredYuanInviteFriendsClick";

        /// <summary>
        /// 微信去邀请-1
        /// </summary>
        public static readonly string pv_hundredYuanInviteFriendsGoToWechatClick = "pv_hundredYuanInviteFriendsGoToWechatClick";

        /// <summary>
        /// 邀请红包拉新 - 领取红包弹窗触发时埋点
        /// </summary>
        public static readonly string pv_hundredYuanGetRedEnvelopesPopShow = "pv_hundredYuanGetRedEnvelopesPopShow";

        /// <summary>
        /// 领取红包弹窗 - N元红包 - 领取按钮点击
        /// </summary>
        public static readonly string pv_hundredYuanGetRedEnvelopesClick = "pv_hundredYuanGetRedEnvelopesClick";

        /// <summary>
        /// 领取挽留弹窗触发时埋点
        /// </summary>
        public static readonly string pv_hundredYuanGetDetainPopShow = "pv_hundredYuanGetDetainPopShow";

        /// <summary>
        /// 领取挽留弹窗触发时埋点
        /// </summary>
        public static readonly string pv_hundredYuanGetDetainClick = "pv_hundredYuanGetDetainClick";

        /// <summary>
        /// 领取成功弹窗触发时埋点
        /// </summary>
        public static readonly string pv_hundredYuanGetOneHundred = "pv_hundredYuanGetOneHundred";

        /// <summary>
        /// 全局引导提现弹窗出现
        /// </summary>
        public static readonly string pv_withdrawGuidePopShow = "pv_withdrawGuidePopShow";

        /// <summary>
        /// 全局弹窗去提现点击
        /// </summary>
        public static readonly string pv_withdrawGuidePopGoClick = "pv_withdrawGuidePopGoClick";

        /// <summary>
        /// 提现门槛支线条件达成
        /// </summary>
        public static readonly string v_withdrawRequirementComplete = "v_withdrawRequirementComplete";

        /// <summary>
        /// 大神秘红包弹窗出现
        /// </summary>
        public static readonly string pv_bigMysteriousRedEnvelopePopShow = "pv_bigMysteriousRedEnvelopePopShow";

        /// <summary>
        /// 大神秘埋点弹窗领取奖励后触发
        /// </summary>
        public static readonly string pv_bigMysteriousRedEnvelopeSuccess = "pv_bigMysteriousRedEnvelopeSuccess";

        /// <summary>
        /// 小神秘红包领取弹窗领取奖励后触发
        /// </summary>
        public static readonly string pv_smallMysteriousRedEnvelopeSuccess = "pv_smallMysteriousRedEnvelopeSuccess";

        /// <summary>
        /// 图鉴战舰页面曝光
        /// </summary>
        public static readonly string pv_illustratedWarshipShow = "pv_illustratedWarshipShow";

        /// <summary>
        /// 战舰挑战指引弹窗出现
        /// </summary>
        public static readonly string pv_battleshipAttackGuidePopShow = "pv_battleshipAttackGuidePopShow";

        /// <summary>
        /// 战舰挑战指引弹窗点击
        /// </summary>
        public static readonly string pv_battleshipAttackGuidePopClick = "pv_battleshipAttackGuidePopClick";

        /// <summary>
        /// 排雷指引弹窗出现
        /// </summary>
        public static readonly string pv_mineGuidePopShow = "pv_mineGuidePopShow";

        /// <summary>
        /// 排雷指引弹窗点击
        /// </summary>
        public static readonly string pv_mineGuidePopClick = "pv_mineGuidePopClick";

        /// <summary>
        /// 进入排雷界面
        /// </summary>
        public static readonly string pv_minePopShow = "pv_minePopShow";

        /// <summary>
        /// 墓地弹窗出现
        /// </summary>
        public static readonly string pv_errorcordPopShow = "pv_errorcordPopShow";


        /// <summary>
        /// 提现成功点击继续赚钱，关闭提现成功弹窗后
        /// </summary>
        public static readonly string v_continue_withdrawSuccessClick = "v_continue_withdrawSuccessClick";

        /// <summary>
        /// 更多红包弹窗出现
        /// </summary>
        public static readonly string pv_moreRedCoinPopShow = "pv_moreRedCoinPopShow";

        /// <summary>
        /// 更多红包里的跳转
        /// </summary>
        public static readonly string v_item_moreRedCoinPopSkipClick = "v_item_moreRedCoinPopSkipClick";

        /// <summary>
        /// 假惊喜福袋出现
        /// </summary>
        public static readonly string pv_fakeSurprisedGiftShow = "pv_fakeSurprisedGiftShow";

        /// <summary>
        /// 领取矿石界面弹出
        /// </summary>
        public static readonly string v_money_oreCenterPopShow = "v_money_oreCenterPopShow";

        /// <summary>
        /// 领取矿石界面-领取矿石按钮点击
        /// </summary>
        public static readonly string v_redCoinCashOut_oreCenterWithdrawClick = "v_redCoinCashOut_oreCenterWithdrawClick";

        /// <summary>
        /// 领取矿石弹窗礼包按钮点击
        /// </summary>
        public static readonly string v_pop_oreCenterGiftClick = "v_pop_oreCenterGiftClick";

        /// <summary>
        /// 领取矿石界面-看视频按钮点击
        /// </summary>
        public static readonly string pv_oreCenterAdClick = "pv_oreCenterAdClick";

        /// <summary>
        /// 领取矿石界面-跳过
        /// </summary>
        public static readonly string pv_oreCenterSkipClick = "pv_oreCenterSkipClick";

        /// <summary>
        /// 领取矿石界面曝光
        /// </summary>
        public static readonly string v_appName_surprisedGiftInstallShow = "v_appName_surprisedGiftInstallShow";

        /// <summary>
        /// 推广游戏的奖励弹窗出现 - 页面曝光
        /// </summary>
        public static readonly string v_appName_surprisedGiftExperienceShow = "v_appName_surprisedGiftExperienceShow";

        /// <summary>
        /// 领取矿石界面曝光
        /// </summary>
        public static readonly string v_where_underZGShow = "v_where_underZGShow";

        /// <summary>
        /// 领取矿石界面 - 立即领取按钮点击
        /// </summary>
        public static readonly string v_where_underZGClick = "v_where_underZGClick";

        /// <summary>
        /// 分享领取矿石按钮点击
        /// </summary>
        public static readonly string v_where_bringNewShareClick = "v_where_bringNewShareClick";

        /// <summary>
        /// 快手领取矿石场景提示
        /// </summary>
        public static readonly string v_fast_oreCenterKwaiShow = "v_fast_oreCenterKwaiShow";

        /// <summary>
        /// 快手领取矿石场景提示按钮点击
        /// </summary>
        public static readonly string v_fast_oreCenterKwaiClick = "v_fast_oreCenterKwaiClick";

        /// <summary>
        /// 快手领取矿石成功
        /// </summary>
        public static readonly string v_fast_oreCenterKwaiGetSuccess = "v_fast_oreCenterKwaiGetSuccess";

        /// <summary>
        /// 秘钥领取矿石弹窗 - 创世观曝光
        /// </summary>
        public static readonly string pv_oreCenterAuthenticationPopShow = "pv_oreCenterAuthenticationPopShow";

        /// <summary>
        /// 秘钥领取矿石弹窗 - 创世观点击
        /// </summary>
        public static readonly string pv_oreCenterAuthenticationPopClick = "pv_oreCenterAuthenticationPopClick";

        /// <summary>
        /// 秘钥领取矿石弹窗 - 创世观 - 成功返回
        /// </summary>
        public static readonly string pv_oreCenterAuthenticationSuccess = "pv_oreCenterAuthenticationSuccess";

        /// <summary>
        /// 首次进入分享提现引导页面 、语音一
        /// </summary>
        public static readonly string pv_withdrawalGuideDone1 = "pv_withdrawalGuideDone1";

        /// <summary>
        /// 分享提现引导 - 去抽奖完成
        /// </summary>
        public static readonly string pv_withdrawalGuideDone2_0 = "pv_withdrawalGuideDone2_0";

        /// <summary>
        /// 分享提现引导 - 语音二完成
        /// </summary>
        public static readonly string pv_withdrawalGuideDone2 = "pv_withdrawalGuideDone2";

        /// <summary>
        /// 关闭转盘提示弹窗 点开提示弹窗
        /// </summary>
        public static readonly string pv_withdrawalGuideDone3 = "pv_withdrawalGuideDone3";

        /// <summary>
        /// 进入分享提现一键点击去抽奖按钮
        /// </summary>
        public static readonly string pv_withdrawalGuideSkip1 = "pv_withdrawalGuideSkip1";

        /// <summary>
        /// 全过程一键到抽奖按钮的直接点击
        /// </summary>
        public static readonly string pv_withdrawalGuideSkip2 = "pv_withdrawalGuideSkip2";

        /// <summary>
        /// 分享帮助提现中首次进入语音引导
        /// </summary>
        public static readonly string pv_withdrawalGuideSkip2_0 = "pv_withdrawalGuideSkip2_0";

        /// <summary>
        /// 科技可用数目
        /// </summary>
        public static readonly string v_tech_techUsable = "v_tech_techUsable";

        /// <summary>
        /// 科技使用但不一定成功
        /// </summary>
        public static readonly string v_tech_techUse = "v_tech_techUse";

        /// <summary>
        /// 科技页面被打开
        /// </summary>
        public static readonly string pv_tecpageShow = "pv_tecpageShow";


        /// <summary>
        /// 领取红包到账倒计时弹窗曝光
        /// </summary>
        public static readonly string pv_withdrawCountdownPopShow = "pv_withdrawCountdownPopShow";

        /// <summary>
        /// 分享有益提示弹窗到账点击
        /// </summary>
        public static readonly string pv_shareOutBonusTips = "pv_shareOutBonusTips";

        /// <summary>
        /// 分享有益-每天领金币-点击转盘跳转入口
        /// </summary>
        public static readonly string pv_shareOutBonusJump = "pv_shareOutBonusJump";

        /// <summary>
        /// 未领券提示弹窗曝光
        /// </summary>
        public static readonly string pv_notReceivedRewordPopShow = "pv_notReceivedRewordPopShow";

        /// <summary>
        /// 未领券提示弹窗点击领取
        /// </summary>
        public static readonly string pv_notReceivedRewordClick = "pv_notReceivedRewordClick";

        /// <summary>
        /// 未领券提示弹窗点击返回
        /// </summary>
        public static readonly string pv_notReceivedRewordClose = "pv_notReceivedRewordClose";

        /// <summary>
        /// 五福星工具点击
        /// </summary>
        public static readonly string pv_shareOutBonusWuFuStarClick = "pv_shareOutBonusWuFuStarClick";


        public static string v_taskId_dailyTaskRewardAgain = "v_taskId_dailyTaskRewardAgain"; // 广告点击成功

        public static string pv_newBattleshipGetDiamondClick = "pv_newBattleshipGetDiamondClick"; // 获取钻石打点

        public static string pv_newBattleshipGetRedCoinClick = "pv_newBattleshipGetRedCoinClick"; // 获取钻石广告

        public static string pv_ufoUseDiamondToBuyBuff = "pv_ufoUseDiamondToBuyBuff"; // UFO使用钻石购买

        /// <summary>
        /// 碎片购买商品点击
        /// </summary>
        public static string v_way_welfareCenterGetPieces = "v_way_welfareCenterGetPieces";

        /// <summary>
        /// 首页金蛋气泡
        /// </summary>
        public static string pv_goldeneggHomepageShow = "pv_goldeneggHomepageShow";

        /// <summary>
        /// 金蛋点击
        /// </summary>
        public static string pv_goldeneggHomepageClick = "pv_goldeneggHomepageClick";

        /// <summary>
        /// 弹框点击
        /// </summary>
        public static string pv_goldeneggPopupAdClick = "pv_goldeneggPopupAdClick";

        /// <summary>
        /// 点击跳转
        /// </summary>
        public static string pv_goldeneggPopupJumpToWelfareCenter = "pv_goldeneggPopupJumpToWelfareCenter";

        public static string pv_moreClick = "pv_moreClick";

        public static string pv_levelupUpgradeAdNotShow = "pv_levelupUpgradeAdNotShow";

        /// <summary>
        /// 直至切换双端未领取广告流出
        /// </summary>
        public static string pv_battleshipAttackLevelUpgradeAdNotShow = "pv_battleshipAttackLevelUpgradeAdNotShow";

        /// <summary>
        /// 战舰挑战界面加载成功且数据无错误执行
        /// </summary>
        public static string pv_battleshipAttackShow = "pv_battleshipAttackShow";

        public static string pv_battleshipAttackOpeningPropsShow = "pv_battleshipAttackOpeningPropsShow";

        public static string pv_battleshipAttackOpeningPropsButtonClick = "pv_battleshipAttackOpeningPropsButtonClick";

        public static string pv_shareOutBonusJumpToRedCoinSignIn = "pv_shareOutBonusJumpToRedCoinSignIn";

        /// <summary>
        /// 分享留利页上至星图埋点
        /// </summary>
        public static string pv_shareOutBonusJumpToStarMap = "pv_shareOutBonusJumpToStarMap";

        /// <summary>
        /// 分享留利页上至战舰挑战埋点
        /// </summary>
        public static string pv_shareOutBonusJumpToBattleshipAttack = "pv_shareOutBonusJumpToBattleshipAttack";

        /// <summary>
        /// （int类型） 豪华礼包免费领取按钮点击
        /// </summary>
        public static string pv_luxuryGiftGetForFree = "pv_luxuryGiftGetForFree";

        /// <summary>
        /// （int类型） 自动合成免费领取按钮点击
        /// </summary>
        public static string pv_autoMergeGetForFree = "pv_autoMergeGetForFree";

        /// <summary>
        /// （int类型） 双倍加速免费领取按钮点击
        /// </summary>
        public static string pv_doubleSpeedGetForFree = "pv_doubleSpeedGetForFree";

        /// <summary>
        /// （int类型） 自动技能免费领取按钮点击
        /// </summary>
        public static string pv_autoSkilGetForFree = "pv_autoSkilGetForFree";

        /// <summary>
        /// （int类型） 星际UFO免费领取按钮点击
        /// </summary>
        public static string pv_ufoGetForFree = "pv_ufoGetForFree";

        /// <summary>
        /// 钻石不足购买商品点击
        /// </summary>
        public static string pv_insufficientDiamondsClick = "pv_insufficientDiamondsClick";

        /// <summary>
        /// 科技钻石不足购买商品点击
        /// </summary>
        public static string v_tech_insufficientDiamondsClick = "v_tech_insufficientDiamondsClick";

        /// <summary>
        /// 科技购升级埋点
        /// </summary>
        public static string v_techUpgrade = "v_techUpgrade";

        /// <summary>
        /// 战舰挑战界面加载成功且数据无错误执行后的element事件
        /// </summary>
        public static string v_buff_battleshipAttackBuffUse = "v_buff_battleshipAttackBuffUse";

        public static string pv_battleshipAttackClick = "pv_battleshipAttackClick";

        /// <summary>
        /// 开始游戏按钮点击
        /// </summary>
        public static string pv_battleshipAttackStartTheGameClick = "pv_battleshipAttackStartTheGameClick";

        /// <summary>
        /// 战舰挑战升级器
        /// </summary>
        public static string v_battleshipAttackLevelUpgrade = "v_battleshipAttackLevelUpgrade";

        public static string v_gameLevel_battleshipAttackLevelupFail = "v_gameLevel_battleshipAttackLevelupFail";

        public static string v_props_battleshipAttackOpeningPropsClick = "v_props_battleshipAttackOpeningPropsClick";

        /// <summary>
        /// 战舰挑战开局道具双倍按钮
        /// </summary>
        public static string pv_battleshipAttackOpeningPropsADClick = "pv_battleshipAttackOpeningPropsADClick";

        /// <summary>
        /// 参数value buff2001/2011 用来区分对应里面的1001是选择1级还是2级了
        /// </summary>
        public static string v_buff_battleshipAttackBuffShow = "v_buff_battleshipAttackBuffShow";

        /// <summary>
        /// 复活弹窗出现
        /// </summary>
        public static string pv_battleshipAttackResurrectionPopShow = "pv_battleshipAttackResurrectionPopShow";

        /// <summary>
        /// 复活广告点击
        /// </summary>
        public static string pv_battleshipAttackResurrectionClick = "pv_battleshipAttackResurrectionClick";

        /// <summary>
        /// 领取奖励的点击
        /// </summary>
        public static string pv_battleshipAttackReceiveAward = "pv_battleshipAttackReceiveAward";

        /// <summary>
        /// 领取奖励翻倍的点击
        /// </summary>
        public static string pv_battleshipAttackReceiveAwardAd = "pv_battleshipAttackReceiveAwardAd";

        /// <summary>
        /// 五福星弹窗出现
        /// </summary>
        public static string pv_battleshipAttackGainEnergyPopShow = "pv_battleshipAttackGainEnergyPopShow";

        /// <summary>
        /// 获取五福星次数的广告
        /// </summary>
        public static string pv_battleshipAttackGainEnergyAd = "pv_battleshipAttackGainEnergyAd";

        /// <summary>
        /// 引导开始，依次打点
        /// </summary>
        public static string pv_battleshipAttackNewGuideStart = "pv_battleshipAttackNewGuideStart";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_battleshipAttackNewGuideDone = "pv_battleshipAttackNewGuideDone";

        public static string pv_levelFailGuideAttack = "pv_levelFailGuideAttack";

        /// <summary>
        /// 战舰挑战规则弹窗
        /// </summary>
        public static string pv_battleshipAttackRulePopShow = "pv_battleshipAttackRulePopShow";


        /// <summary>
        /// 战舰挑战buff弹窗
        /// </summary>
        public static string pv_battleshipAttackBuffPopShow = "pv_battleshipAttackBuffPopShow";

        /// <summary>
        /// 星图点击
        /// </summary>
        public static string pv_starMapClick = "pv_starMapClick";


        /// <summary>
        /// 非红包雨类型奖励领取次数
        /// </summary>
        public static string v_count_starMapGetReward1Click = "v_count_starMapGetReward1Click";

        /// <summary>
        /// （String类型） 前往其余宇宙按钮点击
        /// </summary>
        public static string pv_starMapGoToTheNewUniverseClick = "pv_starMapGoToTheNewUniverseClick";


        /// <summary>
        /// （String类型） 弹窗中前往其余宇宙按钮点击
        /// </summary>
        public static string pv_starMapGoToTheNewUniverseNowClick = "pv_starMapGoToTheNewUniverseNowClick";

        /// <summary>
        /// （String类型） 弹窗中前往其余宇宙按钮点击
        /// </summary>
        public static string pv_starMapGoToTheNewUniverseClose = "pv_starMapGoToTheNewUniverseClose";

        /// <summary>
        /// 每日任务完成
        /// </summary>
        public static string v_taskId_dailyTaskComplete = "v_taskId_dailyTaskComplete";

        /// <summary>
        /// 每日任务完成奖励领取
        /// </summary>
        public static string v_taskId_dailyTaskReward = "v_taskId_dailyTaskReward";

        /// <summary>
        /// 活动完成
        /// </summary>
        public static string v_activityId_activityComplete = "v_activityId_activityComplete";

        /// <summary>
        /// 活动完成奖励领取
        /// </summary>
        public static string v_activityId_activityReward = "v_activityId_activityReward";

        /// <summary>
        /// 广告点击成功
        /// </summary>
        public static string v_activityId_activityRewardDoubleClick = "v_activityId_activityRewardDoubleClick";

        /// <summary>
        /// （int类型） 自动技能出现弹框
        /// </summary>
        public static string pv_autoSkillClick = "pv_autoSkillClick";

        public static string pv_autoSkilPopShow = "pv_autoSkilPopShow";

        public static string pv_autoSkillAdClick = "pv_autoSkillAdClick";

        public static string pv_autoSkilPopStart = "pv_autoSkilPopStart";

        public static string pv_autoSkillPopClose = "pv_autoSkillPopClose";

        /// <summary>
        /// 广告点击成功
        /// </summary>
        public static string pv_autoSkillADSuccess = "pv_autoSkillADSuccess";

        /// <summary>
        /// （int类型） 惊喜礼包按钮点击
        /// </summary>
        public static string pv_surpriseGiftClick = "pv_surpriseGiftClick";

        /// <summary>
        /// 惊喜礼包弹窗广告点击
        /// </summary>
        public static string pv_surpriseGiftPopADClick = "pv_surpriseGiftPopADClick";

        /// <summary>
        /// （string类型） 未解锁惊喜礼包的情况下弹窗
        /// </summary>
        public static string pv_notUpgradeSurpriseGiftPop = "pv_notUpgradeSurpriseGiftPop"; // （string类型） 对应解锁等级

        /// <summary>
        /// （int类型） 惊喜礼包弹窗的领取
        /// </summary>
        public static string v_shipLevel_surpriseGiftPopReward = "v_shipLevel_surpriseGiftPopReward";

        public static string pv_doubleSpeedPopStart = "pv_doubleSpeedPopStart";

        /// <summary>
        /// （int类型） 双倍加速是否弹出弹框
        /// </summary>
        public static string pv_doubleSpeedPopShow = "pv_doubleSpeedPopShow";

        /// <summary>
        /// （int类型） 双倍加速扩展按钮点击
        /// </summary>
        public static string pv_doubleSpeedClick = "pv_doubleSpeedClick";

        /// <summary>
        /// （String类型） 双倍加速广告领取
        /// </summary>
        public static string pv_doubleSpeedAdClick = "pv_doubleSpeedAdClick";

        public static string pv_doubleSpeedPopClose = "pv_doubleSpeedPopClose";

        /// <summary>
        /// （Int类型） 双倍加速钻石领取
        /// </summary>
        public static string pv_doubleSpeedDiamondClick = "pv_doubleSpeedDiamondClick";

        /// <summary>
        /// （Int类型） 自动合成钻石领取
        /// </summary>
        public static string pv_autoMergeDiamondClick = "pv_autoMergeDiamondClick";

        /// <summary>
        /// （Int类型） 自动技能钻石领取
        /// </summary>
        public static string pv_autoSkillDiamondClick = "pv_autoSkillDiamondClick";

        /// <summary>
        /// （int类型） 赚钱弹框是否弹出
        /// </summary>
        public static string pv_promptWindowShow = "pv_promptWindowShow";

        /// <summary>
        /// （int类型） 领取阅点弹窗任务跳转
        /// </summary>
        public static string pv_promptWindowJumpToTask = "pv_promptWindowJumpToTask";

        /// <summary>
        /// （int类型） 领取阅点弹窗转盘跳转
        /// </summary>
        public static string pv_promptWindowJumpToTurntable = "pv_promptWindowJumpToTurntable";

        /// <summary>
        /// （int类型） 领取阅点弹窗幸运跳转
        /// </summary>
        public static string pv_promptWindowJumpToGetphone = "pv_promptWindowJumpToGetphone";

        /// <summary>
        /// （int类型） 领取阅点弹窗战舰挑战跳转
        /// </summary>
        public static string pv_promptWindowJumpToBattleshipAttack = "pv_promptWindowJumpToBattleshipAttack";

        /// <summary>
        /// 首页展现
        /// </summary>
        public static string pv_homepageShow = "pv_homepageShow";

        /// <summary>
        /// 从游戏进入到首页的时间差（从关卡选择界面跳转的不打）
        /// </summary>
        public static string v_time_lengthOfTimeConsumed = "v_time_lengthOfTimeConsumed";

        /// <summary>
        /// 商店点击
        /// </summary>
        public static string pv_homepageShopClick = "pv_homepageShopClick";

        /// <summary>
        /// 提现点击
        /// </summary>
        public static string pv_homepageWithdrawCashClick = "pv_homepageWithdrawCashClick";

        /// <summary>
        /// 连续登录
        /// </summary>
        public static string pv_homepageContinuousLoginClick = "pv_homepageContinuousLoginClick";

        /// <summary>
        /// 七日活动
        /// </summary>
        public static string pv_homepageSevenDayEventClick = "pv_homepageSevenDayEventClick";

        /// <summary>
        /// 角色buff1001点击次数
        /// </summary>
        public static string pv_roleBuff1001Click = "pv_roleBuff1001Click";

        /// <summary>
        /// 角色buff1002点击次数
        /// </summary>
        public static string pv_roleBuff1002Click = "pv_roleBuff1002Click";

        /// <summary>
        /// 角色buff1003点击次数
        /// </summary>
        public static string pv_roleBuff1003Click = "pv_roleBuff1003Click";

        public static string v_gameLevel_levelStart = "v_gameLevel_levelStart";

        /// <summary>
        /// 大关卡提升弹窗出现次数
        /// </summary>
        public static string v_gameLevel_levelupPopShow = "v_gameLevel_levelupPopShow";

        /// <summary>
        /// 小关升级器
        /// </summary>
        public static string v_gameLevel_smallLevelUpgrade = "v_gameLevel_smallLevelUpgrade";

        public static string v_gameLevel_levelupFail = "v_gameLevel_levelupFail";

        /// <summary>
        /// 探索新战舰弹窗
        /// </summary>
        public static string v_maxShipLevel_newBattleshipPopShow = "v_maxShipLevel_newBattleshipPopShow";

        /// <summary>
        /// （int类型） 自动合成是否弹出弹框
        /// </summary>
        public static string pv_autoMergePopStart = "pv_autoMergePopStart";

        /// <summary>
        /// （int类型） 自动合成扩展按钮点击
        /// </summary>
        public static string pv_autoMergeClick = "pv_autoMergeClick";

        /// <summary>
        /// （String类型） 自动合成广告领取
        /// </summary>
        public static string pv_autoMergePopShow = "pv_autoMergePopShow";

        public static string pv_autoMergeAdClick = "pv_autoMergeAdClick";

        /// <summary>
        /// （int类型） 弹窗关闭
        /// </summary>
        public static string pv_autoMergePopClose = "pv_autoMergePopClose";

        /// <summary>
        /// UFO更多金币按钮点击
        /// </summary>
        public static string pv_ufoMoreCoinsClick = "pv_ufoMoreCoinsClick";

        /// <summary>
        /// 商店页面显示
        /// </summary>
        public static string pv_shoppageShow = "pv_shoppageShow";

        /// <summary>
        /// 每日任务显示
        /// </summary>
        public static string pv_dailyTaskPageShow = "pv_dailyTaskPageShow";

        /// <summary>
        /// 离线大额金币弹窗显示
        /// </summary>
        public static string pv_offlinePopShow = "pv_offlinePopShow";

        /// <summary>
        /// 离线大额金币弹窗双倍
        /// </summary>
        public static string pv_offlinePopDoubleReward = "pv_offlinePopDoubleReward";

        /// <summary>
        /// 离线大额金币弹窗返回
        /// </summary>
        public static string pv_offlinePopBackClick = "pv_offlinePopBackClick";

        /// <summary>
        /// 离线大额金币弹窗极速升级三倍
        /// </summary>
        public static string pv_offlinePopTripleClick = "pv_offlinePopTripleClick";

        /// <summary>
        /// 离线大额金币弹窗全部领取
        /// </summary>
        public static string pv_offlinePopAllClick = "pv_offlinePopAllClick";

        /// <summary>
        /// 离线大额金币弹窗红包疯狂升级
        /// </summary>
        public static string pv_offlinePopRedEnvelopes = "pv_offlinePopRedEnvelopes";

        public static string v_techLevel_tech1001Upgrade = "v_techLevel_tech1001Upgrade";

        public static string v_techLevel_tech1002Upgrade = "v_techLevel_tech1002Upgrade";

        public static string v_techLevel_tech1003Upgrade = "v_techLevel_tech1003Upgrade";

        /// <summary>
        /// 角色开启
        /// </summary>
        public static string v_roleLevel_roleUpgrade = "v_roleLevel_roleUpgrade";

        public static string v_roleLevel_roleBuff1001Upgrade = "v_roleLevel_roleBuff1001Upgrade";

        public static string v_roleLevel_roleBuff1002Upgrade = "v_roleLevel_roleBuff1002Upgrade";

        public static string v_roleLevel_roleBuff1003Upgrade = "v_roleLevel_roleBuff1003Upgrade";

        public static string v_roleLevel_roleBuff1004Upgrade = "v_roleLevel_roleBuff1004Upgrade";

        public static string v_roleLevel_roleBuff1005Upgrade = "v_roleLevel_roleBuff1005Upgrade";

        public static string v_roleLevel_roleBuff1006Upgrade = "v_roleLevel_roleBuff1006Upgrade";


        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone1 = "pv_NewGuideDone1";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone2 = "pv_NewGuideDone2";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone3 = "pv_NewGuideDone3";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone4 = "pv_NewGuideDone4";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone5 = "pv_NewGuideDone5";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone6 = "pv_NewGuideDone6";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone7 = "pv_NewGuideDone7";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone8 = "pv_NewGuideDone8";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideSkip = "pv_NewGuideSkip";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone10 = "pv_NewGuideDone10";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone11 = "pv_NewGuideDone11";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone12 = "pv_NewGuideDone12";

        /// <summary>
        /// 引导结束，依次打点
        /// </summary>
        public static string pv_NewGuideDone13 = "pv_NewGuideDone13";

        /// <summary>
        /// 幸运电话
        /// </summary>
        public static string v_version_luckydrawVersion = "v_version_luckydrawVersion"; // （String类型） 实验版本A-C

        /// <summary>
        /// 签到信息打点
        /// </summary>
        public static string v_day_SignIn = "v_day_SignIn";


        /// <summary>
        /// （int类型） 红包首页点击幸运电话按钮代码行为
        /// </summary>
        public static string pv_homepageLuckPhoneClick = "pv_homepageLuckPhoneClick";

        /// <summary>
        /// （String类型） 次数获取方式
        /// </summary>
        public static string v_chance_luckphoneShow = "v_chance_luckphoneShow";

        /// <summary>
        /// 点击抽奖按钮
        /// </summary>
        public static string v_cost_luckphoneDrawClick = "v_cost_luckphoneDrawClick";

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        public static string pv_luckphoneClose = "pv_luckphoneClose";

        /// <summary>
        /// （Int类型） 点击兑换按钮
        /// </summary>
        public static string v_reward_luckphoneRewardsClick = "v_reward_luckphoneRewardsClick";

        /// <summary>
        /// （int类型） 次数获取广告按钮代码行为
        /// </summary>
        public static string pv_getChanceADClick = "pv_getChanceADClick";

        /// <summary>
        /// 按钮点击
        /// </summary>
        public static string pv_fragmentLuckphoneLuckClick = "pv_fragmentLuckphoneLuckClick";

        /// <summary>
        /// 大转盘抽奖次数
        /// </summary>
        public static string v_totalPhoneTurntableCount_fragmentTurnableFinish = "v_totalPhoneTurntableCount_fragmentTurnableFinish";

        /// <summary>
        /// 战舰挑战通关奖励激励视频按钮出现
        /// </summary>
        public static string v_gameLevel_gameLevelSuccessGetRedCoinShow = "v_gameLevel_gameLevelSuccessGetRedCoinShow";

        /// <summary>
        /// 战舰挑战通关奖励激励视频按钮领取
        /// </summary>
        public static string v_gameLevel_gameLevelSuccessGetRedCoinGet = "v_gameLevel_gameLevelSuccessGetRedCoinGet";

        /// <summary>
        /// 战舰挑战通关奖励激励视频按钮点击
        /// </summary>
        public static string v_gameLevel_gameLevelSuccessGetRedCoinADClick = "v_gameLevel_gameLevelSuccessGetRedCoinADClick";

        /// <summary>
        /// 红包签到-出现
        /// </summary>
        public static string v_day_redCoinSignInShow = "v_day_redCoinSignInShow"; // （int类型）出现的是第几天的

        /// <summary>
        /// 红包签到-完成
        /// </summary>
        public static string v_day_redCoinSignIn = "v_day_redCoinSignIn"; // （int类型）点击反馈成功的是第几天的

        /// <summary>
        /// 红包签到-领取成功
        /// </summary>
        public static string v_day_redCoinSignInGetClick = "v_day_redCoinSignInGetClick"; // （int类型）点击反馈成功的是第几天的

        /// <summary>
        /// 红包签到-广告点击
        /// </summary>
        public static string v_day_redCoinSignInADClick = "v_day_redCoinSignInADClick"; // （int类型）广告点击反馈成功的是第几天的

        /// <summary>
        /// 支付宝登陆弹窗点击登录
        /// </summary>
        public static string v_redCoinbutton_redCoinCashOutClickSuccess = "v_redCoinbutton_redCoinCashOutClickSuccess";

        /// <summary>
        /// 支付宝登陆弹窗点击登录
        /// </summary>
        public static string v_redCoinbutton_redCoinCashOutClick = "v_redCoinbutton_redCoinCashOutClick";

        /// <summary>
        /// 红包页展示时
        /// </summary>
        public static string pv_dailyRedPacketPopShow = "pv_dailyRedPacketPopShow";

        /// <summary>
        /// （int类型） 出现的是在第几天签到
        /// </summary>
        public static string pv_redCoinSignInShow = "pv_redCoinSignInShow";

        /// <summary>
        /// 领取红包页-每日签到-完成
        /// </summary>
        public static string v_task_redCoinSignInComplete = "v_task_redCoinSignInComplete"; // （int类型）签到任务第几天的

        /// <summary>
        /// 领取红包页-每日签到-完成
        /// </summary>
        public static string v_task_redCoinSignInADClick = "v_task_redCoinSignInADClick"; // （int类型）广告点击反馈成功的是第几天的

        /// <summary>
        /// （int类型） 出现的是第几天的
        /// </summary>
        public static string pv_redCoin7DayAimsShow = "pv_redCoin7DayAimsShow";

        /// <summary>
        /// 领取红包页-7日目标-完成
        /// </summary>
        public static string v_task_redCoin7DayAimsComplete = "v_task_redCoin7DayAimsComplete"; // （int类型）签到任务第几天的

        /// <summary>
        /// 领取红包页-7日目标-广告点击
        /// </summary>
        public static string v_task_redCoin7DayAimsADClick = "v_task_redCoin7DayAimsADClick"; // （int类型）广告点击反馈成功的是第几天的

        /// <summary>
        /// 领取红包页-每日任务-完成
        /// </summary>
        public static string v_task_redCoinOnlineTaskComplete = "v_task_redCoinOnlineTaskComplete"; // （int类型）每日任务完成的是第n个

        /// <summary>
        /// 领取红包页-每日任务-广告点击
        /// </summary>
        public static string v_task_redCoinOnlineTaskADClick = "v_task_redCoinOnlineTaskADClick"; // （int类型）广告点击反馈成功的是第几个

        /// <summary>
        /// 领取红包页-每日任务-完成-弹窗出现
        /// </summary>
        public static string v_task_redCoinOnlineTaskPopShow = "v_task_redCoinOnlineTaskPopShow"; // （String类型）弹窗的类别——IsFinished完成 Check查看

        /// <summary>
        /// 设置面板点击
        /// </summary>
        public static string pv_homepageSettingClick = "pv_homepageSettingClick";

        /// <summary>
        /// （int类型） 现金钻石按钮点击
        /// </summary>
        public static string pv_homepageGetDiamondClick = "pv_homepageGetDiamondClick";

        /// <summary>
        /// 新手礼包出现
        /// </summary>
        public static string pv_newUserGiftPageShow = "pv_newUserGiftPageShow";

        /// <summary>
        /// 新手礼包关闭
        /// </summary>
        public static string pv_newUserGiftPageClose = "pv_newUserGiftPageClose";

        /// <summary>
        /// 销售按钮点击
        /// </summary>
        public static string v_shipLevel_homepageBattleshipSell = "v_shipLevel_homepageBattleshipSell";

        /// <summary>
        /// 首页幸运特惠点击
        /// </summary>
        public static string v_shipLevel_homepageGiftClick = "v_shipLevel_homepageGiftClick";

        /// <summary>
        /// 幸运特惠弹窗出现次数
        /// </summary>
        public static string pv_luxuryGiftPopShow = "pv_luxuryGiftPopShow";

        /// <summary>
        /// 幸运特惠礼包广告弹窗点击
        /// </summary>
        public static string pv_luxuryGiftPopADClick = "pv_luxuryGiftPopADClick";

        /// <summary>
        /// 豪华礼包弹窗关闭
        /// </summary>
        public static string pv_luxuryGiftPopClose = "pv_luxuryGiftPopClose";

        /// <summary>
        /// 幸运特惠弹框中的领取
        /// </summary>
        public static string v_shipLevel_luxuryGiftPopReward = "v_shipLevel_luxuryGiftPopReward";

        /// <summary>
        /// （string类型） 豪华礼包弹窗出现
        /// </summary>
        public static string pv_premiumBattleshipPackagePopShow = "pv_premiumBattleshipPackagePopShow";

        /// <summary>
        /// （string类型） 豪华礼包弹窗广告点击
        /// </summary>
        public static string pv_premiumBattleshipPackagePopADClick = "pv_premiumBattleshipPackagePopADClick";

        /// <summary>
        /// （String类型） 金币不足一键购买代码位置
        /// </summary>
        public static string v_shipLevel_homepageEasillyBuyClick = "v_shipLevel_homepageEasillyBuyClick";

        /// <summary>
        /// 商店按钮点击次数
        /// </summary>
        public static string pv_shoppageShopTapClick = "pv_shoppageShopTapClick";

        /// <summary>
        /// 科技按钮点击次数
        /// </summary>
        public static string pv_shoppageTechTapClick = "pv_shoppageTechTapClick";

        /// <summary>
        /// 主船广告点击能领几钻领几钻
        /// </summary>
        public static string v_shipLevel_shoppageAdClick = "v_shipLevel_shoppageAdClick";

        /// <summary>
        /// 下一艘船广告点击能领几钻领几钻
        /// </summary>
        public static string v_shipLevel_shoppageBecomeAdClick = "v_shipLevel_shoppageBecomeAdClick";

        /// <summary>
        /// 幸运特惠-广告点击
        /// </summary>
        public static string v_shipLevel_shoppageAdClick2 = "v_shipLevel_shoppageAdClick2";

        /// <summary>
        /// 钻石不足弹窗-钻石购买
        /// </summary>
        public static string v_shipLevel_shoppageDiamondBuy = "v_shipLevel_shoppageDiamondBuy";

        /// <summary>
        /// 钻石不足弹窗-钻石购买
        /// </summary>
        public static string v_shipLevel_shoppageCoinBuy = "v_shipLevel_shoppageCoinBuy";

        /// <summary>
        /// 商店关闭次数
        /// </summary>
        public static string pv_shoppageClose = "pv_shoppageClose";

        /// <summary>
        /// 牛皮界面点击次数
        /// </summary>
        public static string pv_homepageCattleClick = "pv_homepageCattleClick";

        /// <summary>
        /// 转盘icon点击
        /// </summary>
        public static string pv_freeTurntableIconClick = "pv_freeTurntableIconClick";

        /// <summary>
        /// 转盘icon出现
        /// </summary>
        public static string pv_freeTurntableShow = "pv_freeTurntableShow";

        /// <summary>
        /// 拿到次数并且点击大转盘
        /// </summary>
        public static string v_chance_freeTurntableClick = "v_chance_freeTurntableClick";

        /// <summary>
        /// 停下来的是或奖励
        /// </summary>
        public static string v_rewardId_freeTurntableReward = "v_rewardId_freeTurntableReward";

        /// <summary>
        /// 指定时段广告弹框出现
        /// </summary>
        public static string pv_freeTurntableGetPuzzlePopShow = "pv_freeTurntableGetPuzzlePopShow";

        /// <summary>
        /// 点击转盘进入大转盘
        /// </summary>
        public static string pv_freeTurntableClickGetInPop = "pv_freeTurntableClickGetInPop";

        /// <summary>
        /// 点击转盘进入大转盘
        /// </summary>
        public static string pv_freeTurntableClickGetInInterface = "pv_freeTurntableClickGetInInterface";

        /// <summary>
        /// 设置面板页面点击
        /// </summary>
        public static string pv_settingpageShow = "pv_settingpageShow";

        /// <summary>
        /// 音效按钮点击
        /// </summary>
        public static string v_onoff_settingpageSoundClick = "v_onoff_settingpageSoundClick";

        /// <summary>
        /// 音乐按钮点击
        /// </summary>
        public static string v_onoff_settingpageMusicClick = "v_onoff_settingpageMusicClick";

        /// <summary>
        /// 隐私条款
        /// </summary>
        public static string pv_settingpagePrivacyClick = "pv_settingpagePrivacyClick";


        /// <summary>
        /// 推送通知按钮点击
        /// </summary>
        public static string v_onoff_settingpagePushClick = "v_onoff_settingpagePushClick";

        /// <summary>
        /// 振动按钮点击
        /// </summary>
        public static string v_onoff_settingpageVibratorClick = "v_onoff_settingpageVibratorClick";

        /// <summary>
        /// 防沉迷系统按键
        /// </summary>
        public static string pv_settingPreventAddicteButtonClick = "pv_settingPreventAddicteButtonClick";

        /// <summary>
        /// 用户协议
        /// </summary>
        public static string pv_settingUserAgreementClick = "pv_settingUserAgreementClick";

        /// <summary>
        /// 玩家反馈
        /// </summary>
        public static string pv_settingFeedbackClick = "pv_settingFeedbackClick";

        /// <summary>
        /// 微信登录按钮
        /// </summary>
        public static string pv_settingWeixinButtonClick = "pv_settingWeixinButtonClick";

        /// <summary>
        /// （string类型） GDPR弹窗出现
        /// </summary>
        public static string pv_chargerentGDPRDialogShow = "pv_chargerentGDPRDialogShow"; // 字符串

        /// <summary>
        /// （string类型） GDPR弹窗点击同意
        /// </summary>
        public static string pv_chargerentGDPRDialogAccept = "pv_chargerentGDPRDialogAccept"; // 字符串

        /// <summary>
        /// （string类型） GDPR弹窗点击拒绝
        /// </summary>
        public static string pv_chargerentGDPRDialogDecline = "pv_chargerentGDPRDialogDecline";

        /// <summary>
        /// （string类型） GDPR弹窗点击隐私协议
        /// </summary>
        public static string pv_chargerentGDPRDialogPrivacyPolicyClick = "pv_chargerentGDPRDialogPrivacyPolicyClick";

        /// <summary>
        /// （string类型） GDPR弹窗点击EULA
        /// </summary>
        public static string pv_chargerentGDPRDialogEULAClick = "pv_chargerentGDPRDialogEULAClick";

        /// <summary>
        /// （int类型） Login界面防沉迷按钮点击次数
        /// </summary>
        public static string pv_preventAddicteButtonClick = "pv_preventAddicteButtonClick"; // （int类型）实名认证次数

        /// <summary>
        /// 实名认证弹窗被呼出
        /// </summary>
        public static string pv_preventAddictepopShow = "pv_preventAddictepopShow";

        /// <summary>
        /// 实名认证身份证号正确次数
        /// </summary>
        public static string pv_preventAddictepopCorrect = "pv_preventAddictepopCorrect";

        /// <summary>
        /// 实名认证身份证号错误次数
        /// </summary>
        public static string pv_preventAddictepopError = "pv_preventAddictepopError";

        /// <summary>
        /// 实名认证弹窗关闭按键点击次数
        /// </summary>
        public static string pv_preventAddictepopClose = "pv_preventAddictepopClose";

        /// <summary>
        /// 实名认证通过时用户年龄
        /// </summary>
        public static string v_age_preventAddictepopUserAge = "v_age_preventAddictepopUserAge";

        /// <summary>
        /// 网络请求状态
        /// 达帮列表拉取成功,内容:拉取应用墙成功（通过游戏上报有安全保证）拉取应用墙失败
        /// </summary>
        public static string Network_Request_Status = "Network_Request_Status";

        /// <summary>
        /// 发送达帮请求
        /// </summary>
        public static string Promotion_Request = "Promotion_Request";

        /// <summary>
        /// 达帮请求结果
        /// </summary>
        public static string Promotion_Request_Result = "Promotion_Request_Result";

        /// <summary>
        /// 欢迎页数据拉取失败
        /// </summary>
        public static string pv_WelcomeNetworkError = "pv_WelcomeNetworkError";

        ///////////////// 微信登录
        /// <summary>
        /// （细分入口）云控中站外授权按钮出现
        /// </summary>
        public static string pv_WeixinPopShow = "pv_WeixinPopShow";

        /// <summary>
        /// （细分入口）云控中站外授权按钮出现成功
        /// </summary>
        public static string pv_WeixinSuccess = "pv_WeixinSuccess";

        /// <summary>
        /// （细分入口）云控中站外授权按钮失败
        /// </summary>
        public static string pv_WeixinFail = "pv_WeixinFail";

        /// <summary>
        /// 世界卡片页面打点
        /// </summary>
        public static string pv_worldClick = "pv_worldClick";

        public static string pv_illustratedBooksClick = "pv_illustratedBooksClick";

        public static string pv_illustratedBooksShow = "pv_illustratedBooksShow";

        public static string pv_illustratedSynthesisShow = "pv_illustratedSynthesisShow";

        public static string pv_illustratedMonsterShow = "pv_illustratedMonsterShow";

        public static string pv_illustratedBooksSavagePlanetClick = "pv_illustratedBooksSavagePlanetClick";

        public static string pv_illustratedBooksBonusPlanetClick = "pv_illustratedBooksBonusPlanetClick";

        public static string pv_illustratedBooksSynthesisClick = "pv_illustratedBooksSynthesisClick";

        public static string pv_illustratedBooksSuccessfulSynthesisCheckClick = "pv_illustratedBooksSuccessfulSynthesisCheckClick";

        public static string pv_illustratedBooksBonusPlanetRuleClick = "pv_illustratedBooksBonusPlanetRuleClick";

        public static string v_monster_illustratedBooksGetRewardsOfMonster = "v_monster_illustratedBooksGetRewardsOfMonster";

        public static string v_monster_illustratedBooksGetRewardsOfMonsterAd = "v_monster_illustratedBooksGetRewardsOfMonsterAd";

        public static string v_illustratedBooksSuccessfulSynthesisShow = "v_illustratedBooksSuccessfulSynthesisShow";

        public static string pv_illustratedBooksTipsPopShow = "pv_illustratedBooksTipsPopShow";

        public static string v_illustratedBooksGetRewardsOfMonsterAdPopShow = "v_illustratedBooksGetRewardsOfMonsterAdPopShow";

        public static string v_illustratedBooksGetRewardsOfMonsterPopShow = "v_illustratedBooksGetRewardsOfMonsterPopShow";

        public static string v_illustratedBooksGetRewardsOfMonsterAdClick = "v_illustratedBooksGetRewardsOfMonsterAdClick";

        public static string pv_shareOutBonuePopShow = "pv_shareOutBonuePopShow";

        /// <summary>
        /// （int类型） 分享留利页曝光
        /// </summary>
        public static string pv_shareOutBonusShow = "pv_shareOutBonusShow";

        /// <summary>
        /// 分享留利页立即加速埋点
        /// </summary>
        public static string pv_shareOutBonusAccelerateClick = "pv_shareOutBonusAccelerateClick";

        /// <summary>
        /// 分享留利页配件合成按钮
        /// </summary>
        public static string pv_shareOutBonusSynthesisClick = "pv_shareOutBonusSynthesisClick";

        /// <summary>
        /// 分享留利页返回按钮
        /// </summary>
        public static string pv_shareOutBonusInviteFriendsClick = "pv_shareOutBonusInviteFriendsClick";

        /// <summary>
        /// 已满额
        /// </summary>
        public static string pv_shareOutBonusQuota = "pv_shareOutBonusQuota";

        /// <summary>
        /// 分享留利页任务
        /// </summary>
        public static string pv_shareOutBonusTask = "pv_shareOutBonusTask";

        /// <summary>
        /// 分享有益-任务名-宝箱领取处的按钮
        /// </summary>
        public static string pv_shareOutBonusTaskGetTheTreasureChestClick = "pv_shareOutBonusTaskGetTheTreasureChestClick";

        /// <summary>
        /// 分享有益-任务名-领取处的按钮
        /// </summary>
        public static string pv_shareOutBonusTaskGetRewardsClick = "pv_shareOutBonusTaskGetRewardsClick";

        /// <summary>
        /// 分享有益-任务名-限时开奖处的按钮
        /// </summary>
        public static string pv_shareOutBonusTaskTurntableClick = "pv_shareOutBonusTaskTurntableClick";

        /// <summary>
        /// 分享有益-任务名-邀请好友的按钮
        /// </summary>
        public static string pv_shareOutBonusTaskInviteClick = "pv_shareOutBonusTaskInviteClick";

        /// <summary>
        /// “我的贵人”界面曝光
        /// </summary>
        public static string pv_myInviterShow = "pv_myInviterShow";

        /// <summary>
        /// （int类型）分享有益-每日任务-“我的贵人”-填写好友邀请码并提交
        /// </summary>
        public static string pv_myInviterSubmitClick = "pv_myInviterSubmitClick";

        /// <summary>
        /// （int类型） 分享留利页邀请好友领取红包代码行为
        /// </summary>
        public static string pv_myInviterInvitationSuccessful = "pv_myInviterInvitationSuccessful";

        /// <summary>
        /// 有益-邀请好友界面出现
        /// </summary>
        public static string pv_inviteFriendsShow = "pv_inviteFriendsShow";

        /// <summary>
        /// 分享有益-邀请好友-列表-立即邀请
        /// </summary>
        public static string pv_inviteFriendsNowClick = "pv_inviteFriendsNowClick";

        /// <summary>
        /// 分享有益-邀请好友-列表-领取红包
        /// </summary>
        public static string pv_inviteFriendsGetEnvelopeClick = "pv_inviteFriendsGetEnvelopeClick";

        /// <summary>
        /// 分享有益-邀请好友-领取红包弹窗
        /// </summary>
        public static string pv_inviteFriendsGetEnvelopePopShow = "pv_inviteFriendsGetEnvelopePopShow";

        /// <summary>
        /// 领取红包弹窗-看视频领取
        /// </summary>
        public static string pv_inviteFriendsGetEnvelopeAdClick = "pv_inviteFriendsGetEnvelopeAdClick";

        /// <summary>
        /// （int类型） 邀请好友领取红包达成次数
        /// </summary>
        public static string v_count_inviteFriendsGetEnvelopeSuccessfully = "v_count_inviteFriendsGetEnvelopeSuccessfully";

        /// <summary>
        /// 分享有益-限时豪礼“未解锁”对应展示弹窗
        /// </summary>
        public static string pv_shareOutBonusLimitedNotUnlockedPopShow = "pv_shareOutBonusLimitedNotUnlockedPopShow";

        /// <summary>
        /// 限时豪礼组件-开始体验
        /// </summary>
        public static string pv_shareOutBonusLimitedExperienceClick = "pv_shareOutBonusLimitedExperienceClick";

        /// <summary>
        /// 限时豪礼组件-领取
        /// </summary>
        public static string pv_shareOutBonusLimitedReceiveClick = "pv_shareOutBonusLimitedReceiveClick";


        public static string pv_shareOutBonusLimitedInExperienceClick = "pv_shareOutBonusLimitedInExperienceClick";

        /// <summary>
        /// 领取之后跳转
        /// </summary>
        public static string pv_shareOutBonusLimitedReceiveJumpClick = "pv_shareOutBonusLimitedReceiveJumpClick";

        /// <summary>
        /// “国际风投”模块的“立即加速”按钮
        /// </summary>
        public static string v_profitLevel_shareOutBonusSpeedUpClick = "v_profitLevel_shareOutBonusSpeedUpClick";

        /// <summary>
        /// （String类型） 新手礼金弹窗次数代码位置
        /// </summary>
        public static string pv_newUserGiftPageAdClick = "pv_newUserGiftPageAdClick";

        /// <summary>
        /// （int类型） 新手礼包弹窗内领取代码位置
        /// </summary>
        public static string pv_newUserGiftPageClick = "pv_newUserGiftPageClick";

        /// <summary>
        /// （int类型） 提现提醒弹窗弹出
        /// </summary>
        public static string pv_signInRemindShow = "pv_signInRemindShow";

        /// <summary>
        /// 提现提醒弹窗点击
        /// </summary>
        public static string pv_signInRemindClick = "pv_signInRemindClick";

        /// <summary>
        /// —大关第一局点击福利中心入口
        /// </summary>
        public static string pv_mainInterFaceWelfareCenterClick = "pv_mainInterFaceWelfareCenterClick";

        /// <summary>
        /// 福利中心打开时打点
        /// </summary>
        public static string pv_welfareCenterShow = "pv_welfareCenterShow";

        /// <summary>
        /// 集碎片兑换码中心成功领取
        /// </summary>
        public static string v_item_welfareCenterCollectPiecesGetClick = "v_item_welfareCenterCollectPiecesGetClick";

        /// <summary>
        /// 热门新任务-去玩
        /// </summary>
        public static string v_item_welfareCenterHotNewTaskClick = "v_item_welfareCenterHotNewTaskClick";

        /// <summary>
        /// 签到成功
        /// </summary>
        public static string v_day_welfareCenterSignIn = "v_day_welfareCenterSignIn";

        /// <summary>
        /// 爽领碎片看视频按钮点击
        /// </summary>
        public static string pv_welfareCenterWatchADGetPiecesClick = "pv_welfareCenterWatchADGetPiecesClick";

        /// <summary>
        /// 爽领碎片看视频按钮点击
        /// </summary>
        public static string pv_welfareCenterSkipMainInterfaceClick = "pv_welfareCenterSkipMainInterfaceClick";

        /// <summary>
        /// 集碎片兑换码中心成功领取
        /// </summary>
        public static string v_item_welfareCenterCollectPropGiftGet = "v_item_welfareCenterCollectPropGiftGet";

        /// <summary>
        /// 爽领碎片跳至战舰挑战点击
        /// </summary>
        public static string pv_welfareCenterSkipBattleshipAttackClick = "pv_welfareCenterSkipBattleshipAttackClick";

        /// <summary>
        /// 爽领碎片跳至大转盘点击
        /// </summary>
        public static string pv_welfareCenterSkipFreeTurntableClick = "pv_welfareCenterSkipFreeTurntableClick";

        /// <summary>
        /// 爽领碎片跳至0元夺宝点击
        /// </summary>
        public static string pv_welfareCenterSkipZeroLotteryClick = "pv_welfareCenterSkipZeroLotteryClick";

        /// <summary>
        /// 爽领碎片跳至排雷点击
        /// </summary>
        public static string pv_welfareCenterSkipMineClick = "pv_welfareCenterSkipMineClick";

        /// <summary>
        /// 签到弹窗出现
        /// </summary>
        public static string pv_signInPopShow = "pv_signInPopShow";

        /// <summary>
        /// 领取碎片
        /// </summary>
        public static string pv_signInPopClick = "pv_signInPopClick";

        /// <summary>
        /// 补签按钮
        /// </summary>
        public static string pv_signInRetroactiveClick = "pv_signInRetroactiveClick";

        /// <summary>
        /// 放弃碎片弹出
        /// </summary>
        public static string pv_signInPopGiveUpPuzzle = "pv_signInPopGiveUpPuzzle";

        /// <summary>
        /// 提现-上限弹窗出现
        /// </summary>
        public static string v_money_welfareCenterWithdrawClick = "v_money_welfareCenterWithdrawClick";

        /// <summary>
        /// 福利中心群组成功
        /// </summary>
        public static string pv_welfareCenterWeChatGroupSuccess = "pv_welfareCenterWeChatGroupSuccess";

        /// <summary>
        /// 福利中心-兑换记录出现-打点
        /// </summary>
        public static string pv_welfareCenterRecordAcceptShow = "pv_welfareCenterRecordAcceptShow";

        /// <summary>
        /// 福利中心-碎片的详细说明的出现-打点
        /// </summary>
        public static string pv_welfareCenterPuzzleSubsidiaryShow = "pv_welfareCenterPuzzleSubsidiaryShow";

        /// <summary>
        /// 徽章跳至微信客服
        /// </summary>
        public static string pv_welfareCenterWeChatGroupSkip = "pv_welfareCenterWeChatGroupSkip";

        /// <summary>
        /// 弹出购买商品确认弹窗-金币-购买代码位置商品id
        /// </summary>
        public static string v_provenance_goldShortagePopShow = "v_provenance_goldShortagePopShow";

        /// <summary>
        /// 金币不足弹窗-广告按钮点击
        /// </summary>
        public static string v_provenance_goldShortagePopAdClick = "v_provenance_goldShortagePopAdClick";

        /// <summary>
        /// 弹出购买商品确认弹窗-钻石-购买代码位置商品id
        /// </summary>
        public static string v_provenance_diamondShortagePopShow = "v_provenance_diamondShortagePopShow";

        /// <summary>
        /// （String类型） 钻石不足弹窗-广告按钮点击代码位置和购买属性
        /// </summary>
        public static string v_provenance_diamondShortagePopAdClick = "v_provenance_diamondShortagePopAdClick";

        /// <summary>
        /// 原生时间记录（UTC0）
        /// </summary>
        public static string v_timedifference_nativeTimeRecord = "v_timedifference_nativeTimeRecord";

        /// <summary>
        /// 大关转盘图标出现次数
        /// </summary>
        public static string v_gameLevel_levelUpgradeRewardPhoneShow = "v_gameLevel_levelUpgradeRewardPhoneShow";

        /// <summary>
        /// 大关转盘图标点击次数
        /// </summary>
        public static string v_gameLevel_levelUpgradeRewardPhoneClick = "v_gameLevel_levelUpgradeRewardPhoneClick";

        /// <summary>
        /// （int类型） 视频礼包弹窗显示
        /// </summary>
        public static string v_level_rareGiftPopShow = "v_level_rareGiftPopShow";

        /// <summary>
        /// （int类型） 领取阅点弹窗视频弹框关闭次数
        /// </summary>
        public static string pv_rareGiftQuitClick = "pv_rareGiftQuitClick";

        /// <summary>
        /// （String类型） 领取阅点弹窗视频弹框领取次数
        /// </summary>
        public static string v_time_rareGiftGetClick = "v_time_rareGiftGetClick";

        /// <summary>
        /// （int类型） 领取阅点弹窗视频入口点击
        /// </summary>
        public static string pv_rareGiftEntranceClick = "pv_rareGiftEntranceClick";

        /// <summary>
        /// （int类型） 战舰解锁进入关卡
        /// </summary>
        public static string v_level_rareGiftTrigger = "v_level_rareGiftTrigger";

        /// <summary>
        /// 11.11首页暴击大礼入口打点
        /// </summary>
        public static string pv_homeSpageEntranceShow = "pv_homeSpageEntranceShow";

        /// <summary>
        /// （int类型） 11.11活动页显示
        /// </summary>
        public static string pv_doubleElevenMainInterfaceShow = "pv_doubleElevenMainInterfaceShow";

        /// <summary>
        /// 领取阅点弹窗1111活动代码位置
        /// </summary>
        public static string pv_doubleElevenWithdrawDespositClick = "pv_doubleElevenWithdrawDespositClick";

        /// <summary>
        /// （String类型） 双十一红包弹框弹出触发条件和入口
        /// </summary>
        public static string v_type_doubleElevenRedPacketShow = "v_type_doubleElevenRedPacketShow";

        /// <summary>
        /// （String类型） 双十一红包弹框展开和打开时间
        /// </summary>
        public static string v_type_doubleElevenRedPacketOpen = "v_type_doubleElevenRedPacketOpen";

        /// <summary>
        /// （String类型） 双十一红包弹框领取的类型和领取时间
        /// </summary>
        public static string v_type_doubleElevenRedPacketGet = "v_type_doubleElevenRedPacketGet";

        /// <summary>
        /// 你是金币还是金币
        /// </summary>
        public static string v_time_doubleElevenGoClick = "v_time_doubleElevenGoClick";

        /// <summary>
        /// 你是金币还是金币
        /// </summary>
        public static string v_time_doubleElevenGetClick = "v_time_doubleElevenGetClick";

        /// <summary>
        /// 原生毒贩整顿监管市场化曝光：Banner、设置里的评论
        /// </summary>
        public static string Chargerent_commentpop_Show = "Chargerent_commentpop_Show";

        /// <summary>
        /// 原生毒贩整顿监管市场化曝光：Banner、设置里的评论
        /// </summary>
        public static string Chargerent_commentpop_Click = "Chargerent_commentpop_Click";

        /// <summary>
        /// 点击返回按钮
        /// </summary>
        public static string Chargerent_commentpop_Back_Click = "Chargerent_commentpop_Back_Click";

        /// <summary>
        /// 点击并提交评论
        /// </summary>
        public static string Chargerent_commentpop_Submit_Click = "Chargerent_commentpop_Submit_Click";

        /// <summary>
        /// （int类型） 限时回馈弹窗分享按钮点击
        /// </summary>
        public static string Chargerent_Newhousepop_Share_Click = "Chargerent_Newhousepop_Share_Click";

        /// <summary>
        /// （Int类型） 鹏仔团员点击
        /// </summary>
        public static string Chargerent_PostCardpage_Share_Click = "Chargerent_PostCardpage_Share_Click";

        /// <summary>
        /// 幸运礼包领取成功打点
        /// </summary>
        public static string v_getLuckybag = "v_getLuckybag";

        /// <summary>
        /// （int类型） 自动合成图标点击代码位置
        /// </summary>
        public static string Chargerent_AutoMerge_Icon_Click = "Chargerent_AutoMerge_Icon_Click";

        /// <summary>
        /// （int类型） 自动合成弹窗代码行为
        /// </summary>
        public static string Chargerent_AutoMerge_Dialog_Show = "Chargerent_AutoMerge_Dialog_Show";

        /// <summary>
        /// （int类型） 自动合成开始
        /// </summary>
        public static string Chargerent_AutoMerge_Dialog_Start_Click = "Chargerent_AutoMerge_Dialog_Start_Click";

        /// <summary>
        /// （int类型） 自动合成结束
        /// </summary>
        public static string Chargerent_AutoMerge_Dialog_Close_Click = "Chargerent_AutoMerge_Dialog_Close_Click";

        /// <summary>
        /// （int类型） 自动技能上限气泡出现
        /// </summary>
        public static string Chargerent_AutoMerge_Bubble_Show = "Chargerent_AutoMerge_Bubble_Show";

        /// <summary>
        /// （int类型） 自动技能上限气泡点击
        /// </summary>
        public static string Chargerent_AutoMerge_Bubble_Click = "Chargerent_AutoMerge_Bubble_Click";

        /// <summary>
        /// （int类型） 上海身份选择弹窗出现
        /// </summary>
        public static string Chargerent_Shanghai_Bubble_Show = "Chargerent_Shanghai_Bubble_Show";

        /// <summary>
        /// （int类型） 广州身份选择弹窗出现
        /// </summary>
        public static string Chargerent_Guangzhou_Bubble_Show = "Chargerent_Guangzhou_Bubble_Show";

        /// <summary>
        /// （int类型） 上海身份选择弹窗点击
        /// </summary>
        public static string Chargerent_Shanghai_Bubble_Click = "Chargerent_Shanghai_Bubble_Click";

        /// <summary>
        /// （int类型） 广州身份选择弹窗点击
        /// </summary>
        public static string Chargerent_Guangzhou_Bubble_Click = "Chargerent_Guangzhou_Bubble_Click";

        /// <summary>
        /// （int类型） 上海幸运人点击切换打点
        /// </summary>
        public static string Chargerent_Shanghai_Change_Click = "Chargerent_Shanghai_Change_Click";

        /// <summary>
        /// （int类型） 广州幸运人点击切换打点
        /// </summary>
        public static string Chargerent_Guangzhou_Change_Click = "Chargerent_Guangzhou_Change_Click";

        /// <summary>
        /// （上海幸运人弹窗出现时的打点）plan使用情况
        /// </summary>
        public static string Chargerent_Shanghai_Welcome_Show = "Chargerent_Shanghai_Welcome_Show";

        /// <summary>
        /// （广州幸运人弹窗出现时的打点）plan使用情况
        /// </summary>
        public static string Chargerent_Guangzhou_Welcome_Show = "Chargerent_Guangzhou_Welcome_Show";
    }
}
