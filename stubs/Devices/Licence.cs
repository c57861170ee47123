// 授权（加密狗、授权服务器）的替代品（stand-in）：不论设置和日期如何，一律拒绝授权，没有任何钥匙能通过。
using System;

namespace Torvoza.Pos
{
    /// <summary>
    /// 加密狗服务的替代品：检查总是返回 Stop
    /// </summary>
    public class CheckDogServerWrap
    {
        public enum AuthStatus { Checking, Error, Stop, Success }

        public static CheckDogServerWrap Instance { get; } = new CheckDogServerWrap();

        public AuthStatus Check(ref string msg)
        {
            msg = GetResourceString("MSG_REFUSED");
            return AuthStatus.Stop;
        }

        public int GetCheckInterval()
        {
            return 10;
        }

        public string GetResourceString(string key)
        {
            return key == "MSG_KEEPTIMES" ? "加密狗验证时间已到，系统将退出。" : "未找到有效的加密狗授权，系统将退出。";
        }

        public void Logout()
        {
        }
    }
}

namespace Torvoza.BitAnswer
{
    public class BitAnswerException : Exception
    {
        public BitAnswerException(int errorCode) : base(BitAnswerPackage.GetErrorMessage(errorCode))
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    /// <summary>
    /// 比特授权的替代品：检查总是抛出未授权异常
    /// </summary>
    public class BitAnswerPackage
    {
        private const int NotAuthorized = 0x101;

        public static BitAnswerPackage Instance { get; } = new BitAnswerPackage();

        public void Check()
        {
            throw new BitAnswerException(NotAuthorized);
        }

        public void Logout()
        {
        }

        public static string GetErrorMessage(int errorCode)
        {
            return string.Format("未找到有效的授权（错误码：{0}）。", errorCode);
        }
    }
}
