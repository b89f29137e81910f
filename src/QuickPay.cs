using System;
using Framework;

/// <summary>
/// The sign-in SDK's side of the game: Login raises onLogin with the signed-in user, SetGameRole
/// reports the player's role.
/// </summary>
public class QuickPay : SingletonTemplate<QuickPay>
{
    public event Action<quicksdk.UserInfo> onLogin;

    public void Login()
    {
        quicksdk.QuickSDK.getInstance().login(info => onLogin?.Invoke(info));
    }

    public void SetGameRole()
    {
        quicksdk.QuickSDK.getInstance().setGameRoleInfo(ModelLogin.inst.account, ModelPlayer.inst.info.Name);
    }
}
