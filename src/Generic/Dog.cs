/*
 * Logs in to and logs out of the licence dongle service chosen by GlobalObject.DogType, calling a
 * different library for each of three dongle kinds. CheckDog returns true only when the selected
 * service accepts the check. LogoutDog releases the same service, so both methods depend on
 * DogType having the same value between the two calls.
 */
using System;
using Torvoza.Common;

namespace Dorvitec.Generic
{
    /// <summary>
    /// 按授权方式（GlobalObject.DogType）登录、注销加密狗
    /// </summary>
    public static class Dog
    {
        /// <summary>
        /// Only the CyberCno branch passes on the user ID and name. No branch reads shopID or
        /// shopName. Any DogType not listed here returns false.
        /// </summary>
        public static bool CheckDog(string shopID, string shopName, string userID, string userName)
        {
            switch (GlobalObject.DogType)
            {
                case DogTypeEnum.CyberCno:
                    return Torvoza.Eip.BusinessCommon.CloudServerLogin(2, userID, userName);
                case DogTypeEnum.DieCone:
                    // Check fills in a message, but it is dropped here. Only the Success status
                    // counts as a pass.
                    string msg = "";
                    return Torvoza.Pos.CheckDogServerWrap.Instance.Check(ref msg) == Torvoza.Pos.CheckDogServerWrap.AuthStatus.Success;
                case DogTypeEnum.BitAnswerUsbCow:
                    // The BitAnswer check reports failure by throwing. A BitAnswerException is
                    // therefore logged and turned into false, while exceptions of other types
                    // reach the caller.
                    try
                    {
                        Torvoza.BitAnswer.BitAnswerPackage.Instance.Check();
                        return true;
                    }
                    catch (Torvoza.BitAnswer.BitAnswerException ex)
                    {
                        GenericObject.WriteTextLog(ex.Message);
                        return false;
                    }
                default:
                    return false;
            }
        }

        public static void LogoutDog()
        {
            // DogType values that are not listed do nothing here, just as CheckDog returns false
            // for them.
            switch (GlobalObject.DogType)
            {
                case DogTypeEnum.CyberCno:
                    Torvoza.Fgs.Agent.SysManager.LogOutSys(GlobalObject.ProcessID);
                    break;
                case DogTypeEnum.DieCone:
                    Torvoza.Pos.CheckDogServerWrap.Instance.Logout();
                    break;
                case DogTypeEnum.BitAnswerUsbCow:
                    Torvoza.BitAnswer.BitAnswerPackage.Instance.Logout();
                    break;
            }
        }
    }
}
