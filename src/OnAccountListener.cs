/*
 * Receives account callbacks from the game SDK and mirrors them into LoginHelper and game events.
 * onTokenUpdate caches each non-empty token, and onLoginSuccess later saves that cached value, so
 * a token update must come first or updatedToken is still null when passed on. Verify failure
 * raises LOGIN_FAIL; login success raises LOGIN_SUCCESS, then UPDATE_USER_INFO; user exit and
 * logout both clear the stored token.
 */
using Telnoza.Game.SDK;

public class OnAccountListener : IAccountListener {
	private string updatedToken;

	public void onTokenUpdate(string token) {
		Log.LogNormal("WXAccount, onTokenUpdate");
		if (string.IsNullOrEmpty(token) == false) {
			updatedToken = token;
			LoginHelper.UpdateLoginState(token);
		}
	}

	public void onLoginVerifySuccess(string loginResponse) {
		Log.LogNormal("WXAccount, onLoginVerifySuccess loginResponse=" + loginResponse);
		LoginHelper.SaveWechatInfo(loginResponse);
	}

	public void onLoginVerifyFailed(int resultCode) {
		Log.LogNormal("WXAccount, onLoginVerifyFailed resultCode=" + resultCode);
		EventManager.Instance.DispatchEvent(EventDefine.LOGIN_FAIL, null, null);
	}
	
	public void onLoginSuccess(string loginFrom) {
		Log.LogNormal("WXAccount, onLoginSuccess from=" + loginFrom);
		LoginHelper.LoginSuccess(updatedToken);

		EventManager.Instance.DispatchEvent(EventDefine.LOGIN_SUCCESS, null, null);
		EventManager.Instance.DispatchEvent(EventDefine.UPDATE_USER_INFO, null, null);
	}

	public void onLoginExitByUser(string loginFrom, int resultCode) {
		Log.LogNormal("WXAccount, onLoginExitByUser from=" + loginFrom + ", resultCode=" + resultCode);
		LoginHelper.LogoutSuccess();
	}
	
	public void onLogoutSuccess(bool isKickOff) {
		Log.LogNormal("WXAccount, onLogoutSuccess isKickOff=" + isKickOff.ToString());
		LoginHelper.LogoutSuccess();

		EventManager.Instance.DispatchEvent(EventDefine.UPDATE_USER_INFO, null, null);
	}
	
	public void onLogoutFailed(bool isKickOff) {
		Log.LogNormal("WXAccount, onLogoutFailed isKickOff=" + isKickOff.ToString());
	}
}
