// Stand-in for the anti-addiction service (com.telsaren.game.antiaddiction.AntiAddictionSDK): real-name sign-up answers a moment later: a name and a valid ID card number (IdCard.cs) pass, the age from its birth date, kept in PlayerPrefs; play time is counted from start to stop on the wall clock.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;

namespace AndroidStandIn
{
	[JavaClass("com.telsaren.game.antiaddiction.AntiAddictionSDK")]
	public class AntiAddictionSDK
	{
		const string AuthKey = "anti_addiction_auth", AgeKey = "anti_addiction_age", TrialKey = "anti_addiction_trial";
		public static int AdultAge = 30;
		static readonly object s_Lock = new object();
		static int s_Mode;
		static long s_StartedAt = -1, s_PlayedMs;
		static DateTime s_Day = DateTime.Today;

		// The wall clock, unless a caller (a test) sets another, in Unix milliseconds.
		public static Func<long> Clock;
		public static long Now() => Clock != null ? Clock() : DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

		public static void authenticateUser(string name, string idCard, int policyMode, AndroidJavaProxy callback)
		{
			bool ok = IdCard.Valid(idCard, out var birth) && !string.IsNullOrWhiteSpace(name);
			int age = DateTime.Today.Year - birth.Year;
			if (birth > DateTime.Today.AddYears(-age)) age--;
			if (ok) { PlayerPrefs.SetInt(AuthKey, 1); PlayerPrefs.SetInt(AgeKey, age); }
			Debug.Log("[AntiAddiction] real-name " + (ok ? "verified, age " + age : "rejected"));
			Player.After(0.3f, () => callback?.Invoke("onAuthenticated", new object[] { ok }));
		}
		public static bool isAuthenticated() => PlayerPrefs.GetInt(AuthKey, 0) == 1;
		public static int getAge() => isAuthenticated() ? PlayerPrefs.GetInt(AgeKey, AdultAge) : 0;

		public static void start(int mode)
		{
			lock (s_Lock) { Roll(); s_Mode = mode; if (s_StartedAt < 0) s_StartedAt = Now(); }
			if (mode == 1 && !PlayerPrefs.HasKey(TrialKey)) PlayerPrefs.SetString(TrialKey, Now().ToString(CultureInfo.InvariantCulture));
		}
		public static void stop() { lock (s_Lock) { Roll(); if (s_StartedAt >= 0) s_PlayedMs += Now() - s_StartedAt; s_StartedAt = -1; } }
		public static int getPlayMode() => s_Mode;
		public static long getTrialTime() => long.TryParse(PlayerPrefs.GetString(TrialKey, ""), out var t) ? t : 0;
		public static long getPlayDurationOfDay() { lock (s_Lock) { Roll(); return (s_PlayedMs + (s_StartedAt >= 0 ? Now() - s_StartedAt : 0)) / 1000; } } // seconds, as the handler's limits
		public static long getCurrentTime() => Now();
		public static string getIdentifier() => Application.identifier;

		// A new day starts the count again.
		static void Roll()
		{
			var today = DateTimeOffset.FromUnixTimeMilliseconds(Now()).LocalDateTime.Date;
			if (today == s_Day) return;
			s_Day = today; s_PlayedMs = 0;
			if (s_StartedAt >= 0) s_StartedAt = Math.Max(s_StartedAt, new DateTimeOffset(today).ToUnixTimeMilliseconds());
		}
	}
}
