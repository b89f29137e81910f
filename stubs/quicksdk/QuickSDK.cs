// Stand-in for the sign-in SDK (not the SDK): signs in one local user with a fresh token, reports
// a fixed channel and prints the role it is given.
using System;

namespace quicksdk {
    public class UserInfo {
        public string uid;
        public string token;
    }

    public class QuickSDK {
        private static readonly QuickSDK _instance = new QuickSDK();

        public static QuickSDK getInstance() {
            return _instance;
        }

        public int channelType() {
            return 1;
        }

        public void login(Action<UserInfo> onLoginSuccess) {
            onLoginSuccess(new UserInfo { uid = "10001", token = Guid.NewGuid().ToString("N") });
        }

        public void setGameRoleInfo(string roleId, string roleName) {
            Console.WriteLine($"quicksdk role {roleId} {roleName}");
        }
    }
}
