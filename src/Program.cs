using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using Dorvitec.Generic;
using Dorvitec.LocalBusiness;

namespace Dorvitec.Main
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            SposMainForm form = CreateMainForm(ConfigurationManager.AppSettings);
            if (form != null)
                Application.Run(form);
        }

        /// <summary>
        /// 按终端设置连接总部、填写登录信息并创建主窗体；无法连接或用户无效时返回 null
        /// </summary>
        internal static SposMainForm CreateMainForm(NameValueCollection settings)
        {
            LocalDatabase.FileName = settings["LocalDatabase"];
            GlobalDorvitec.MiteNixMode = settings["MiteNixMode"] == "1";
            GlobalDorvitec.VipMode = settings["VipMode"] == "1";

            WebServiceDorvitecGeneric dorvitecGeneric = new WebServiceDorvitecGeneric(settings["ServerUrl"]);
            if (!dorvitecGeneric.CanConnected())
            {
                MessageBox.Show(LanguageManager.GetLanguage("Common", "CannotConnectServer", settings["LanguageID"]), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            DataSet user = dorvitecGeneric.GetUser(settings["UserID"]);
            if (dorvitecGeneric.ReturnID < 0)
            {
                MessageBox.Show(dorvitecGeneric.ReturnMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            GlobalDorvitec global = new GlobalDorvitec()
            {
                ShopID = settings["ShopID"],
                ShopName = settings["ShopName"],
                Machine = settings["Machine"],
                UserShift = settings["UserShift"],
                LanguageID = settings["LanguageID"],
                UserID = settings["UserID"],
                UserName = GenericObject.ConvertToString(user.Tables["User"].Rows[0]["UserName"]),
                ShopDate = DateTime.Today.ToString("yyyy-MM-dd"),
                RightListObject = new RightList(user.Tables["Right"])
            };
            GlobalDorvitec.GlobalDorvitecObject = global;

            // 授权方式只取定义过的名称，其余按默认方式检查
            Torvoza.Common.DogTypeEnum dogType;
            if (!Enum.TryParse(dorvitecGeneric.GetOptions("DogType"), out dogType) || !Enum.IsDefined(typeof(Torvoza.Common.DogTypeEnum), dogType))
                dogType = Torvoza.Common.DogTypeEnum.CyberCno;
            Torvoza.Common.GlobalObject.DogType = dogType;
            Torvoza.Common.GlobalObject.ProcessID = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
            Torvoza.Common.GlobalObject.UserID = global.UserID;
            Torvoza.Common.GlobalObject.ShopID = global.ShopID;
            Torvoza.Common.GlobalObject.ShopDate = DateTime.Today;
            Torvoza.Common.GlobalObject.IsHaveStoreValue = dorvitecGeneric.GetOptions("IsHaveStoreValue") == "1";
            GenericObject.IsHasTimestampColumn = GenericBusiness.GetTableData("SPromoEx", "*", " AND 1 = 0").Columns.Contains("Timestamp");

            SposMainForm form = new SposMainForm();
            form.DorvitecGeneric = dorvitecGeneric;
            form.GlobalDorvitecObject = global;
            return form;
        }
    }
}
