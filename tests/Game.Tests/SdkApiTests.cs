using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using AndroidStandIn;
using Newtonsoft.Json.Linq;
using Proyecto26;
using Telnoza.Game.SDK;
using uframework;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Jobs G14–G17: the SDK's caller API, called as a caller would, the game booted past the consent and the server stand-in
// running as its own process (CashServer: --port 0, GAME_SERVER_URL set for the client).
public class SdkApiTests : IClassFixture<CashServer>
{
	readonly CashServer server;
	public SdkApiTests(CashServer server) { this.server = server; }

	static WithDrawInfo Info => WithDrawManager.Instance.info;
	static WithDrawAction Act => WithDrawManager.Instance.action;

	// Title screen, the launch gate's consent, the SDK's init calls answered by the server; then the battle, if asked.
	string Boot(bool battle = false)
	{
		if (DialogStateManager.CurrentState != null) DialogStateManager.Instance.CloseAllPresentDialog();   // its state is static: close an earlier run's dialogs
		GameRun.ToTitle(null, server.Url);
		Player.Run("tap \"Confirm Button\"");
		Until(() => Encourage.Instance.HasInit());
		if (battle) { Player.Run("tap TitleScreen.StartGame"); Player.Wait(5f); }
		return TelnozaGameSDK.GetToken();
	}

	static T Answer<T>(Action<Action<T>> call) { T got = default; bool done = false; call(v => { got = v; done = true; }); Until(() => done); return got; }

	// ---------- G14: WeChat sign-in ----------
	[Fact]
	public void G14_WeChatLoginFromTheWithdrawCentreThenLogoutAndRelogin()
	{
		var token = Boot(true);
		int logins = 0;
		EventManager.Instance.AddEventListener(EventDefine.LOGIN_SUCCESS, (s, e) => logins++);
		Encourage.Instance.OpenWithDrawDialog();
		Player.Wait(1f);
		Player.Run("tap btnWithDraw");                                             // not signed in: the WeChat dialog
		Assert.True(DialogStateManager.Instance.IsDialogExist<DlgWxLoginNewState>());

		Player.Run("tap btn_check");                                               // agreement unticked: refused
		Player.Run("tap \"WeChat login\"");
		Player.Wait(0.5f);
		Assert.Contains("请先勾选同意", Player.Run("screen"));
		Assert.True(DialogStateManager.Instance.IsDialogExist<DlgWxLoginNewState>());
		Player.Run("tap btn_check");
		Player.Run("tap \"WeChat login\"");
		Until(() => LoginHelper.AlreadyLogin());
		Assert.Equal(1, logins);
		Assert.Equal(token, LoginHelper.GetWechatToken());
		Assert.Equal(Account.NickName, LoginHelper.GetNickName("游客登录"));
		Assert.Equal("auth_token=" + token, RestClient.DefaultRequestHeaders["Cookie"]);
		Player.Run("tap btnWithDraw");                                             // past the login check: the level check
		Player.Wait(0.5f);
		Assert.Contains("关卡未达成", Player.Run("screen"));

		TelnozaGameSDK.Logout();
		Until(() => !LoginHelper.AlreadyLogin());
		TelnozaGameSDK.ReLogin("caller");
		Until(() => LoginHelper.AlreadyLogin());
		Assert.Equal(2, logins);
	}

	// ---------- G15: anti-addiction ----------
	// Local wall time as the handler reads the clock back (its epoch taken in local time).
	static long At(int y, int mo, int d, int h, int mi = 0) => (long)(new DateTime(y, mo, d, h, mi, 0) - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalMilliseconds;
	static string IdCard(int age)
	{
		var id = "110101" + DateTime.Today.AddYears(-age).ToString("yyyyMMdd") + "123";
		return id + "0123456789X".First(c => AndroidStandIn.IdCard.Valid(id + c, out _));   // the check character
	}

	[Fact]
	public void AntiAddictionRules()
	{
		Boot();
		var anti = TelnozaGameSDK.AntiAddiction();
		long now = At(2025, 3, 5, 12);                                             // Wednesday
		AntiAddictionSDK.Clock = () => now;
		var told = new List<AniAddictionTimeType>();
		AniAddictionTimeType Next() { var t = told.Last(); told.Clear(); return t; }
		try
		{
			// Unauthenticated: formal play refused; a trial of one hour on its first day only.
			Assert.False(Answer<bool>(cb => anti.AuthUser("", IdCard(20), 0, ok => cb(ok))));
			foreach (var id in new[] { "123", "11010119901345123X", "110101199003070012" })   // too short, month 13, a wrong check character
				Assert.False(Answer<bool>(cb => anti.AuthUser("李四", id, 0, ok => cb(ok))));
			Assert.False(anti.Start((int)AntiNetWorkModel.FormalMode, told.Add));
			Assert.False(anti.Start((int)AntiNetWorkModel.TrialMode, told.Add));
			now += 3599 * 1000L; anti.PlayTrial(null); Assert.Empty(told);
			now += 1000; anti.PlayTrial(null); Assert.Equal(AniAddictionTimeType.TrialBeyondOneHour, Next());
			anti.Stop(); now = At(2025, 3, 6, 9);
			anti.Start((int)AntiNetWorkModel.TrialMode, told.Add); Assert.Equal(AniAddictionTimeType.TrialNeedAuth, Next());
			anti.Stop();

			// Age bands: only 8 to 18 are watched; an authenticated player can't take a trial.
			foreach (var (age, band, watched) in new[] { (30, AniAddictionAgeType.Adult, false), (5, AniAddictionAgeType.UnderEight, false), (10, AniAddictionAgeType.EightToSixteen, true), (17, AniAddictionAgeType.SixteenToEighteen, true) })
			{
				Assert.True(Answer<bool>(cb => anti.AuthUser("李四", IdCard(age), 0, ok => cb(ok))));
				Assert.Equal(band, Answer<AniAddictionAgeType>(cb => anti.JudgeAge(t => cb(t))));
				now = At(2025, 3, 6, 23);
				Assert.True(anti.Start((int)AntiNetWorkModel.FormalMode, told.Add));
				Assert.Equal(watched ? 1 : 0, told.Count); told.Clear(); anti.Stop();
			}
			Assert.True(anti.Start((int)AntiNetWorkModel.TrialMode, told.Add)); Assert.Empty(told);

			// Night hours, then the weekday limit (5 minutes before, exactly at, beyond) and the holiday limit.
			now = At(2025, 3, 7, 22); anti.MonitorPlayTime(told.Add); Assert.Equal(AniAddictionTimeType.At22PM, Next());
			now = At(2025, 3, 7, 7, 59); anti.MonitorPlayTime(null); Assert.Equal(AniAddictionTimeType.ForcedAt22PM, Next());
			anti.Stop(); now = At(2025, 3, 10, 12);                                // Monday
			anti.Start((int)AntiNetWorkModel.FormalMode, told.Add); Assert.Empty(told);
			now += 5100 * 1000L; anti.MonitorPlayTime(null); Assert.Equal(AniAddictionTimeType.FiveMinBefore, Next());
			now += 300 * 1000L; anti.MonitorPlayTime(null); Assert.Equal(AniAddictionTimeType.BeyondPlayMaxTime, Next());
			anti.Stop(); now = At(2025, 3, 15, 12);                                // Saturday
			anti.Start((int)AntiNetWorkModel.FormalMode, told.Add);
			now += 5401 * 1000L; anti.MonitorPlayTime(null); Assert.Empty(told);
			now += 5400 * 1000L; anti.MonitorPlayTime(null); Assert.Equal(AniAddictionTimeType.ForcedOffline, Next());
		}
		finally { anti.Stop(); AntiAddictionSDK.Clock = null; }
	}

	// ---------- G16: invite ----------
	[Fact]
	public void G16_AFriendBindsMyCodeAndShowsInMyInviteesAndTheRedDot()
	{
		var me = Boot();
		var code = Answer<QueryInviteResult>(cb => Info.GetInviteInfo(r => cb(r), e => Assert.Fail("invite info " + e))).invite_code;
		Assert.Equal(code, UserInfoManager.Instance.UserInviteCode);
		int Bind(string c) => Answer<int>(cb => Act.BindInviteCode(c, r => cb(0), e => cb(e)));
		Assert.Equal(2222, Bind(code));                                            // one's own code
		Assert.Equal(2222, Bind("T0"));                                            // nobody's code

		TelnozaGameSDK.SetToken("friend-" + me);                                   // the friend's device
		Assert.Equal(0, Bind(code));
		Assert.Equal(2229, Bind(code));                                            // bound already
		TelnozaGameSDK.SetToken(me);

		var invite = Answer<QueryInviteResult>(cb => Info.GetInviteInfo(r => cb(r), e => Assert.Fail("invite info " + e)));
		Assert.Equal((1, 1), (invite.invite_total, invite.invite_today));
		var friend = Answer<InviteListInfoResult>(cb => Info.GetInviteFriendInfo(r => cb(r), e => Assert.Fail("invitees " + e))).invitees_award.Single();
		Assert.Equal((long)server.User("friend-" + me)["id"], friend.invitee_id);
		var detail = Answer<InviteDetailInfoResult>(cb => Info.GetInviteFriendDetailInfo(friend.invitee_id, r => cb(r), e => Assert.Fail("detail " + e)));
		Assert.Equal(2, detail.tasks.Count);
		Assert.Equal((string)server.User("friend-" + me)["name"], friend.user_name);
		Assert.Equal(2224, Answer<int>(cb => Info.GetInviteFriendDetailInfo(1, r => cb(0), e => cb(e))));   // not my invitee

		var manager = WithDrawManager.Instance;
		Assert.Equal(EarnTogetherRedDotType.None, manager.GetEarnTogetherRedDotType());   // fewer than 2 withdrawals
		server.User(me, new { orders = new[] { new { order_no = "a", status = "提现成功", amount = 30 }, new { order_no = "b", status = "提现成功", amount = 30 } } });
		Answer<QueryCoinResult>(cb => Info.QueryCoinInfo(r => cb(r), e => { }));
		Assert.Equal(EarnTogetherRedDotType.Simple, manager.GetEarnTogetherRedDotType());
		WithDrawManager.inviteesChange = true;
		Assert.Equal(EarnTogetherRedDotType.NewInvitees, manager.GetEarnTogetherRedDotType());
		server.User("friend-" + me, new { grade = 10 });                           // the friend's reward can be taken
		Answer<InviteListInfoResult>(cb => Info.GetInviteFriendInfo(r => cb(r), e => { }));
		Assert.Equal(EarnTogetherRedDotType.WithDraw, manager.GetEarnTogetherRedDotType());
	}

	// ---------- G17: the rest of the caller API ----------
	[Fact]
	public void G17_EncourageAndSdkCallsReachTheServerAndTheDevice()
	{
		var token = Boot(true);
		var enc = Encourage.Instance;
		Assert.True(Answer<bool>(cb => enc.UploadLevel(7, () => cb(true), () => cb(false))));
		Assert.False(Answer<QueryTaskResult>(cb => enc.QueryTask("watch_video", r => cb(r), () => Assert.Fail("query"))).is_done);
		Assert.Equal(50L, Answer<long>(cb => enc.DoTask("watch_video", r => cb(r), e => Assert.Fail("task " + e), false, false)));
		enc.ActionAfterVideoReward("caller_video", 1);
		Until(() => (int)server.User(token)["energy"] == 1);
		var user = server.User(token);
		Assert.Equal((7, 50), ((int)user["grade"], (int)user["coins"]));

		enc.OpenWithDrawDialog();
		enc.OpenWithDrawDialog();                                                  // open already: refreshed, not a second one
		enc.OpenCouponCenterDialog();
		enc.OpenDailySignDialog();
		Until(() => DialogStateManager.Instance.IsDialogExist<DlgCouponCenterState>() && DialogStateManager.Instance.IsDialogExist<DailyRedPacketDlgState>());
		Assert.Equal(1, Player.Describe().Split('\n').Count(l => l.Contains("DlgWithDrawNew(Clone)")));
		enc.CloseAllDialog();
		Player.Wait(1f);
		Assert.False(DialogStateManager.Instance.IsDialogExist<DlgWithDrawNewState>());

		TelnozaGameSDK.EmailFeedBack();
		Assert.StartsWith(TextConst.FEED_BACK_EMAIL, BBaseHelper.Mails.Last());

		var prefabs = new LRUCache<string>(10);                                 // the dialogs' prefab cache keeps the last ten
		for (int i = 0; i <= 10; i++) prefabs.Put("Prefabs/Dialogs/" + i, "prefab " + i);
		Assert.Null(prefabs.Get("Prefabs/Dialogs/0"));
		Assert.Equal(10, prefabs.Values.Count);
	}

	[Fact]
	public void SdkErrorPathsVideoLimitAndDeleteUserData()
	{
		var token = Boot();
		var enc = Encourage.Instance;
		Assert.False(Answer<bool>(cb => enc.UploadLevel(-1, () => cb(true), () => cb(false))));
		Assert.True(Answer<bool>(cb => enc.QueryTask("no_such_task", r => cb(false), () => cb(true))));
		server.User(token, new { sign_index = ((int)server.User(token)["sign_index"] + 3) % 10 });     // a stale signing index: 2006, then one retry
		var calls = new List<string>();
		enc.DoTask("first_login", r => calls.Add("ok"), e => calls.Add("fail" + e), false, false);
		Until(() => calls.Count > 0);
		Player.Wait(3f);
		Assert.Equal(new[] { "ok" }, calls);                                                       // answered once
		Assert.Equal(2207, Answer<int>(cb => enc.DoTask("first_login", r => cb(0), e => cb(e), false, false)));   // done already

		// The backend's daily video limit, known from the coin info.
		Assert.False(enc.IsTodayVideoLimitOfBackend());
		server.User(token, new { energy_today = new { ads_normal = 20 } });
		Answer<QueryCoinResult>(cb => Info.QueryCoinInfo(r => cb(r), e => { }));
		Assert.True(enc.IsTodayVideoLimitOfBackend());

		// Deleting the user's data: DELETE to the user-info URL; the server forgets the user, who starts again.
		var id = (long)server.User(token, new { coins = 900 })["id"];
		Answer<QueryCoinResult>(cb => Info.QueryCoinInfo(r => cb(r), e => { }));
		Assert.Equal(900, Info.GetUserCoin());
		UserInfoManager.Instance.DeleteUserInfo();
		Until(() => UsageManager.Records.Any(r => r.Contains("task_id=delete_user_info") && r.Contains("status=200")));
		Assert.Contains(UsageManager.Records, r => r.StartsWith(UsageConst.Promotion_Request) && r.Contains(WithDrawManager.Instance.apiUrl.GetDeleteUserInfoUrl() + ", task_id=delete_user_info"));
		Until(() => Info.GetUserCoin() == 0);
		Assert.NotEqual(id, (long)server.User(token)["id"]);
	}
}
