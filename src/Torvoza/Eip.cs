using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Dorvitec.Generic;

namespace Torvoza.Eip
{
    public static class BusinessCommon
    {
        public static void ShowMessage(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 在另一线程显示消息，不阻塞调用的后台线程
        /// </summary>
        public static void ShowBagroupMessageBox(string message)
        {
            new System.Threading.Thread(() => ShowMessage(message, "")) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 登录云授权服务器
        /// </summary>
        public static bool CloudServerLogin(int loginType, string userID, string userName)
        {
            return ServiceProxy.Scalar("CloudServerLogin", "loginType", loginType, "user", userID, "userName", userName) == "1";
        }

        /// <summary>
        /// 在服务器上记录操作日志
        /// </summary>
        public static void RecordOperateLogData(int moduleID, string fileName, string operation, string description, string shopID, string remark)
        {
            ServiceProxy.Call("RecordOperateLog", "moduleID", moduleID, "fileName", fileName, "operation", operation,
                "description", description, "shop", shopID, "remark", remark, "user", Torvoza.Common.GlobalObject.UserID);
        }
    }

    public static class CacheManager
    {
        private static readonly Dictionary<string, string> _Options = new Dictionary<string, string>();

        /// <summary>
        /// 服务器选项（缓存），为空时返回默认值
        /// </summary>
        public static string GetOption(string name, string defaultValue)
        {
            string value;
            lock (_Options)
            {
                if (!_Options.TryGetValue(name, out value))
                {
                    value = ServiceProxy.Scalar("GetOptions", "name", name);
                    if (ServiceProxy.ReturnID >= 0)
                        _Options[name] = value;
                }
            }
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }

    public static class ExceptionManager
    {
        public static void ShowMessage(string message, string caption, string detail)
        {
            GenericObject.WriteTextLog(detail);
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public static class AccessRightManager
    {
        private static readonly HashSet<string> _CompatibleIDList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 兼容模式（服务器选项 IsCompatibleMode）
        /// </summary>
        public static bool IsCompatibleMode
        {
            get { return CacheManager.GetOption("IsCompatibleMode", "0") == "1"; }
        }

        /// <summary>
        /// 登记新增的模块：兼容模式下视为有权限
        /// </summary>
        public static void SetCompatibleIDList(string moduleID)
        {
            lock (_CompatibleIDList)
                _CompatibleIDList.Add(moduleID);
        }

        internal static bool IsCompatibleGranted(string moduleID)
        {
            lock (_CompatibleIDList)
                if (!_CompatibleIDList.Contains(moduleID))
                    return false;
            return IsCompatibleMode;
        }

        /// <summary>
        /// 删除版本（Version 列）不在列表中的行
        /// </summary>
        public static void SetVersion(DataTable dt, string versions)
        {
            string[] list = versions.Split(',');
            foreach (DataRow dr in dt.Rows.Cast<DataRow>().ToArray())
                if (!list.Contains(GenericObject.ConvertToString(dr["Version"]).Trim()))
                    dt.Rows.Remove(dr);
        }
    }

    public static class LanguageManager
    {
        public static string GetLanguage(string module, string key)
        {
            return GetLanguage(module, key, key);
        }

        public static string GetLanguage(string module, string key, string defaultText)
        {
            string text;
            return Dorvitec.Generic.LanguageManager.TryGet(module, key, GlobalDorvitec.GlobalDorvitecObject?.LanguageID, out text) ? text : defaultText;
        }
    }
}

namespace Torvoza.Eip.Interfaces
{
    /// <summary>
    /// 插件：在主窗体菜单上添加按钮，决定收银按钮是否显示，启动时执行
    /// </summary>
    public interface IAddBarItem
    {
        void AddBarItem(Form form, DevExpress.XtraBars.Bar bar);
        void IsShowPOS(ref bool show);
        void ExecAddIn(Form form);
    }

    /// <summary>
    /// 插件：主窗体状态改变时得到通知
    /// </summary>
    public interface IMainFormStatusChanged
    {
        void MainFormStatusChanged(Form form, DevExpress.XtraBars.BarManager barManager, Dictionary<string, object> values);
    }
}

namespace Torvoza.Controls
{
    /// <summary>
    /// 模块窗体的基类
    /// </summary>
    public class Form : DevExpress.XtraEditors.XtraForm
    {
        public Form()
        {
            Name = GetType().Name;
        }
    }
}
