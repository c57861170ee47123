using System;

namespace Torvoza.Common
{
    public enum DogTypeEnum
    {
        CyberCno,
        DieCone,
        BitAnswerUsbCow
    }

    public enum VersionMode
    {
        SimpleVersion
    }

    /// <summary>
    /// 全局信息
    /// </summary>
    public static class GlobalObject
    {
        public static DogTypeEnum DogType;
        public static string ProcessID;
        public static string UserID;
        public static string ShopID;
        public static DateTime ShopDate;
        public static bool IsOffline;
        public static bool IsHaveStoreValue;
        public static bool StopShowWaitingForm;
        public static VersionMode VersionMode;
    }

    public static class GenericCommon
    {
        public static void WriteTextLog(string text)
        {
            Dorvitec.Generic.GenericObject.WriteTextLog(text);
        }
    }

    public class CommonEventArgs : EventArgs
    {
        public object ObjectValue { get; set; }
    }

    public static class CustomEventManager
    {
        /// <summary>
        /// 主窗体状态改变时触发，由插件 IMainFormStatusChanged 处理
        /// </summary>
        public static event EventHandler<CommonEventArgs> MainFormStatusChanged;

        public static void OnMainFormStatusChanged(object sender, object value)
        {
            MainFormStatusChanged?.Invoke(sender, new CommonEventArgs() { ObjectValue = value });
        }
    }
}
