using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Telnoza.Game.SDK;
using uframework;
using UnityEngine.StandIn;
using Xunit;
using static GameRun;

// Jobs G1–G13: the cash / red-packet SDK played from the game screen against the server stand-in, which the
// fixture builds and starts as its own process (`--port 0`) and points the client at through GAME_SERVER_URL.
// SdkApiTests (G14–G17) use the same fixture.
public sealed class CashServer : IDisposable
{
	readonly Process proc;
	public readonly string Url;
	static readonly HttpClient http = new HttpClient();

	public CashServer()
	{
		var dir = Path.Combine(Player.FindRoot(), "stubs", "GameServer");
		using (var build = Process.Start(new ProcessStartInfo("dotnet", "build \"" + dir + "\" -nologo -v:q") { RedirectStandardOutput = true, UseShellExecute = false }))
		{
			build.StandardOutput.ReadToEnd();
			build.WaitForExit();
			Assert.Equal(0, build.ExitCode);
		}
		var started = new ManualResetEventSlim();
		string first = null;
		proc = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, "bin", "Debug", "net10.0", "GameServer.dll") + "\" --port 0") { RedirectStandardOutput = true, UseShellExecute = false });
		proc.OutputDataReceived += (_, e) => { if (first == null && e.Data != null) { first = e.Data; started.Set(); } };
		proc.BeginOutputReadLine();
		Assert.True(started.Wait(TimeSpan.FromSeconds(30)), "server did not start");
		Url = first.Substring(first.IndexOf("http")).TrimEnd('/');
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
		Player.FrameSleepMs = 1;                                                // lets the server's answers arrive while frames run
	}

	// The server's record of a user (GET), after merging `change` into it (POST).
	public JObject User(string token, object change = null) => JObject.Parse(change == null
		? http.GetStringAsync(Url + "/debug/user?token=" + token).Result
		: http.PostAsync(Url + "/debug/user?token=" + token, new StringContent(JObject.FromObject(change).ToString(), Encoding.UTF8)).Result.Content.ReadAsStringAsync().Result);

	// The tokens of the users the server has heard of.
	public string Users() => http.GetStringAsync(Url + "/debug/user").Result;

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		Player.FrameSleepMs = 0;
		try { proc.Kill(true); } catch (InvalidOperationException) { }
	}
}

public class CashSdkTests : IClassFixture<CashServer>, IDisposable
{
	readonly CashServer server;
	public CashSdkTests(CashServer server) { this.server = server; }
	public void Dispose() => Fresh();   // no open dialog left for the next class's boot

	static WithDrawInfo Info => WithDrawManager.Instance.info;

	// A new launch as a new process would have it: no SDK singletons or open dialogs left from an earlier boot.
	static void Fresh()
	{
		const BindingFlags S = BindingFlags.NonPublic | BindingFlags.Static;
		foreach (var t in new[] { typeof(WithDrawManager), typeof(OnlineRedPacketManager), typeof(UserInfoManager) })
			typeof(TSingleton<>).MakeGenericType(t).GetField("_instance", S).SetValue(null, null);
		var m = typeof(DialogStateManager);
		m.GetField("_CurrentState", S).SetValue(null, null);
		m.GetField("dialogStack", S).SetValue(null, new MyStack<DialogStateInterface>());
		((System.Collections.IList)m.GetField("pendingDialogs", S).GetValue(null)).Clear();
		((System.Collections.IDictionary)m.GetField("singleTaskDialogs", S).GetValue(null)).Clear();
	}

	// A save folder whose device token is `token` (the UBase stand-in keeps it in PlayerPrefs).
	static string SaveWithToken(string token)
	{
		var save = GameRun.NewSaveDir();
		File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), "{\"bbase_token\":\"" + token + "\"}");
		return save;
	}

	// A first launch whose device token is `token`, with the server's user set up first; consent, then the battle.
	string Start(object user = null, bool battle = true)
	{
		var token = Guid.NewGuid().ToString("N");
		if (user != null) server.User(token, user);
		Fresh();
		var save = SaveWithToken(token);
		GameRun.ToTitle(save, server.Url);
		Player.Run("tap \"Confirm Button\"");
		if (battle)
		{
			Until(() => Encourage.Instance.HasInit());
			Player.Run("tap TitleScreen.StartGame");
			Player.Wait(5f);
		}
		return token;
	}

	static string Tap(string what) { var r = Player.Run("tap " + what); Player.Wait(1f); return r + "\n" + Player.Run("screen"); }
	static string Close(string dialog) => Tap("\"" + dialog + "(Clone)/Bg/Close\"");
	static bool Open<T>() where T : DialogStateAbstract => DialogStateManager.Instance.IsDialogExist<T>();

	static string Screen => Player.Run("screen");
	const string Daily = "dailyGoodItem/btnWithDraw", Next = "\"tempCell(Clone)/btnWithDraw#1\"", PayWayGo = "\"DlgPayWay(Clone)/Bg/btnWithDraw\"";
	// Leaving the app and coming back: the withdraw centre asks the server again (OnApplicationPause).
	static void Refresh(Func<bool> arrived) { Player.Pause(true); Player.Pause(false); Until(arrived); Player.Wait(0.5f); }
	static string See(string text) { Until(() => Screen.Contains(text)); return Screen; }
	static void Login() { Tap(Daily); Tap("\"WeChat login\""); Until(() => LoginHelper.AlreadyLogin()); Player.Wait(1f); }

	// The SDK's consent comes only from an accepted launch gate: with no server the gate closes itself and gives none,
	// and on the next launch, the server up, no request is sent until "Accept".
	[Fact]
	public void ConsentOnlyFromTheAcceptedLaunchGate()
	{
		var token = Guid.NewGuid().ToString("N");
		var save = SaveWithToken(token);
		Fresh();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9");
		try { GameRun.ToTitle(save, "http://127.0.0.1:9"); }
		finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url); }
		Assert.DoesNotContain("Confirm Button", Screen);

		Fresh();
		GameRun.ToTitle(save, server.Url);
		Assert.Contains("Confirm Button", Screen);
		Assert.DoesNotContain(token, server.Users());
		Player.Run("tap \"Confirm Button\"");
		Until(() => server.Users().Contains(token));
	}

	[Fact]
	public void G1_InitAfterConsentLoadsTheAccountAndBlocksARiskyUser()
	{
		var token = Start(new { coins = 1234, energy = 1 });
		Assert.Equal(1234, Info.GetUserCoin());
		Assert.Equal(9, Info.GetGoods().Count);
		Until(() => Info.GetClockInInfo().today_clock_in);
		Assert.Equal(1, (int)server.User(token)["clock_in_days"]);

		Start(new { risk = true }, battle: false);
		Until(() => WithDrawManager.Instance.blackListLoadState == -1);
		Player.Wait(1f);
		Assert.True(Open<DlgBlackListState>());
		Assert.False(Encourage.Instance.HasInit());
		Player.Run("tap Close");
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void G2_G3_BalanceBubbleAndTheWithdrawCentre()
	{
		var token = Start(new { coins = 3500, energy = 1, grade = 1 });
		Player.Wait(1.5f);
		Assert.Contains("Coin Text \"3500\"", Screen);
		Assert.DoesNotContain("可提现", Screen);                                   // 1 coupon of the 2 the 0.3 yuan needs
		server.User(token, new { energy = 2 });
		Tap("\"Withdraw Button\"");                                             // the centre asks the server again
		See("oreCount \"2\"");
		See("通过第2关可解锁");                                                        // the 0.5 yuan's tip: level 2
		See("Bubble Text \"可提现\"");
		Tap("Rules");                                                           // the rules page, from the server, in the web view
		var web = UnityEngine.Object.FindObjectOfType<WebViewObject>();
		Assert.StartsWith(server.Url + "/game/cash/" + Encourage.Instance.Config.urlId + "/coin/query_rules?", web.Url);
		Assert.Contains("红包币 3500，提现券 2，关卡 1", new HttpClient().GetStringAsync(web.Url).Result);
	}

	[Fact]
	public void G4_G5_G12_DailyWithdrawRefusalsThenPayoutTimerAndRecords()
	{
		var token = Start();
		Tap("\"Withdraw Button\"");
		Tap(Daily);
		Assert.True(Open<DlgWxLoginNewState>());                                // not signed in: the WeChat dialog
		Tap("\"WeChat login\"");
		Until(() => LoginHelper.AlreadyLogin());
		Assert.Contains("关卡未达成", Tap(Daily));                                   // level 0 < 1
		server.User(token, new { grade = 1 }); Refresh(() => Info.GetUserStageNum() == 1);
		Tap(Daily);
		Assert.True(Open<DlgCouponCenterState>());                              // 0 coupons < 2
		Close("DlgCouponCenter");
		server.User(token, new { energy = 2 }); Refresh(() => Info.GetEnergyCount() == 2);
		Assert.Contains("还需要3000红包币", Tap(Daily));                              // red coins 0 < 3000
		Close("DlgMoreRedCoin");
		server.User(token, new { coins = 3200 }); Refresh(() => Info.GetUserCoin() == 3200);
		Tap(Daily);
		Until(() => Open<DlgWithDrawSuccessTipsNewState>());
		var u = server.User(token);
		Assert.Equal("提现成功", (string)u["orders"][0]["status"]);
		Assert.Equal(200, (int)u["coins"]);
		Assert.Equal(0, (int)u["energy"]);
		Player.Run("tap btnContinue");
		See("00:29:5");                                                         // the 30-minute wait before the next 0.3
		Tap(Daily);
		Assert.True(Open<DlgWithDrawLeftTimeTipsState>());
		Close("DlgWithDrawLeftTimeTips");
		Tap("Records");
		See("status \"提现成功\"");
	}

	[Fact]
	public void G4_G12_ChannelChoiceAndTheIdentityForm()
	{
		var token = Start(new { coins = 5000, energy = 3, grade = 2 });
		Tap("\"Withdraw Button\"");
		Login();
		Tap(Next);                                                              // 0.5 yuan: three channels
		Until(() => Open<DlgPayWayState>());
		Tap("btnChooseZFB");
		Assert.Contains("您尚未绑定提现账户", Tap(PayWayGo));
		Assert.Contains("请完善您的支付信息", Tap("Submit"));                            // empty form refused
		Player.Run("type NameInput 张三");
		Player.Run("type IDCardInput 110101199003070012");                      // wrong check digit
		Player.Run("type ZFBInput zs@example.com");
		Tap("Submit");
		Until(() => !Open<DlgPayWayState>());
		var u = server.User(token);
		Assert.Equal("支付失败", (string)u["orders"][0]["status"]);                 // refused by the payout service, refunded
		Assert.Equal(5000, (int)u["coins"]);
		Close("DlgWithDrawNew");                                                // the failure tip waits for the centre to close
		See("未实名认证");
		Close("DlgWithDrawFailTips");
		Tap("\"Withdraw Button\"");
		Tap(Next);
		Until(() => Open<DlgPayWayState>());
		Tap("btnChooseZFB");
		Tap(PayWayGo);
		Player.Run("type NameInput 张三");
		Player.Run("type IDCardInput 110101199003070011");
		Player.Run("type ZFBInput zs@example.com");
		Tap("Submit");
		Until(() => (string)server.User(token)["orders"][1]["status"] == "提现成功");
		Assert.Equal("110101199003070011", (string)server.User(token)["pay"]["id_card"]);
	}

	[Fact]
	public void G6_G13_DailySignInDoubledByAVideoWithANativeAd()
	{
		var token = Start();
		Tap("\"Red Packet Button\"");
		Tap("BtnGet");
		Assert.Contains("看视频+300", Screen);
		Assert.Contains(AndroidStandIn.UnityAdHelper.Native, Encourage.Instance.Config.nativeTu); // the dialog's native ad
		Assert.NotNull(Player.FindObject("DlgLandingRedPacket(Clone)/AdPanel"));      // its panel opened: the ad was loaded first
		Tap("BtnVideo");
		Until(() => (int)server.User(token)["coins"] == 600);
		See("Reward Text \"+1\"");                                               // the ad overlay shown over the video
		Assert.Equal(1, (int)server.User(token)["sign_days"]);
		Until(() => AndroidStandIn.UnityAdHelper.Native == -1);                 // removed with the dialog
		var s = Tap("\"Red Packet Button\"");                                   // signed today: no second claim
		Assert.Contains("TxtGot", s);
		Assert.DoesNotContain("BtnGet", s);
	}

	[Fact]
	public void G7_OnlineRedPacketAfterFiveMinutes()
	{
		var token = Start();
		Tap("\"Red Packet Button\"");
		Assert.Contains("后可领取", Screen);
		Tap("\"Coupon Center Button\"");
		Player.Run("tap BtnLimitRedPacket.OnClick");                          // again, under the coupon centre: the one below goes
		Player.Wait(2f);
		Assert.True(Open<DlgCouponCenterState>());
		Assert.Contains("后可领取", Close("DlgCouponCenter"));                   // then opens again
		Player.Run("tap DailyRedPacketDlgController.GetOnlineReward");          // too early: nothing
		Tap("BtnClose");
		Player.FrameSleepMs = 0;
		Player.Wait(300f);
		Player.FrameSleepMs = 1;
		Assert.Contains("Time Text \"可领取\"", Screen);
		Tap("\"Red Packet Button\"");
		Tap("btnOnlineGet");
		Until(() => (int)server.User(token)["coins"] == 200);
		See("Coin Text \"200\"");                                               // after the red coin's fly to the withdraw button
		Assert.Equal(1, (int)server.User(token)["tasks_today"]["redpacket_300"]);
		See("后可领取");                                                          // the 10-minute stage counts down
	}

	[Fact]
	public void G8_CouponCentreVideoCreditsACouponUpToTheDailyLimit()
	{
		var token = Start(new { energy_today = new { ads_ticket = 10 } });
		Tap("\"Coupon Center Button\"");
		Assert.Contains("今日视频次数已用完", Tap("goVideo/btn"));                       // the server's daily limit
		Close("DlgCouponCenter");
		server.User(token, new { energy_today = new { ads_ticket = 9 } });
		Tap("\"Withdraw Button\"");                                             // asks the server again
		Until(() => !UserInfoManager.Instance.IsCouponVideoLimitOfBackend);
		Close("DlgWithDrawNew");
		Tap("\"Coupon Center Button\"");
		Assert.Contains("看视频(9/10)", Screen);
		Tap("goVideo/btn");
		Until(() => (int)server.User(token)["energy"] == 1);
		Assert.Contains("看视频(10/10)", Screen);
		Assert.Contains("视频倒计时中", Tap("goVideo/btnGray"));                      // 3 minutes between videos
	}

	[Fact]
	public void G9_SurpriseGiftInstallCreditsCoupons()
	{
		var token = Start();
		See("Gift Icon");                                                       // the ad network's offers came in
		Tap("\"Gift Icon\"");
		See("Offer App 6001A");
		Tap("\"tempCell(Clone)/btnGet#1\"");                                    // installs the offer; the player comes back
		Player.Pause(true); Player.Pause(false);
		Until(() => Open<DlgZGAdGiftRewardState>());
		See("txtNum \"x2\"");
		Assert.Equal(2, (int)server.User(token)["energy"]);
	}

	[Fact]
	public void G10_NewUserGiftOnce()
	{
		var token = Start();
		Player.Run("tap Encourage.OpenNewUserGiftDialog");
		See("txtReward \"3000\"");
		Assert.Equal(3000, (int)server.User(token)["coins"]);
		Tap("Claim");
		Player.Run("tap Encourage.OpenNewUserGiftDialog");                      // the first_login task is done
		Player.Wait(2f);
		Assert.False(Open<DlgNewUserGiftDirectState>());
		Assert.Equal(3000, (int)server.User(token)["coins"]);
	}

	[Fact]
	public void G11_ErrorAnswerShowsTheNetworkErrorDialog()
	{
		var token = Start(new { coins = 3000, energy = 2, grade = 1 });
		Tap("\"Withdraw Button\"");
		Login();
		server.User(token, new { fail_code = 77001 });
		Tap(Daily);
		Assert.Contains("77001", See("服务出错"));
		Assert.Empty(server.User(token, new { fail_code = 0 })["orders"]);
	}

	[Fact]
	public void G11_ServerDownLeavesTheSdkUnloadedWithoutADialog()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9");
		try
		{
			Start(battle: false);
			Until(() => WithDrawManager.Instance.blackListLoadState == -1);
			Player.Run("tap TitleScreen.StartGame");
			Player.Wait(5f);
			Tap("\"Withdraw Button\"");
			See("redpacketCoin \"0\"");
			Player.Wait(5f);
			Assert.False(Encourage.Instance.HasInit());
			Assert.False(Open<DlgNetErrorState>());
		}
		finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url); }
	}
}
