/*
 * Keeps the social login state in PlayerPrefs under four keys: a token, a login flag, a nickname
 * and an avatar URL. LoginSuccess stores the token and sets the flag to 1, UpdateLoginState clears
 * the flag when an incoming token differs from the stored one, and LogoutSuccess blanks the token
 * and clears the flag. SaveWechatInfo parses the login response, then parses the JSON string held
 * in its weixin_ext field for the profile.
 */
using Telnoza.Game.SDK;
using Newtonsoft.Json;
using UnityEngine;

public class LoginHelper {
	private const string WX_TOKEN = "WX_TOKEN";
	private const string WX_LOGIN_STATE = "WX_LOGIN_STATE";
	private const string WX_USER_NICK_NAME = "WX_USER_NICK_NAME";
	private const string WX_USER_IMAGE_URL = "WX_USER_IMAGE_URL";

	public static string GetNickName(string defaultName) {
		return PlayerPrefs.GetString(WX_USER_NICK_NAME, defaultName);
	}

	public static void SetNickName(string name) {
		PlayerPrefs.SetString(WX_USER_NICK_NAME, name);
	}

	public static string GetHeadUrl() {
		return PlayerPrefs.GetString(WX_USER_IMAGE_URL);
	}

	public static void SaveWechatInfo(string loginResponse) {
		WeChatUserInfo wechatInfo = JsonConvert.DeserializeObject<WeChatUserInfo>(loginResponse);
		WeChatExt ext = JsonConvert.DeserializeObject<WeChatExt>(wechatInfo.weixin_ext);

		PlayerPrefs.SetString(WX_USER_NICK_NAME, ext.nickname);
		PlayerPrefs.SetString(WX_USER_IMAGE_URL, ext.headimgurl);
	}

	/// <summary>
	/// Needs both a positive flag and a non-empty token, so once UpdateLoginState clears the flag,
	/// a stored token alone no longer counts as logged in.
	/// </summary>
	public static bool AlreadyLogin() {
		int status = PlayerPrefs.GetInt(WX_LOGIN_STATE, 0);
		string token = PlayerPrefs.GetString(WX_TOKEN, "");

		return ((status > 0) && (string.IsNullOrEmpty(token) == false));
	}

	public static void UpdateLoginState(string token) {
		string localToken = PlayerPrefs.GetString(WX_TOKEN, "");
		if (token != localToken) {
			PlayerPrefs.SetInt(WX_LOGIN_STATE, 0);
		}
	}

	public static void LoginSuccess(string token) {
		TelnozaGameSDK.SetToken(token);
		PlayerPrefs.SetString(WX_TOKEN, token);
		PlayerPrefs.SetInt(WX_LOGIN_STATE, 1);
	}

	public static void LogoutSuccess() {
		PlayerPrefs.SetString(WX_TOKEN, "");
		PlayerPrefs.SetInt(WX_LOGIN_STATE, 0);
	}

	public static bool HasWechatToken() {
		return string.IsNullOrEmpty(PlayerPrefs.GetString(WX_TOKEN, "")) == false;
	}

	public static string GetWechatToken() {
		return PlayerPrefs.GetString(WX_TOKEN, "");
	}
}
