using System;
using System.Data;
using System.IO;
using Dorvitec.Generic;

namespace Dorvitec.PosOne
{
    /// <summary>
    /// 上传核销单到总部
    /// </summary>
    public static class ShopSales
    {
        /// <summary>
        /// 最近一次上传失败的原因
        /// </summary>
        public static string ReturnMessage = "";

        /// <summary>
        /// 上传一张核销单（表头行与各明细表）；返回 "不成功"（服务器拒绝）、"无法连接" 或 "成功"
        /// </summary>
        public static string Business2(DataTable checkDetail, DataTable payment, DataRow check, DataTable tokenCoil, DataTable vipAmount,
            DataTable checkScale, DataTable depositCardUse, DataTable checkSPromoEx, DataTable goodsLabelBill, DataTable bankTran, DataTable other)
        {
            DataSet ds = new DataSet("Check");
            DataTable header = check.Table.Clone();
            header.ImportRow(check);
            Add(ds, header, "Check");
            Add(ds, checkDetail, "CheckDetail");
            Add(ds, payment, "Payment");
            Add(ds, tokenCoil, "TokenCoil");
            Add(ds, vipAmount, "VipAmount");
            Add(ds, checkScale, "CheckScale");
            Add(ds, depositCardUse, "DepositCardUse");
            Add(ds, checkSPromoEx, "CheckSPromoEx");
            Add(ds, goodsLabelBill, "GoodsLabelBill");
            Add(ds, bankTran, "BankTran");
            Add(ds, other, "Other");

            StringWriter writer = new StringWriter();
            ds.WriteXml(writer, XmlWriteMode.WriteSchema);
            ServiceProxy.Call("UploadCheck", "data", writer.ToString());
            if (ServiceProxy.ReturnID >= 0)
                return "成功";
            ReturnMessage = ServiceProxy.ReturnMessage;
            return ServiceProxy.IsReached ? "不成功" : "无法连接";
        }

        private static void Add(DataSet ds, DataTable dt, string name)
        {
            if (dt == null)
                return;
            DataTable copy = dt.Copy();
            copy.TableName = name;
            ds.Tables.Add(copy);
        }
    }
}
